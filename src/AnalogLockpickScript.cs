/*
 * Runs the lock-picking minigame that DoorsScript opens by setting canControl and currDoor on the
 * static instance. Each tap while canControl is true turns off the left-right sweep animator and
 * fires PickUp on the up-down animator. MoveDownPick then lowers the pick and either hands control
 * back to the sweep or, once pinsPicked is 5, ends the game. HideAnalogMinigame restores the
 * camera, hides the minigame, opens currDoor, tags its colliders Unlocked and switches back to the
 * level timer, while SetTriesRemaining counts attempts down and fails the mission at zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnalogLockpickScript : MonoBehaviour {
    public static AnalogLockpickScript instance;
    public Animator leftRightLockpickMovementAnimator;
    public Animator updownLockpickMovementAnimator;
    public int pinsPicked;
    public bool canControl;
    public GameObject currDoor;
    public GameObject openDoorButton;
    public GameObject targetEffectOpen;
    public GameObject lookTouchZone;
    public GameObject lockPickMinigame;
    public GameObject tutorialHand;
    public int triesRemaining;
    public Text triesRemainingText;

    private void Start()
    {
        // Only the first instance to run Start is kept; DoorsScript reaches the minigame through
        // this field.
        if (instance == null)
        {
            instance = this;
        }
    }
    private void Update()
    {
        if (ControlFreak2.CF2Input.GetMouseButtonDown(0) && canControl == true)
        {
            if (tutorialHand.activeSelf)
            {
                tutorialHand.SetActive(false);
            }
            SoundManager.instance.picklockClick.Play();
            leftRightLockpickMovementAnimator.enabled = false;
            updownLockpickMovementAnimator.enabled = true;
            // Both triggers are cleared first because an Animator trigger stays set until a
            // transition uses it, so a leftover PickDown could fire right after PickUp.
            updownLockpickMovementAnimator.ResetTrigger("PickDown");
            updownLockpickMovementAnimator.ResetTrigger("PickUp");
            updownLockpickMovementAnimator.SetTrigger("PickUp");
        }

        // Checked every frame, so the sweep stays off at zero tries even if MoveDownPick turns it
        // back on later.
        if(triesRemaining == 0)
        {
            leftRightLockpickMovementAnimator.enabled = false;
        }
    }

    public IEnumerator MoveDownPick()
    {

        // PickDown fires 0.1 s after the call and the result is checked 0.5 s after that, 0.6 s in
        // all.
        yield return new WaitForSeconds(0.1f);
        updownLockpickMovementAnimator.SetTrigger("PickDown");
        yield return new WaitForSeconds(0.5f);
        if (pinsPicked != 5)
        {
            updownLockpickMovementAnimator.enabled = false;
            leftRightLockpickMovementAnimator.enabled = true;
        }
        else if (pinsPicked == 5)
        {
            leftRightLockpickMovementAnimator.gameObject.GetComponent<DOTweenAnimation>().DORestartById("Move Out Pick");
            StartCoroutine(HideAnalogMinigame());
            GameplayManager.instance.missionCompleteTrigger.SetActive(true);
            TimerScript.instance.lockPickTime = false;
            TimerScript.instance.isTimeStartedLockPick = false;
        }


    }

    private IEnumerator HideAnalogMinigame()
    {
        // Taps are ignored while the exit sequence runs.
        canControl = false;
        lookTouchZone.SetActive(true);
        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(yaw: 0f, pitch: 0.0f, dist: -1.0f);
        // The minigame hides 5 s in and the door opens 2 s after that, 7 s after the finish.
        yield return new WaitForSeconds(5f);
        ElementsAndPropsScript.instance.analogDoorLockPickMinigame.SetTrigger("Hide Unlock Minigame");
        yield return new WaitForSeconds(2f);
        currDoor.GetComponent<DoorsScript>().OpenDoor();
        GameplayManager.instance.controlButtons.SetTrigger("Show Controls");
        // DoorsScript checks the outside collider's tag, so the next E press at this door skips
        // the minigame and opens it directly.
        currDoor.GetComponent<DoorsScript>().outsideCollider.tag = "Unlocked";
        currDoor.GetComponent<DoorsScript>().insideCollider.tag = "Unlocked";
        openDoorButton.SetActive(false);
        TimerScript.instance.levelTimer.SetActive(true);
        TimerScript.instance.picklockTimer.SetActive(false);
        TimerScript.instance.gameTime = true;
        TimerScript.instance.isTimeStarted = true;
        ObjectivesScript.instance.SetObjectiveText("Get out of your <color=orange>prison</color>");



    }

    public void SetTriesRemaining()
    {
            // Does nothing once the count is zero; the label is zero-padded to two digits, so 3
            // tries becomes 2 and shows 02.
            if (triesRemaining > 0)
            {
                triesRemaining--;
            if (triesRemaining == 0)
            {
                triesRemainingText.text = triesRemaining.ToString().PadLeft(2, '0'); ;
                canControl = false;
                StartCoroutine(ShowFailPanel());
            }
            else
            {
                triesRemainingText.text = triesRemaining.ToString().PadLeft(2, '0'); ;
            }
            
        }
    }

    private IEnumerator ShowFailPanel()
    {
        updownLockpickMovementAnimator.enabled = false;
        leftRightLockpickMovementAnimator.enabled = false;
        yield return new WaitForSeconds(2f);
        GameplayManager.instance.MissionFailed();
    }
}
