/*
 * Drives the player's side of each mission through Unity physics callbacks. Entering, staying in
 * and leaving named or tagged trigger zones toggles action buttons on the shared PlayerControl
 * instance, and pressing E inside a zone starts cover, minigames, pickups or door unlocks. Many
 * branches depend on GameManager.instance.selectedMission, so the same zone behaves differently
 * per mission. Success goes through MissionCompleteConditions and a delayed
 * GameplayManager.MissionComplete, and failure goes through ShowMissionFailed or DieNow into
 * GameplayManager.MissionFailed. Assass relies on OnTriggerStay having stored the spot and enemy,
 * and OnTriggerExit clears them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    /// <summary>
    /// Static reference other scripts use to reach the player, set by the first PlayerScript to run
    /// Start.
    /// </summary>
    [HideInInspector]
    public static PlayerScript instance;
    //mission 2
    Transform assassinateSpot;
    /// <summary>
    /// Remaining health, reduced by convertedHealth per hit in DecreaseHealth and written straight
    /// into health_UI.fillAmount.
    /// </summary>
    public float health = 100;
    /// <summary>
    /// level2FailPoint is hidden while the player stands in an assassinate zone or after touching
    /// an Enemy, and is shown again on leaving that zone.
    /// </summary>
    public GameObject level2FailPoint,level5FailPoint;

    // cover
    bool inCover;

    [Header ("Health UI")]
    public UnityEngine.UI.Image health_UI;
    /// <summary>
    /// Amount taken off health by each call to DecreaseHealth.
    /// </summary>
    public float convertedHealth;
    public GameObject hitArea;
    /// <summary>
    /// Set by the mission 5 card pickup and checked by the mission 5 key door.
    /// </summary>
    public bool hasKey;
	// Use this for initialization
	void Start () {
        // Only the first instance becomes the static reference, and a later one leaves it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
	}


    public void MissionCompleteConditions()
    {
        // Stopping the level timer first keeps TimerScript from reaching zero and reporting a
        // failure during the one-second wait before the complete screen.
        TimerScript.instance.isTimeStarted = false;
        StartCoroutine(ShowMissionComplete());
        // Unlocks the next level by key. For example, selectedMission 3 writes 1 under Level4.
        PlayerPrefs.SetInt("Level"+ (GameManager.instance.selectedMission+1), 1);
    }


    private void OnTriggerEnter(Collider other)
    {
        // Entering cover only offers the button, and taking cover happens in OnTriggerStay on E.
        if (other.gameObject.tag == "Cover")
        {
            PlayerControl.instance.coverBtn.SetActive(true);
        }
        if (other.gameObject.tag == "Mission Complete")
        {
            // Input, movement and animation are all switched off so the player stands still while
            // the complete screen comes up.
            GetComponent<PlayerControl>().enabled=false;
            GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = false;
            GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = false;
            GetComponent<Animator>().enabled = false;
            MissionCompleteConditions();

        }
        if (other.gameObject.name == "Mission Failed Spotted Level 2")
        {
            // Disabling the trigger collider keeps this failure from being raised again by a later
            // entry.
            other.enabled = false;
            GameplayManager.instance.failedReason.text = "You have been spotted, Mission Failed";
            StartCoroutine(ShowMissionFailed());

        }
        else if (other.gameObject.name == "Mission Failed Spotted Level 3")
        {
            other.enabled = false;
            GameplayManager.instance.failedReason.text = "You have been spotted, Mission Failed";
            StartCoroutine(ShowMissionFailed());
        }
        else if(other.gameObject.name== "Enter Door Code Trigger")
        {           
            // Both door minigames are started from OnTriggerStay on E release, so entering only
            // offers the shared unlock button.
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(true);
           
        }
        else if (other.gameObject.name == "Hack Door Minigame Trigger")
        {
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(true);
        }

    }
    /// <summary>
    /// Starts a scripted forward run. Input components are switched off but the Animator stays on,
    /// so isRunning and ForwardBackward 1 play the run without player control.
    /// </summary>
    public void StartEndAnimation()
    {
        
        GetComponent<PlayerControl>().enabled = false;
        GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().enabled = false;
        GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonUserControl>().enabled = false;




        GetComponent<Animator>().SetBool("isRunning", true);
        GetComponent<Animator>().SetFloat("ForwardBackward", 1);

    }
    private void OnCollisionEnter(Collision other)
    {
        // Touching any object named Enemy fails the mission at once. The EnemyFight case only
        // applies while PlayerControl already holds an enemy from an assassinate zone, and it
        // turns that enemy to face the player.
        if (other.gameObject.name == "Enemy")
        {
            GameplayManager.instance.failedReason.text = "You have been spotted, Mission Failed";
            StartCoroutine(ShowMissionFailed());
            level2FailPoint.SetActive(false);
        }
        else if (PlayerControl.instance.enemy != null)
        {
            if (other.gameObject.name == "EnemyFight")
            {
                PlayerControl.instance.enemy.GetComponent<EnemyAIScript>().LookAtPlayerNow();
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while inside a trigger, so key checks here act on whichever step
    /// sees the E press or release.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Assassinate")
        {
            assassinateSpot = other.gameObject.transform;
            // The enemy is the parent of the assassinate zone, and its Animator becomes
            // PlayerControl's target for Assass.
            PlayerControl.instance.enemy = other.transform.parent.GetComponent<Animator>();
            PlayerControl.instance.assassinateBtn.gameObject.SetActive(true);
            level2FailPoint.SetActive(false);
        }
        if (other.gameObject.tag == "Cover")
        {
            // Missions 3, 8 and 4 share the same cover handling. Releasing E outside cover snaps
            // the player to the cover's rotation, plays To Cover and hides the movement stick,
            // while pressing E in cover plays To Stand and restores movement. inCover is only
            // cleared in OnTriggerExit, so the player must leave the zone to take cover again.
            if ( GameManager.instance.selectedMission== 3 || GameManager.instance.selectedMission == 8)
            {
                if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.E) && !inCover)
                {
                    PlayerControl.instance.coverBtn.SetActive(false);
                    PlayerControl.instance.whistleBtn.SetActive(true);
                    inCover = true;
                    this.transform.rotation = other.gameObject.transform.rotation;
                    GetComponent<Animator>().SetTrigger("To Cover");
                    PlayerControl.instance.movementStick.SetActive(false);
                    GameplayManager.instance.coverSpotEffect.SetActive(false);

                }
                else if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && inCover)
                {
                    GetComponent<Animator>().SetBool("isCrouching", true);
                    GetComponent<Animator>().SetTrigger("To Stand");
                    PlayerControl.instance.movementStick.SetActive(true);
                    PlayerControl.instance.coverBtn.SetActive(false);
                }
            }
            if (GameManager.instance.selectedMission == 4)
            {
                if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.E) && !inCover)
                {
                    PlayerControl.instance.coverBtn.SetActive(false);
                    PlayerControl.instance.whistleBtn.SetActive(true);
                    inCover = true;
                    this.transform.rotation = other.gameObject.transform.rotation;
                    GetComponent<Animator>().SetTrigger("To Cover");
                    PlayerControl.instance.movementStick.SetActive(false);
                    GameplayManager.instance.coverSpotEffect.SetActive(false);

                }
                else if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E) && inCover)
                {
                    GetComponent<Animator>().SetBool("isCrouching", true);
                    GetComponent<Animator>().SetTrigger("To Stand");
                    PlayerControl.instance.movementStick.SetActive(true);
                    PlayerControl.instance.coverBtn.SetActive(false);
                }
            }
        }
        if (other.gameObject.name == "Enter Door Code Trigger" && ControlFreak2.CF2Input.GetKeyUp(KeyCode.E))
        {
            // Deactivating the trigger object starts the minigame only once, and hiding
            // controlBtns leaves only the minigame's input.
            EnterCodeMinigameScript.instance.ShowEnterCodeMinigame();
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(false);
            other.gameObject.SetActive(false);
            PlayerControl.instance.controlBtns.SetActive(false);
            ObjectivesScript.instance.SetObjectiveText("Try out each <color=orange>Code</color> to unlock the door\n<color=orange>You have 4 tries remaining</color>");
        }

        if (other.gameObject.name == "Hack Door Minigame Trigger" && ControlFreak2.CF2Input.GetKeyUp(KeyCode.E))
        {
            HackDoorScript.instance.ShowHackMinigame();
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(false);
            other.gameObject.SetActive(false);
            PlayerControl.instance.controlBtns.SetActive(false);
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Hack</color> the lock to proceed to next zone.");
        }
        if (other.gameObject.name == "Card Pickup Point")
        {
            PlayerControl.instance.pickUpBtn.SetActive(true);
            // Missions 3, 6, 8 and 10 take the card on any press. Mission 5 takes it only while no
            // key is held and also activates the key door trigger. Other missions show the button
            // but take nothing.
            if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E))
            {
                if ( GameManager.instance.selectedMission==3|| GameManager.instance.selectedMission==6 || GameManager.instance.selectedMission == 8 || GameManager.instance.selectedMission ==10)
                {
                    other.gameObject.SetActive(false);
                    PickUpCard();
                }
                if(GameManager.instance.selectedMission == 5 && !hasKey)
                {
                    other.gameObject.SetActive(false);
                    PickUpCard();
                    GameplayManager.instance.keyUnlockTrigger.SetActive(true);
                }
               
            }
        }
        if(other.gameObject.name=="Key Unlock Trigger")
        {
            PlayerControl.instance.openDoorBtn.SetActive(true);
            if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.E))
            {
                if (GameManager.instance.selectedMission == 5)
                {
                    // Without hasKey the message is shown and this trigger is deactivated. Picking
                    // up the card afterwards activates GameplayManager.keyUnlockTrigger.
                    if (hasKey)
                    {
                        PlayerControl.instance.openDoorBtn.SetActive(false);
                        other.gameObject.SetActive(false);
                        ObjectivesScript.instance.SetObjectiveText("<color=orange>Door unlocked</color>");
                        // Waits three seconds after the unlock message before completing the
                        // mission.
                        StartCoroutine(ShowMissionCompleteForMission5());
                    }
                    else
                    {
                        PlayerControl.instance.openDoorBtn.SetActive(false);
                        other.gameObject.SetActive(false);
                        ObjectivesScript.instance.SetObjectiveText("You need a <color=orange>Key</color> to open this door.");
                    }
                }
            }
        }
    }

    IEnumerator ShowMissionCompleteForMission5()
    {
        yield return new WaitForSeconds(3);
        MissionCompleteConditions();
    }
    /// <summary>
    /// Applies each mission's pickup result. Mission 3 marks the card and asks PlayerControl to
    /// check completion, mission 5 sets hasKey, and missions 6, 8 and 10 each activate the trigger
    /// that leads on.
    /// </summary>
    void PickUpCard()
    {
        if (GameManager.instance.selectedMission == 3)
        {
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Codes Acquired</color>\nGet to the next door and unlock it.");
            PlayerControl.instance.cardPickedUp = true;
            PlayerControl.instance.CheckForMissionCompletion();
            PlayerControl.instance.pickUpBtn.SetActive(false);
        }
        if (GameManager.instance.selectedMission == 5)
        {
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Key Acquired</color>\nGet to the next door and Exit the area.");
            hasKey = true;
            PlayerControl.instance.CheckForMissionCompletion();
            PlayerControl.instance.pickUpBtn.SetActive(false);
        }
        if (GameManager.instance.selectedMission == 6)
        {
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Codes Acquired</color>\nGet to the next door and Exit the area.");
            PlayerControl.instance.pickUpBtn.SetActive(false);
            GameplayManager.instance.normalDoorToNextAreaTrigger.SetActive(true);

        }
        if (GameManager.instance.selectedMission == 8)
        {
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Codes Acquired</color>\nGet to the next door and Exit the area.");
            PlayerControl.instance.pickUpBtn.SetActive(false);
            GameplayManager.instance.enterCodeForMission8.SetActive(true);

        }
        if (GameManager.instance.selectedMission == 10)
        {
            ObjectivesScript.instance.SetObjectiveText("<color=orange>Codes Acquired</color>\nGet to the next door and Exit the area.");
            PlayerControl.instance.pickUpBtn.SetActive(false);
            GameplayManager.instance.mission10OpenGateTrigger.SetActive(true);
        }
    }
    /// <summary>
    /// Undoes what the enter and stay callbacks set for the zone being left: the assassinate spot
    /// and enemy are cleared and level2FailPoint restored, cover is left, and action buttons are
    /// hidden.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Assassinate")
        {
            assassinateSpot = null;
            PlayerControl.instance.enemy = null;
            PlayerControl.instance.moveToAssassinatePoint = false;
            PlayerControl.instance.assassinateBtn.gameObject.SetActive(false);
            level2FailPoint.SetActive(true);

        }
        else if (other.gameObject.tag == "Cover")
        {
            PlayerControl.instance.coverBtn.SetActive(false);
            inCover = false;
        }
        else if (other.gameObject.name == "Enter Door Code Trigger")
        {
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(false);
        }
        else if (other.gameObject.name == "Card Pickup Point")
        {
            PlayerControl.instance.pickUpBtn.SetActive(false);
        }
        else if (other.gameObject.name == "Key Unlock Trigger")
        {
            PlayerControl.instance.openDoorBtn.SetActive(false);
        }
        if (other.gameObject.name == "Hack Door Minigame Trigger")
        {
            PlayerControl.instance.unlockCodeDoorBtn.SetActive(false);
        }
    }
    IEnumerator ShowMissionComplete()
    {
        // A scaled one-second wait, so it is paused along with Time.timeScale.
        yield return new WaitForSeconds(1);

        GameplayManager.instance.MissionComplete();
    }
    public IEnumerator ShowMissionFailed()
    {
        // Time.timeScale 0 freezes the scene, so the delay must use WaitForSecondsRealtime because
        // a scaled wait would never finish.
        Time.timeScale = 0;
        yield return new WaitForSecondsRealtime(1f);
        GameplayManager.instance.MissionFailed();
    }
    /// <summary>
    /// Needs assassinateSpot and PlayerControl.enemy from OnTriggerStay, and both are null after
    /// leaving the zone. The spot's BoxCollider is disabled and the player snapped onto the spot
    /// before PlayerControl plays the kill.
    /// </summary>
    public void Assass()
    {
        PlayerControl.instance.movementStick.SetActive(false);
        assassinateSpot.GetComponent<BoxCollider>().enabled = false;
        PlayerControl.instance.assassinateBtn.gameObject.SetActive(false);
        transform.position = assassinateSpot.transform.position;
        transform.rotation = assassinateSpot.transform.rotation;
        PlayerControl.instance.moveToAssassinatePoint = false;
        PlayerControl.instance.AssassninateEnemy();

        // Mission 2 stops the enemy's AI and shows the escape objective four seconds later, while
        // mission 6 only stops the AI.
        if (GameManager.instance.selectedMission==2)
        {
            PlayerControl.instance.enemy.GetComponent<EnemyAIScript>().enabled = false;
            StartCoroutine(ShowGetToDoor());
        }
        else if(GameManager.instance.selectedMission==6)
        {
            PlayerControl.instance.enemy.GetComponent<EnemyAIScript>().enabled = false;
        }
    }

    IEnumerator ShowGetToDoor()
    {
        yield return new WaitForSeconds(4f);
        ObjectivesScript.instance.SetObjectiveText("Get to next and <color=orange>Escape</color> this area");
    }
    public void DecreaseHealth()
    {
        // Hits land only while health is above 0.01. Example: health 0.3 with convertedHealth 0.1
        // drops to 0.2, 0.1, then about 0, which is under 0.01, so health becomes 0, DIE plays and
        // the mission fails three seconds later.
        if (health > 0.01f)
        {
            health -= convertedHealth;

            health_UI.fillAmount = health;


            if (health < 0.01)
            {
                //player destroyed
                health = 0;
                GetComponent<Animator>().CrossFade("DIE", 0);




                hitArea.SetActive(false);
                GameplayManager.instance.failedReason.text = "You are dead, Mission Failed.";
                StartCoroutine(DieNow());

            }

        }
    }
    /// <summary>
    /// The scaled three-second wait lets the death animation play before the failed screen.
    /// </summary>
    IEnumerator DieNow()
    {
        yield return new WaitForSeconds(3f);
        GameplayManager.instance.MissionFailed();
    }



}
