/*
 * Handles one side of a hinge door through its trigger. While the player stays inside, a Locked
 * outside collider shows the open button, and pressing E either starts the lockpick minigame on
 * AnalogLockpickScript.instance (storing this object as currDoor and swapping the level timer for
 * the lockpick timer) or, when unlocked, opens the door at once. OpenDoor picks the opening
 * animation from currDoor's name and turns off both side colliders; CloseDoor closes the door and
 * turns them back on. The collider tags, Locked or Unlocked, hold the lock state that
 * AnalogLockpickScript changes on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HingeDoor is the only door type, so every doorType check here passes.
/// </summary>
public enum DoorType { HingeDoor};


public class DoorsScript : MonoBehaviour {
    /// <summary>
    /// Set by the first object to run Awake; later doors leave it unchanged.
    /// </summary>
    public static DoorsScript instance;
    public DoorType doorType;
    [Space]
    string animatorTriggerName;
    Animator doorAnimator;
    [Header("****HINGE DOOR VARIABLES****")]
    [HideInInspector]
    public bool canOpen;
    /// <summary>
    /// Records which side opened the door, so CloseDoor knows which close trigger to fire.
    /// </summary>
    bool doorOpennedOutside;
    bool doorOpennedInside;
    public GameObject insideCollider;
    public GameObject outsideCollider;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        // Searches this object and then its parents, so a side object can drive an Animator placed
        // on the door above it.
        doorAnimator = GetComponentInParent<Animator>();
    }

    

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
           
            // Shown on every physics step while the player overlaps a locked door; OnTriggerExit
            // hides it again.
            if (outsideCollider.gameObject.tag == "Locked")
            {
                AnalogLockpickScript.instance.openDoorButton.SetActive(true);
            }

            if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.E))
            {
                AnalogLockpickScript.instance.lockPickMinigame.SetActive(true);
                AnalogLockpickScript.instance.openDoorButton.SetActive(false);
                if (outsideCollider.gameObject.tag == "Locked")
                {
                    AnalogLockpickScript.instance.targetEffectOpen.SetActive(false);
                    GameplayManager.instance.controlButtons.SetTrigger("Hide Controls");
                    AnalogLockpickScript.instance.lookTouchZone.SetActive(false);
                    AnalogLockpickScript.instance.canControl = true;
                    // currDoor is set here, as in the branch below, and read by OpenDoor and
                    // HideAnalogMinigame to decide which door and which side opens.
                    AnalogLockpickScript.instance.currDoor = this.gameObject;
                    ElementsAndPropsScript.instance.analogDoorLockPickMinigame.SetTrigger("Show Unlock Minigame");
                    TimerScript.instance.levelTimer.SetActive(false);
                    TimerScript.instance.picklockTimer.SetActive(true);
                    TimerScript.instance.isTimeStarted = false;
                    TimerScript.instance.isTimeStartedLockPick = true;
                    TimerScript.instance.lockPickTime = true;

                }
                else
                {
                    // An unlocked door opens straight away, and taps must not move a pick.
                    AnalogLockpickScript.instance.canControl = false;
                    AnalogLockpickScript.instance.currDoor = this.gameObject;
                    OpenDoor();
                }
            }
        }
    }

	private void OnTriggerExit(Collider other)
	{
        if (other.gameObject.tag == "Player")
        {
            AnalogLockpickScript.instance.openDoorButton.SetActive(false);
        }
    }


	public void OpenDoor()
	{
        SoundManager.instance.doorOpenned.Play();
		
        if (doorType == DoorType.HingeDoor)
        {
            // With both side colliders off, the trigger can't start the door again while it is
            // open.
            outsideCollider.GetComponent<BoxCollider>().enabled = false;
            insideCollider.GetComponent<BoxCollider>().enabled = false;

            // currDoor's name chooses the direction; if it matches neither name, no open trigger
            // fires, but the colliders stay off until CloseDoor runs.
            if (AnalogLockpickScript.instance.currDoor.name == "Outside Openning Side")
			{
                animatorTriggerName = "Open Hinge Door Outside";
                doorAnimator.SetTrigger(animatorTriggerName);
                doorOpennedOutside = true;
                doorOpennedInside = false;

            }
            else if (AnalogLockpickScript.instance.currDoor.name == "Inside Openning Side")
			{
                animatorTriggerName = "Open Hinge Door Inside";
                doorAnimator.SetTrigger(animatorTriggerName);	
                doorOpennedOutside = false;
                doorOpennedInside = true;

            }
            StartCoroutine(CloseDoor());
        }
    }



    IEnumerator CloseDoor()
    {
        // The door stays open 5 s; the outside collider returns 1.5 s after the close trigger, 6.5
        // s after opening.
        yield return new WaitForSeconds(5f);

        if (doorType == DoorType.HingeDoor)
        {
			if (doorOpennedOutside == true)
			{
                doorOpennedOutside = false;
                animatorTriggerName = "Close Hinge Door Inside";
                doorAnimator.SetTrigger(animatorTriggerName);
			}
            else if (doorOpennedInside == true)
			{
                doorOpennedInside = false;
                animatorTriggerName = "Close Hinge Door Outside";
                doorAnimator.SetTrigger(animatorTriggerName);
			}
            yield return new WaitForSeconds(1.5f);
            outsideCollider.GetComponent<BoxCollider>().enabled = true;
        }
        insideCollider.GetComponent<BoxCollider>().enabled = true;
    }

    

    /// <summary>
    /// The int parameter hides the doorType field; only the value 1 shows the minigame, through
    /// GameplayManager's animator.
    /// </summary>
    public void OpenDoorLock(int doorType)
    {
        if (doorType == 1)
        {
            GameplayManager.instance.analogDoorMinigameAnimator.SetTrigger("Show Unlock Minigame");
        }
    }
}
