/*
 * Shows a mission's objective on a UI text and pulses an animator bool to play its reveal. On
 * Start it registers as the shared instance and picks a rich-text objective from GameManager's
 * selected mission. Other classes such as PlayerControl later call SetObjectiveText to replace it.
 * Each call sets Show Objective true, and a coroutine clears it half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ObjectivesScript : MonoBehaviour
{
    public static ObjectivesScript instance;
    public Animator objectiveImage;

    public Text objectiveText;

    private void Start()
    {
        // Only the first instance is kept in the static field; later ones still run Start and set
        // their own text.
        if (instance == null)
        {
            instance = this;
        }

        // Mission 4 and numbers outside 1–10 have no branch, so no objective is shown on start;
        // missions 2 and 5 share one text, and 6, 7 and 8 share another.
        if (GameManager.instance.selectedMission == 1)
        {
            SetObjectiveText("Approach the <color=orange>Door</color> and <color=orange>Unlock</color> it.");
        }
        else if (GameManager.instance.selectedMission == 2)
        {
            SetObjectiveText("<color=orange>Sneak</color> behind the enemy and\n<color=orange>Execute</color> him without alerting.");
        }
        else if (GameManager.instance.selectedMission == 3)
        {
            SetObjectiveText("<color=orange>Sneak</color> to the door and <color=orange>Distract</color> the cop");
        }
        else if (GameManager.instance.selectedMission == 5)
        {
            SetObjectiveText("<color=orange>Sneak</color> behind the enemy and\n<color=orange>Execute</color> him without alerting.");
        }
        else if (GameManager.instance.selectedMission == 6)
        {
            SetObjectiveText("<color=orange>1. Kill</color> all the enemies\n2. Get the <color=orange>Codes</color>\n3. <color=orange>Escape</color> the area");
        }
        else if (GameManager.instance.selectedMission == 7)
        {
            SetObjectiveText("<color=orange>1. Kill</color> all the enemies\n2. Get the <color=orange>Codes</color>\n3. <color=orange>Escape</color> the area");
        }
        else if (GameManager.instance.selectedMission == 8)
        {
            SetObjectiveText("<color=orange>1. Kill</color> all the enemies\n2. Get the <color=orange>Codes</color>\n3. <color=orange>Escape</color> the area");
        }
        else if (GameManager.instance.selectedMission == 9)
        {
            SetObjectiveText("<color=orange>1. Kill</color> all the enemies\n2. Avoid <color=orange>Cameras</color>\n3. <color=orange>Escape</color> the area");
        }
        else if (GameManager.instance.selectedMission == 10)
        {
            SetObjectiveText("1. Avoid <color=orange>Lasers</color>\n2. Get the <color=orange>Code</color>\n3. <color=orange>Escape</color> the area");
        }
    }

    public void SetObjectiveText(string objective)
    {
        objectiveText.text = objective;
        // Every call starts its own reset coroutine, so two calls 0.3 s apart clear the bool 0.5 s
        // and 0.8 s after the first.
        objectiveImage.SetBool("Show Objective", true);
        StartCoroutine(ResetObjectiveAnimator());
    }

    IEnumerator ResetObjectiveAnimator()
    {
        yield return new WaitForSeconds(0.5f);
        objectiveImage.SetBool("Show Objective", false);
    }

    public void SpecialMessageForMission6()
    {
        objectiveText.text = "Get the <color=orange>Code</color> From the office\n<color=orange>Beware!</color> there is enemy inside";
        objectiveImage.SetBool("Show Objective", true);
        StartCoroutine(ResetObjectiveAnimator());
    }
}
