/*
 * Raises Inspector-assigned events for the player. Entering matches the object named PLAYER,
 * deactivates the zone and fires onEnter. Staying matches the Player tag and fires onEnter each
 * physics step, except in mission index 6, where a set actionBtn makes it wait for E. onExit fires
 * only in mission 6.
 */
using UnityEngine;
using UnityEngine.Events;

public class TriggerGenericScript : MonoBehaviour
{

    public UnityEvent onEnter, onExit;  
    public GameObject actionBtn;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PLAYER")
        {
            // Deactivating first makes entry a one-shot trigger.
            this.gameObject.SetActive(false);
            onEnter.Invoke();

        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (GameManager.instance.selectedMission != 6) // 6 is mission 7
            {
                onEnter.Invoke();

            }else
            {
                if(actionBtn != null)
                {
                    actionBtn.SetActive(true);
                    if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.E))
                    {
                        actionBtn.SetActive(false);
                        onEnter.Invoke();
                        // Destroying the zone after the press keeps onEnter from firing again.
                        Destroy(this.gameObject);   
                    }
                }
                else
                {
                    onEnter.Invoke();
                }
 
            }
        }
    }


    private void OnTriggerExit(Collider other)
    {

        if (GameManager.instance.selectedMission==6 && other.gameObject.tag == "Player") // 6 is mission 7
        {
            onExit.Invoke();
        }
    }

}
