/*
 * Checks the mission characters by driving the stub engine frame by frame. Each test loads a
 * mission with Mission(n), feeds keys and axes through Engine, steps time with Frame or Run, and
 * hands trigger message names to Touch, since Frame itself sends no trigger messages. Frame clears
 * key presses only at its end, so a key set before a Touch with no Frame in between is still seen
 * by that Touch. Axes keep their value, so one SetAxis keeps the player moving through later
 * frames. Run(s) runs round(s / 0.02) frames: Run(0.04f) is 2 frames and Run(5) is 250.
 */
using UnityEngine;
using Xunit;

/// <summary>The player, the guards, melee hits, security and mission events.</summary>
public class CharacterTests : MissionTest
{
    [Fact]
    public void CrouchRunAndComboKeysDriveThePlayer()
    {
        GameScene game = Mission(2);
        Animator animator = game.player.GetComponent<Animator>();
        // One C release crouches the player: the camera anchor drops to 1.5 and the collider
        // shrinks to 1.32, from the 1.9 it has when standing or running.
        Engine.KeyUp(KeyCode.C);
        Engine.Frame();
        Assert.True(animator.GetBool("isCrouching"));
        Assert.Equal(1.5f, game.manager.cameraControllerRig.AnchorOffset.y);
        Assert.Same(game.control.standBtnSprite, game.control.crouchStandBtn.GetComponent<ControlFreak2.TouchButtonSpriteAnimator>().spriteNeutral.sprite);
        Assert.Equal(1.32f, game.playerCollider.height);

        // Shift while crouched switches to running and stands the player up, so isCrouching clears
        // and the collider is back to 1.9.
        Engine.KeyUp(KeyCode.LeftShift);
        Engine.Frame();
        Assert.True(animator.GetBool("isRunning"));
        Assert.False(animator.GetBool("isCrouching"));
        Assert.Equal(1.9f, game.playerCollider.height);
        Assert.Same(game.control.walkBtnSprite, game.control.walkRunBtn.GetComponent<ControlFreak2.TouchButtonSpriteAnimator>().spriteNeutral.sprite);

        // The first P release sets HitCount to 1; after the second, the direct CheckForNextShot
        // call moves it to 2 and leaves hitNum at 0.
        Engine.KeyUp(KeyCode.P);
        Engine.Frame();
        Assert.Equal(1, animator.GetInteger("HitCount"));
        Engine.KeyUp(KeyCode.P);
        Engine.Frame();
        game.control.CheckForNextShot();
        Assert.Equal(2, animator.GetInteger("HitCount"));
        Assert.Equal(0, game.control.hitNum);
    }

    [Fact]
    public void AssassinationInMissionTwoKillsTheGuardAndOpensTheExit()
    {
        GameScene game = Mission(2);
        // Run(0.04f) is two frames, and the X release is seen only in the first because Frame
        // clears keys at its end.
        Engine.KeyUp(KeyCode.X);
        Engine.Run(0.04f);
        Collider spot = game.guard.transform.Find("Assassinate Spot").GetComponent<Collider>();
        // Standing in the guard's Assassinate Spot shows the assassinate button, and a second X
        // there starts the approach, seen as Walk Forward.
        Touch(game.player, "OnTriggerStay", spot);
        Assert.True(game.control.assassinateBtn.gameObject.activeSelf);
        Engine.KeyUp(KeyCode.X);
        Engine.Run(0.04f);
        Assert.True(game.player.GetComponent<Animator>().GetBool("Walk Forward"));
        Touch(game.player, "OnTriggerExit", spot);
        Engine.Frame();
        Touch(game.player, "OnTriggerStay", spot);

        // Assass puts the player on the spot and turns off the guard and its agent at once; the
        // strangle shows by 0.6 s (30 frames), and after 250 more frames the exit trigger sits on
        // missionCompleteSpots[2].
        game.player.Assass();
        Assert.Equal(spot.transform.position, game.player.transform.position);
        Assert.False(game.guard.enabled);
        Assert.False(game.guard.agent.enabled);
        Engine.Run(0.6f);
        Assert.True(game.guard.GetComponent<Animator>().GetBool("Assassinate Strangle"));
        Assert.True(Scenes.sound.assassinateSound.isPlaying);
        Engine.Run(5);
        Assert.True(game.manager.missionCompleteTrigger.activeSelf);
        Assert.Equal(game.manager.missionCompleteSpots[2].position, game.manager.missionCompleteTrigger.transform.position);
    }

    [Fact]
    public void CoverWithETakesCoverAndOffersTheWhistle()
    {
        GameScene game = Mission(3);
        // Entering cover shows the cover button; an E release during a stay then takes cover,
        // offers the whistle and hides the movement stick.
        Touch(game.player, "OnTriggerEnter", game.cover);
        Assert.True(game.control.coverBtn.activeSelf);
        Engine.KeyUp(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cover);
        Assert.True(game.player.GetComponent<Animator>().GetBool("To Cover"));
        Assert.True(game.control.whistleBtn.activeSelf);
        Assert.False(game.control.movementStick.activeSelf);

        // No Frame runs in this test, so the earlier E release is still set when E is pressed;
        // that press while in cover brings the stick back.
        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cover);
        Assert.True(game.control.movementStick.activeSelf);
        // After leaving and entering again, a fresh E release takes cover once more and hides the
        // stick.
        Touch(game.player, "OnTriggerExit", game.cover);
        Touch(game.player, "OnTriggerEnter", game.cover);
        Engine.KeyUp(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cover);
        Assert.False(game.control.movementStick.activeSelf);
    }

    [Fact]
    public void PickingUpTheCodesInMissionThreeOpensTheKeypadTrigger()
    {
        GameScene game = Mission(3);
        // In mission three the pickup starts inactive and is switched on by hand; mission eight
        // below has it active from the start.
        game.cardPickup.gameObject.SetActive(true);
        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cardPickup);
        Assert.False(game.cardPickup.gameObject.activeSelf);
        Assert.True(game.control.cardPickedUp);
        Assert.True(game.codeTrigger.gameObject.activeSelf);
        Assert.StartsWith("<color=orange>Codes Acquired</color>", game.objectives.objectiveText.text);
    }

    [Fact]
    public void MissionEightStartsWithTheCodesWhosePickupOpensTheKeypadTrigger()
    {
        GameScene game = Mission(8);
        Assert.True(game.cardPickup.gameObject.activeSelf);
        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cardPickup);
        Assert.True(game.codeTrigger.gameObject.activeSelf);
        Assert.StartsWith("<color=orange>Codes Acquired</color>", game.objectives.objectiveText.text);
    }

    [Fact]
    public void TheKeyDoorAsksForTheKeyThenOpensWithIt()
    {
        GameScene game = Mission(5);
        // Used without the key, the door shows the key message and hides itself; picking up the
        // key sets hasKey and shows it again.
        game.keyDoor.gameObject.SetActive(true);
        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.keyDoor);
        Assert.Equal("You need a <color=orange>Key</color> to open this door.", game.objectives.objectiveText.text);
        Assert.False(game.keyDoor.gameObject.activeSelf);

        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.cardPickup);
        Assert.True(game.player.hasKey);
        Assert.True(game.keyDoor.gameObject.activeSelf);
        Engine.KeyDown(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.keyDoor);
        Assert.Equal("<color=orange>Door unlocked</color>", game.objectives.objectiveText.text);
        // 4.1 s is 205 frames; by then the complete panel is up and the PlayerPrefs key Level6
        // holds 1.
        Engine.Run(4.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level6"));
        Assert.True(game.manager.MissionCompletePanel.gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayerDiesAtZeroHealthAndTheMissionFails()
    {
        GameScene game = Mission(4);
        // Three hits leave a quarter of the bar, matching the 0.75 one hit leaves in the hitbox
        // test: 0.25 per hit, so the fourth reaches zero.
        for (int hit = 0; hit < 3; hit++) game.player.DecreaseHealth();
        Assert.Equal(0.25f, game.player.health_UI.fillAmount, 3);
        game.player.DecreaseHealth();
        Assert.Equal("DIE", game.player.GetComponent<Animator>().crossFadeState);
        Assert.False(game.player.hitArea.activeSelf);
        Assert.Equal("You are dead, Mission Failed.", game.manager.failedReason.text);
        Engine.Run(3.1f);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void AGuardSpotsAStandingPlayerMovingWithinRangeButNotACrouchingOne()
    {
        GameScene game = Mission(2);
        // C crouches the player and Vertical 1 keeps them walking through all 50 frames of Run(1);
        // a crouching walker raises no fail reason.
        Engine.KeyUp(KeyCode.C);
        Engine.Frame();
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal("", game.manager.failedReason.text);

        // A second C release stands the player up; with Vertical still 1, one frame is enough to
        // be spotted.
        Engine.KeyUp(KeyCode.C);
        Engine.Frame();
        Assert.Equal("You have been spotted, Mission Failed", game.manager.failedReason.text);
        Assert.Equal(0, Time.timeScale);
        // With timeScale at 0 scaled time stops, so Invoke and WaitForSeconds cannot fire; the
        // panel shown within Run(1) must wait on real time or frame by frame.
        Engine.Run(1);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void RunningAfterCrouchingStandsThePlayerUpSoAGuardSpotsThem()
    {
        GameScene game = Mission(2);
        Engine.KeyUp(KeyCode.C);
        Engine.Frame();
        // Shift after C stands the player up, so the first walking frame is already enough to be
        // spotted.
        Engine.KeyUp(KeyCode.LeftShift);
        Engine.Frame();
        Engine.SetAxis("Vertical", 1);
        Engine.Frame();
        Assert.Equal("You have been spotted, Mission Failed", game.manager.failedReason.text);
    }

    [Fact]
    public void AFighterTurnsToAPlayerWhoMovesNearAndChasesOneInSight()
    {
        GameScene game = Mission(4);
        int detected = 0;
        game.fighter.onPlayerDetected.AddListener(() => detected++);
        // The player is put 4 units along -z from the fighter and moves; one frame gives one
        // detection, a VertiMove of 2 and the player's position as the agent's destination.
        game.player.transform.position = game.fighter.transform.position + new Vector3(0, 0, -4);
        Engine.SetAxis("Vertical", 1);
        Engine.Frame();
        Assert.Equal(1, detected);
        Assert.True(game.fighter.playerSpotted);
        Assert.Equal(2, game.fighter.GetComponent<Animator>().GetFloat("VertiMove"));
        Assert.Equal(game.player.transform.position, game.fighter.agent.destination);
        // From the second frame the shout plays and the fighter faces the player within 1 degree.
        Engine.Frame();
        Assert.True(Scenes.sound.heyYouSound.isPlaying);
        Assert.True(Vector3.Angle(game.fighter.transform.forward, game.player.transform.position - game.fighter.transform.position) < 1);
    }

    [Fact]
    public void TheWhistleWalksTheGuardToItsPostWhereItStartsWatching()
    {
        GameScene game = Mission(3);
        // Within 150 frames of the whistle the guard's agent is off, the cover button is back, and
        // of the two fail triggers only the character one is active.
        Engine.KeyUp(KeyCode.L);
        Engine.Frame();
        Assert.True(Scenes.sound.whistle.isPlaying);
        Assert.False(game.control.whistleBtn.activeSelf);
        Engine.Run(3);
        Assert.False(game.whistleGuard.agent.enabled);
        Assert.True(game.control.coverBtn.activeSelf);
        Assert.True(game.control.level3CharacterCrossFail.activeSelf);
        Assert.False(game.control.level3DoorCrossFail.activeSelf);
    }

    [Fact]
    public void FightersPatrolInMissionSix()
    {
        GameScene game = Mission(6);
        Vector3 start = game.fighter.transform.position;
        // 100 frames of patrol head the fighter for patrolPoints[1], moving it toward smaller x.
        Engine.Run(2);
        Assert.Equal(game.fighter.patrolPoints[1].position, game.fighter.agent.destination);
        Assert.True(game.fighter.transform.position.x < start.x);
    }

    [Fact]
    public void AGuardDiesAtZeroHealthAndRaisesOnDeath()
    {
        GameScene game = Mission(4);
        int deaths = 0;
        game.fighter.onDeath.AddListener(() => deaths++);
        // onDeath stays silent for three hits and fires once on the fourth, which also turns off
        // the fighter, its collider and its child named GameObject.
        for (int hit = 0; hit < 3; hit++) game.fighter.DecreaseHealth();
        Assert.Equal(0, deaths);
        game.fighter.DecreaseHealth();
        Assert.Equal(1, deaths);
        Assert.Equal("DIE", game.fighter.GetComponent<Animator>().crossFadeState);
        Assert.False(game.fighter.enabled);
        Assert.False(game.fighter.GetComponent<Collider>().enabled);
        Assert.False(game.fighter.transform.Find("GameObject").gameObject.activeSelf);
    }

    [Fact]
    public void AGuardsComboPlaysTheSecondHitOnlyAfterExactlyTwo()
    {
        GameScene game = Mission(4);
        Animator animator = game.fighter.GetComponent<Animator>();
        // One CheckForCombo sets HitCount to 1; with two, CheckForNextShot moves it to 2; after
        // three more, CheckForNextShot sets it back to 0.
        game.fighter.CheckForCombo();
        Assert.Equal(1, animator.GetInteger("HitCount"));
        game.fighter.CheckForCombo();
        game.fighter.CheckForNextShot();
        Assert.Equal(2, animator.GetInteger("HitCount"));
        for (int hit = 0; hit < 3; hit++) game.fighter.CheckForCombo();
        game.fighter.CheckForNextShot();
        Assert.Equal(0, animator.GetInteger("HitCount"));
    }

    [Fact]
    public void CrackingTheNeckInMissionFiveRemovesItsFailTrigger()
    {
        GameScene game = Mission(5);
        int deaths = 0;
        game.guard.onDeath.AddListener(() => deaths++);
        // The stick is hidden first so that CrackTheNeck can be seen to show it again.
        game.control.movementStick.SetActive(false);
        game.guard.CrackTheNeck();
        Assert.True(Scenes.sound.neckCrackSound.isPlaying);
        Assert.True(game.control.movementStick.activeSelf);
        Assert.False(game.manager.mission5LevelFailTrigger.activeSelf);
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void AGuardKilledFromBehindInMissionFiveNoLongerSpotsThePlayer()
    {
        GameScene game = Mission(5);
        // After Assass and CrackTheNeck this guard no longer spots the player, so a full second of
        // standing walk leaves the fail reason empty.
        Touch(game.player, "OnTriggerStay", game.guard.transform.Find("Assassinate Spot").GetComponent<Collider>());
        game.player.Assass();
        game.guard.CrackTheNeck();
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1);
        Assert.Equal("", game.manager.failedReason.text);
    }

    [Fact]
    public void HitboxesHurtTheOtherSideAndStandThePlayerUp()
    {
        GameScene game = Mission(4);
        // The player's hitbox entering the fighter's hit area takes 0.25 of the fighter's health
        // and plays Hit Med and the hit sound.
        Touch(game.player.transform.Find("Hitbox Player"), "OnTriggerEnter", game.fighter.hitArea.transform);
        Assert.Equal(0.75f, game.fighter.health);
        Assert.Equal("Hit Med", game.fighter.GetComponent<Animator>().crossFadeState);
        Assert.True(Scenes.sound.hitSound.isPlaying);

        // The player crouches first so the fighter's hit can be seen to stand them up as well as
        // take 0.25 health.
        Engine.KeyUp(KeyCode.C);
        Engine.Frame();
        Touch(game.fighter.hitBox1.transform, "OnTriggerEnter", game.player.hitArea.transform);
        Assert.Equal(0.75f, game.player.health);
        Assert.False(game.control.isCrouching);
        Assert.False(game.player.GetComponent<Animator>().GetBool("isCrouching"));
    }

    [Fact]
    public void ASecurityCameraThatSeesThePlayerStopsAndFailsTheMission()
    {
        GameScene game = Mission(5);
        // Being seen stops the camera's parent Animator and sets the reason at once; the panel is
        // still hidden after 95 frames (1.9 s) and shown after 10 more (2.1 s).
        Touch(game.securityCamera, "OnTriggerEnter", game.playerCollider);
        Assert.False(game.securityCamera.GetComponentInParent<Animator>().enabled);
        Assert.Equal("You have been detected by Security Camera", game.manager.failedReason.text);
        Engine.Run(1.9f);
        Assert.False(game.manager.FailPanel.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void ALaserRaisesItsEventForThePlayerOnly()
    {
        GameScene game = Mission(10);
        // The fighter's hit area crossing the laser changes nothing; only the player's collider
        // sets the reason, and 55 frames later the panel is up.
        Touch(game.laser, "OnTriggerEnter", game.fighter.hitArea.transform);
        Touch(game.laser, "OnTriggerEnter", game.playerCollider);
        Engine.Run(1.1f);
        Assert.Equal("You have been detected", game.manager.failedReason.text);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void ACarThatSeesThePlayerRaisesItsEventOnce()
    {
        GameScene game = Mission(6);
        int detected = 0;
        game.car.onPlayerDetected.AddListener(() => detected++);
        // At its start the player stays unseen for 25 frames; moved 8 units along -z and 1 below
        // the car, it is seen exactly once within the next 25.
        Engine.Run(0.5f);
        Assert.Equal(0, detected);
        game.player.transform.position = game.car.transform.position + new Vector3(0, -1, -8);
        Engine.Run(0.5f);
        Assert.Equal(1, detected);
        Assert.Equal("You have been detected", game.manager.failedReason.text);
    }

    [Fact]
    public void TwoKillsInMissionSevenOpenTheHackDoor()
    {
        GameScene game = Mission(7);
        // Four hits kill a fighter; the hack trigger shows only once the second fighter dies too,
        // and the objective image hides again within 25 frames.
        for (int hit = 0; hit < 4; hit++) game.fighter.DecreaseHealth();
        Assert.False(game.hackTrigger.gameObject.activeSelf);
        for (int hit = 0; hit < 4; hit++) game.secondFighter.DecreaseHealth();
        Assert.True(game.hackTrigger.gameObject.activeSelf);
        Assert.StartsWith("<color=orange>Hack</color> the security", game.objectives.objectiveText.text);
        Assert.True(game.objectives.objectiveImage.GetBool("Show Objective"));
        Engine.Run(0.5f);
        Assert.False(game.objectives.objectiveImage.GetBool("Show Objective"));
    }

    [Fact]
    public void InMissionSixAGenericTriggerWaitsForEAtItsButtonAndFiresOnce()
    {
        GameScene game = Mission(6);
        string objective = game.objectives.objectiveText.text;
        // A stay without E only shows the action button and leaves the objective as it was.
        Touch(game.officeTrigger, "OnTriggerStay", game.playerCollider);
        Assert.True(game.officeTrigger.actionBtn.activeSelf);
        Assert.Equal(objective, game.objectives.objectiveText.text);
        Engine.KeyDown(KeyCode.E);
        Touch(game.officeTrigger, "OnTriggerStay", game.playerCollider);
        Assert.StartsWith("Get the <color=orange>Code</color> From the office", game.objectives.objectiveText.text);
        Assert.False(game.officeTrigger.actionBtn.activeSelf);
        // Queued destruction happens at the end of Frame, so the trigger is gone only after this
        // frame; == is used so any equality the Object type defines decides, which Assert.Null
        // would bypass.
        Engine.Frame();
        Assert.True(game.officeTrigger == null);
    }
}
