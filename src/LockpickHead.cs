/*
 * Decides what the lockpick's head touched from the other object's name. A Lock Pin counts as
 * picked and is raised, a Wall costs a try, and anything else is a miss. Each case sends the pick
 * back down through AnalogLockpickScript's MoveDownPick coroutine, run on this component.
 */
using UnityEngine;

public class LockpickHead : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Lock Pin")
        {
            AnalogLockpickScript.instance.pinsPicked += 1;

            other.GetComponent<Animator>().SetTrigger("Move Pin Up");
            StartCoroutine(AnalogLockpickScript.instance.MoveDownPick());
        }
        else if(other.gameObject.name == "Wall")
        {
            Debug.Log("Wall");
            StartCoroutine(AnalogLockpickScript.instance.MoveDownPick());
            AnalogLockpickScript.instance.SetTriesRemaining();
        }
        else
        {
            Debug.Log("Empty");
            StartCoroutine(AnalogLockpickScript.instance.MoveDownPick());
        }
    }
}
