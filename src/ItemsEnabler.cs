/*
 * Switches on the scene objects listed for the mission chosen in GameManager, once, when the
 * component starts.
 */
using UnityEngine;

public class ItemsEnabler : MonoBehaviour
{
    /// <summary>
    /// One list per mission number 1 to 10; objects outside the current mission's list keep
    /// whatever active state the scene gives them, since nothing here deactivates.
    /// </summary>
    public GameObject[] level1Items;
    public GameObject[] level2Items;
    public GameObject[] level3Items;
    public GameObject[] level4Items;
    public GameObject[] level5Items;
    public GameObject[] level6Items;
    public GameObject[] level7Items;
    public GameObject[] level8Items;
    public GameObject[] level9Items;
    public GameObject[] level10Items;
    // Start is called before the first frame update
    void Start()
    {
        // Reads GameManager.instance in Start, so that object must exist with selectedMission set
        // by then. A mission outside 1 to 10 matches no case and enables nothing, as does an empty
        // list.
        switch (GameManager.instance.selectedMission)
        {
            case 1:
                foreach (GameObject objInLevel in this.level1Items)
                {
                    // SetActive(true) on an already active object has no effect, so an object
                    // listed twice, or in the list of another mission, is harmless here.
                    objInLevel.SetActive(true);
                }
                break;
            case 2:
                foreach (GameObject objInLevel in this.level2Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 3:
                foreach (GameObject objInLevel in this.level3Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 4:
                foreach (GameObject objInLevel in this.level4Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 5:
                foreach (GameObject objInLevel in this.level5Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 6:
                foreach (GameObject objInLevel in this.level6Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 7:
                foreach (GameObject objInLevel in this.level7Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 8:
                foreach (GameObject objInLevel in this.level8Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 9:
                foreach (GameObject objInLevel in this.level9Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
            case 10:
                foreach (GameObject objInLevel in this.level10Items)
                {
                    objInLevel.SetActive(true);
                }
                break;
        }

    }
}
