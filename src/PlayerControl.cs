/*
 * Handles the player's stance, running, stealth kills and melee combo count from ControlFreak2
 * input, and advances missions after a kill. Each frame, Update reads key releases: C toggles
 * crouch, LeftShift toggles running, X starts the approach to the assigned enemy and P counts a
 * combo hit. AssassninateEnemy disables the enemy's navigation, hit areas and collider, plays a
 * kill animation and starts StartAssassination. That coroutine plays the sound, animates the enemy
 * and after five more seconds calls CheckForMissionCompletion. Mission progress is read from
 * GameManager's selectedMission and acted on through GameplayManager's triggers and spots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using ControlFreak2;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl instance;

    public GameObject crouchStandBtn, walkRunBtn;

    public bool isCrouching;
    public bool isRunning;

    public Sprite standBtnSprite, crouchBtnSprite;

    public Sprite walkBtnSprite, runBtnSprite;

    public GameObject whistleBtn;

    public int hitNum;

    public Animator enemy;
    public bool moveToAssassinatePoint;

    public Button assassinateBtn;

    public GameObject movementStick;

    CapsuleCollider col;

    public GameObject coverBtn;

    public GameObject unlockCodeDoorBtn;

    public GameObject level3CharacterCrossFail, level3DoorCrossFail;
    public bool cardPickedUp;

    public GameObject controlBtns, pickUpBtn, openDoorBtn;

    // Use this for initialization
    void Start()
    {
        // Only the first player becomes the static instance that other classes reach.
        if (instance == null)
        {
            instance = this;
        }

        // The cached capsule is resized by the crouch and run toggles below.
        col = GetComponent<CapsuleCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CF2Input.GetKeyUp(KeyCode.C))
        {
            // Crouching forces the animator out of running, whichever way the toggle goes.
            isCrouching = !isCrouching;
            this.GetComponent<Animator>().SetBool("isCrouching", isCrouching);
            this.GetComponent<Animator>().SetBool("isRunning", false);

            if (isCrouching)
            {
                // Only the camera anchor's height changes, 1.5 crouched and 2 standing; its x and
                // z are kept.
                GameplayManager.instance.cameraControllerRig.AnchorOffset = new Vector3(GameplayManager.instance.cameraControllerRig.AnchorOffset.x, 1.5f, GameplayManager.instance.cameraControllerRig.AnchorOffset.z);

                crouchStandBtn.GetComponent<TouchButtonSpriteAnimator>().spriteNeutral.sprite = standBtnSprite;

                // Crouched capsule has centre 0.6 and height 1.32, so its base sits at 0.6 − 0.66
                // = −0.06, close to the standing base of 0.94 − 0.95 = −0.01; the feet stay on the
                // ground as the body shrinks.
                col.center = new Vector3(col.center.x, 0.6f, col.center.z);
                col.height = 1.32f;
            }

            // This is a separate if rather than an else, but after the flip exactly one of the two
            // blocks runs.
            if (!isCrouching)
            {
                GameplayManager.instance.cameraControllerRig.AnchorOffset = new Vector3(GameplayManager.instance.cameraControllerRig.AnchorOffset.x, 2f, GameplayManager.instance.cameraControllerRig.AnchorOffset.z);


                crouchStandBtn.GetComponent<TouchButtonSpriteAnimator>().spriteNeutral.sprite = crouchBtnSprite;

                col.center = new Vector3(col.center.x, 0.94f, col.center.z);
                col.height = 1.9f;
            }
        }

        // Every toggle, on or off, stands the player up: it clears crouch in the field and the
        // animator and restores the standing capsule, camera height and crouch sprite.
        if (CF2Input.GetKeyUp(KeyCode.LeftShift))
        {
            isRunning = !isRunning;
            isCrouching = false;
            this.GetComponent<Animator>().SetBool("isRunning", isRunning);
            this.GetComponent<Animator>().SetBool("isCrouching", false);

            col.center = new Vector3(col.center.x, 0.94f, col.center.z);
            col.height = 1.9f;

            GameplayManager.instance.cameraControllerRig.AnchorOffset = new Vector3(GameplayManager.instance.cameraControllerRig.AnchorOffset.x, 2f, GameplayManager.instance.cameraControllerRig.AnchorOffset.z);
            crouchStandBtn.GetComponent<TouchButtonSpriteAnimator>().spriteNeutral.sprite = crouchBtnSprite;

            // The button shows the mode the next press switches to: while running it shows the
            // walk sprite.
            if (isRunning)
            {
                walkRunBtn.GetComponent<TouchButtonSpriteAnimator>().spriteNeutral.sprite = walkBtnSprite;
            }

            if (!isRunning)
            {
                walkRunBtn.GetComponent<TouchButtonSpriteAnimator>().spriteNeutral.sprite = runBtnSprite;
            }

        }

        // While set, the player turns toward the enemy and the Walk Forward trigger is set again
        // every frame; in this class only X sets the flag.
        if (moveToAssassinatePoint)
        {
            //move to spot behind the enemy and assassinate
            this.transform.LookAt(enemy.gameObject.transform.position);
            this.GetComponent<Animator>().SetTrigger("Walk Forward");
        }

        if (CF2Input.GetKeyUp(KeyCode.X) && enemy != null)
        {
            moveToAssassinatePoint = true;
        }

        if (CF2Input.GetKeyUp(KeyCode.P))
        {
            CheckForCombo();
        }
    }

    public void AssassninateEnemy()
    {
        // The agent and hit areas are switched off only when all three hit references exist; the
        // collider below is disabled either way.
        if (enemy.GetComponent<EnemyAIScript>().bodyHitArea != null && enemy.GetComponent<EnemyAIScript>().hitBox1 != null && enemy.GetComponent<EnemyAIScript>().hitBox2 != null)
        {
            enemy.GetComponent<EnemyAIScript>().agent.enabled = false;
            enemy.GetComponent<EnemyAIScript>().bodyHitArea.SetActive(false);
            enemy.GetComponent<EnemyAIScript>().hitBox1.SetActive(false);
            enemy.GetComponent<EnemyAIScript>().hitBox2.SetActive(false);
        }

        // chipkuKill picks the player animation here and the matching enemy trigger in
        // StartAssassination.
        if (enemy.GetComponent<EnemyAIScript>().chipkuKill)
        {
            this.GetComponent<Animator>().SetTrigger("Kill");
        }
        else
        {
            this.GetComponent<Animator>().SetTrigger("Kill Strangle");
        }

        enemy.GetComponent<CapsuleCollider>().enabled = false;
        StartCoroutine(StartAssassination());

        if (GameManager.instance.selectedMission == 3)
        {
            level3CharacterCrossFail.SetActive(false);
        }
    }

    //checks for mission complete when the player kills the enemy
    public void CheckForMissionCompletion()
    {
        if (GameManager.instance.selectedMission == 2)
        {
            GameplayManager.instance.missionCompleteTrigger.SetActive(true);
            // missionCompleteSpots is indexed by the mission number itself, so mission 7 reads
            // element 7 and the array needs entries up to the highest mission used.
            GameplayManager.instance.missionCompleteTrigger.transform.position = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.position;
            GameplayManager.instance.missionCompleteTrigger.transform.rotation = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.rotation;
        }
        else if (GameManager.instance.selectedMission == 3 && !cardPickedUp)
        {
            //enable card
            GameplayManager.instance.cardPickupPoint.SetActive(true);
            // Mission 3 runs in two stages on cardPickedUp: before the card, the pickup point and
            // a new objective appear; after it, the door-code trigger is enabled and the
            // completion trigger is moved but not activated here.
            ObjectivesScript.instance.SetObjectiveText("Pick up the <color=orange>Code</color> from the\n<color=orange>Desk</color> in the office");
        }
        else if (GameManager.instance.selectedMission == 3 && cardPickedUp)
        {
            //Open door
            GameplayManager.instance.enterDoorCodeTrigger.SetActive(true);
            GameplayManager.instance.missionCompleteTrigger.transform.position = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.position;
            GameplayManager.instance.missionCompleteTrigger.transform.rotation = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.rotation;
        }
        else if (GameManager.instance.selectedMission == 4 && HackDoorScript.instance.lockHacked)
        {
            GameplayManager.instance.missionCompleteTrigger.SetActive(true);
            GameplayManager.instance.missionCompleteTrigger.transform.position = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.position;
            GameplayManager.instance.missionCompleteTrigger.transform.rotation = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.rotation;
        }
        else if (GameManager.instance.selectedMission == 6)
        {
            //enable joystick to fight and spawn card1
            movementStick.SetActive(true);
            GameplayManager.instance.cardPickupPointLvl6.SetActive(true);
            ObjectivesScript.instance.SetObjectiveText("Pick up the <color=orange>Codes</color> from the table");
        }
        else if (GameManager.instance.selectedMission == 7)
        {
            GameplayManager.instance.missionCompleteTrigger.SetActive(true);
            GameplayManager.instance.missionCompleteTrigger.transform.position = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.position;
            GameplayManager.instance.missionCompleteTrigger.transform.rotation = GameplayManager.instance.missionCompleteSpots[GameManager.instance.selectedMission].transform.rotation;
        }
    }

    //checks for combos
    public void CheckForCombo()
    {
        // Every P release adds one, but only the first pushes HitCount to the animator; later
        // presses just raise the count read by CheckForNextShot.
        hitNum++;

        if (hitNum == 1)
        {
            this.GetComponent<Animator>().SetInteger("HitCount", hitNum);
        }
    }

    public void CheckForNextShot()
    {
        this.GetComponent<Animator>().SetBool("isCrouching", false);
        this.GetComponent<Animator>().SetBool("isRunning", false);

        // Only the object named PLAYER handles the follow-up: a count of exactly 2 sends HitCount
        // 2, any other count sends 0, and the count restarts at 0 either way. Three presses give
        // 3, so no second hit plays.
        if (this.name == "PLAYER")
        {
            if (hitNum == 2)
            {
                this.GetComponent<Animator>().SetInteger("HitCount", 2);
                hitNum = 0;
            }
            else
            {
                this.GetComponent<Animator>().SetInteger("HitCount", 0);
                hitNum = 0;
            }
        }
    }

    IEnumerator StartAssassination()
    {
        // The enemy reacts half a second after the player's kill animation starts, and the mission
        // check comes 5 s later, 5.5 s after AssassninateEnemy.
        yield return new WaitForSeconds(0.5f);

        SoundManager.instance.assassinateSound.Play();

        if (enemy.GetComponent<EnemyAIScript>().chipkuKill)
        {
            enemy.SetTrigger("Assassinate");
        }
        else
        {
            enemy.SetTrigger("Assassinate Strangle");
        }

        yield return new WaitForSeconds(5);

        CheckForMissionCompletion();
    }
}
