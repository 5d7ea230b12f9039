/*
 * Plays the door lockpick, code keypad and hack puzzle minigames inside started missions and
 * checks their success, failure and timing. Mission(n) from the base class starts mission n, and
 * the helpers here open each minigame the way the player would. They send a trigger callback
 * through Touch, press E as a key-up, then send the same or a stay callback so the pending key is
 * seen. Picking, typing and stopping columns are driven by direct calls, and timed animations are
 * advanced with Engine.Run before results are read from animator bools, tags, texts and the fail
 * or complete panels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Doors and the analog lockpick, the code keypad, the hack lock.</summary>
public class MinigameTests : MissionTest
{
    /// <summary>
    /// The first stay callback shows the open button; the E key-up counts only on the second stay
    /// callback, which opens the lockpick minigame.
    /// </summary>
    static void OpenLockpick(GameScene game)
    {
        Touch(game.doorOutside, "OnTriggerStay", game.playerCollider);
        Engine.KeyUp(KeyCode.E);
        Touch(game.doorOutside, "OnTriggerStay", game.playerCollider);
        Engine.Frame();
    }

    /// <summary>
    /// A tap raises the pick, the trigger reports what the head touched, and 0.7 seconds let the
    /// pick drop back so the next tap is accepted.
    /// </summary>
    static void Pick(GameScene game, Collider touched)
    {
        Engine.Tap();
        Engine.Frame();
        Touch(game.lockpickHead, "OnTriggerEnter", touched);
        Engine.Run(0.7f);
    }

    [Fact]
    public void FivePinsOpenTheLockedDoorAndResumeTheLevelTimer()
    {
        GameScene game = Mission(1);
        Touch(game.doorOutside, "OnTriggerStay", game.playerCollider);
        Assert.True(game.lockpick.openDoorButton.activeSelf);
        Engine.KeyUp(KeyCode.E);
        Touch(game.doorOutside, "OnTriggerStay", game.playerCollider);
        Assert.True(game.lockpick.lockPickMinigame.activeSelf);
        Assert.True(game.timer.picklockTimer.activeSelf);
        // The level timer is paused while the lockpick shows its own timer.
        Assert.False(game.timer.isTimeStarted);
        Engine.Tap();
        Engine.Frame();
        Assert.True(game.lockpick.updownLockpickMovementAnimator.GetBool("PickUp"));

        Touch(game.lockpickHead, "OnTriggerEnter", game.lockPin);
        Assert.True(game.lockPin.GetComponent<Animator>().GetBool("Move Pin Up"));
        Engine.Run(0.7f);
        Assert.True(game.lockpick.updownLockpickMovementAnimator.GetBool("PickDown"));
        // Four more pins make five, and the 7.5 seconds that follow let the unlock animation, door
        // opening and objective change play out.
        for (int pin = 2; pin <= 5; pin++) Pick(game, game.lockPin);
        Engine.Run(7.5f);
        Assert.True(game.lockpick.lockPickMinigame.GetComponent<Animator>().GetBool("Hide Unlock Minigame"));
        Assert.True(game.doorOutside.GetComponentInParent<Animator>().GetBool("Open Hinge Door Outside"));
        // Both sides get the Unlocked tag, which later E presses rely on to open the door without
        // the minigame.
        Assert.Equal("Unlocked", game.doorOutside.tag);
        Assert.Equal("Unlocked", game.doorInside.tag);
        Assert.Equal("Get out of your <color=orange>prison</color>", game.objectives.objectiveText.text);
        Assert.True(game.timer.isTimeStarted);
        Assert.True(game.manager.missionCompleteTrigger.activeSelf);
    }

    [Fact]
    public void AWallCostsATryAndTheLastTryFailsTheMission()
    {
        GameScene game = Mission(1);
        OpenLockpick(game);
        // Touching the wall costs a try, so the first one drops the remaining tries to 02.
        Pick(game, game.wall);
        Assert.Equal("02", game.lockpick.triesRemainingText.text);
        Assert.True(game.lockpick.canControl);
        Pick(game, game.wall);
        Pick(game, game.wall);
        // After the third wall, control is taken away at once, but the fail panel appears only
        // about two seconds later.
        Assert.False(game.lockpick.canControl);
        Assert.False(game.manager.FailPanel.gameObject.activeSelf);
        Engine.Run(2);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void LockPickTimeUpFailsTheMission()
    {
        GameScene game = Mission(1);
        OpenLockpick(game);
        // Sixty-two seconds run past the lockpick timer, which fails the mission with its own
        // reason text.
        Engine.Run(62);
        Assert.Equal("You failed to pick the lock", game.manager.failedReason.text);
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
        Assert.False(game.lockpick.canControl);
    }

    [Fact]
    public void AnUnlockedDoorOpensOnEAndClosesAgainAfterFiveSeconds()
    {
        GameScene game = Mission(1);
        // Setting both tags directly skips the minigame, so E opens the door from the inside
        // trigger and turns off both colliders.
        game.doorOutside.tag = game.doorInside.tag = "Unlocked";
        Animator door = game.doorInside.GetComponentInParent<Animator>();
        Engine.KeyUp(KeyCode.E);
        Touch(game.doorInside, "OnTriggerStay", game.playerCollider);
        Assert.True(door.GetBool("Open Hinge Door Inside"));
        Assert.False(game.doorOutside.GetComponent<BoxCollider>().enabled);
        Assert.False(game.doorInside.GetComponent<BoxCollider>().enabled);
        // The door shuts five seconds after opening: not yet at 4.9, closed by 5.1. The close sets
        // the outside bool even when opened from inside, and the colliders come back within
        // another 1.5 seconds.
        Engine.Run(4.9f);
        Assert.False(door.GetBool("Close Hinge Door Outside"));
        Engine.Run(0.2f);
        Assert.True(door.GetBool("Close Hinge Door Outside"));
        Assert.False(door.GetBool("Close Hinge Door Inside"));
        Engine.Run(1.5f);
        Assert.True(game.doorOutside.GetComponent<BoxCollider>().enabled);
        Assert.True(game.doorInside.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void AnUnlockedDoorSwingsByTheSideWhereEIsPressed()
    {
        GameScene game = Mission(1);
        OpenLockpick(game);
        for (int pin = 1; pin <= 5; pin++) Pick(game, game.lockPin);
        // The extra 6.5 seconds cover the automatic close after the unlock, leaving the inside
        // close bool set.
        Engine.Run(7.5f + 6.5f);
        Animator door = game.doorInside.GetComponentInParent<Animator>();
        Assert.True(door.GetBool("Close Hinge Door Inside"));
        Assert.False(door.GetBool("Open Hinge Door Inside"));
        Engine.KeyUp(KeyCode.E);
        Touch(game.doorInside, "OnTriggerStay", game.playerCollider);
        Assert.True(door.GetBool("Open Hinge Door Inside"));
    }

    static EnterCodeMinigameScript OpenKeypad(GameScene game)
    {
        // The code trigger starts inactive, so it is switched on here for the enter callback to
        // show the keypad button.
        game.codeTrigger.gameObject.SetActive(true);
        Touch(game.player, "OnTriggerEnter", game.codeTrigger);
        Assert.True(game.control.unlockCodeDoorBtn.activeSelf);
        Engine.KeyUp(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.codeTrigger);
        return game.keypad;
    }

    static void Type(EnterCodeMinigameScript keypad, string code)
    {
        // Each character becomes a digit by subtracting '0', so '7' is sent as 7.
        foreach (char digit in code) keypad.InputDigit(digit - '0');
    }

    [Fact]
    public void TheRightCodeUnlocksTheDoorAndCompletesTheMission()
    {
        GameScene game = Mission(3);
        EnterCodeMinigameScript keypad = OpenKeypad(game);
        Assert.True(keypad.GetComponent<Animator>().GetBool("Show Unlock Minigame"));
        Assert.False(game.codeTrigger.gameObject.activeSelf);
        Assert.False(game.control.controlBtns.activeSelf);
        int[] shown = keypad.codesInHand.Select(t => int.Parse(t.text)).ToArray();
        // Candidate codes are shown in ascending order without duplicates, and one of them is the
        // correct code.
        Assert.Equal(shown.OrderBy(c => c).Distinct(), shown);
        Assert.Contains(keypad.correctCode, shown);

        // The extra 9 shows that input stops at the code's length, leaving only the correct code
        // in the text.
        Type(keypad, keypad.correctCode + "9");
        Assert.Equal(keypad.correctCode.ToString(), keypad.codeInputText.text);
        keypad.CheckEnteredCode();
        Assert.True(keypad.screenEffectsAnimator.GetBool("To Green"));
        // After the green flash the keypad hides within about two seconds, the objective changes
        // two seconds later, and four more seconds bring the next level's unlock and the complete
        // panel.
        Engine.Run(2.1f);
        Assert.True(keypad.GetComponent<Animator>().GetBool("Hide Unlock Minigame"));
        Engine.Run(2);
        Assert.Equal("<color=orange>Door Unlocked</color>", game.objectives.objectiveText.text);
        Engine.Run(4.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        Assert.True(game.manager.MissionCompletePanel.gameObject.activeSelf);
    }

    [Fact]
    public void AWrongCodeTurnsItsCandidateRedAndTheLastTryFails()
    {
        GameScene game = Mission(3);
        EnterCodeMinigameScript keypad = OpenKeypad(game);
        UnityEngine.UI.Text wrong = keypad.codesInHand.First(t => t.text != keypad.correctCode.ToString());
        Type(keypad, wrong.text);
        keypad.CheckEnteredCode();
        // The red candidate and the three-try text are checked after a repeated check call; the
        // input clears about two seconds later, and three more wrong tries end in the fail panel.
        keypad.CheckEnteredCode();
        Assert.Equal(Color.red, wrong.color);
        Assert.Equal("Tries Remaining: 3", keypad.triesRemainingText.text);
        Engine.Run(2.1f);
        Assert.Equal("", keypad.codeInputText.text);
        for (int i = 0; i < 3; i++)
        {
            Type(keypad, wrong.text);
            keypad.CheckEnteredCode();
            Engine.Run(2.1f);
        }
        Assert.True(game.manager.FailPanel.gameObject.activeSelf);
    }

    [Fact]
    public void MissionTenOpensTheGateAndGivesTheControlsBack()
    {
        GameScene game = Mission(10);
        EnterCodeMinigameScript keypad = OpenKeypad(game);
        // In mission 10 the right code opens the entrance gate and returns the control buttons
        // instead of opening the complete panel.
        Type(keypad, keypad.correctCode.ToString());
        keypad.CheckEnteredCode();
        Engine.Run(4.1f);
        Assert.True(game.control.controlBtns.activeSelf);
        Assert.True(game.manager.mission10EntranceGate.GetComponent<Animator>().GetBool("Open Door"));
        Engine.Run(4);
        Assert.False(game.manager.MissionCompletePanel.gameObject.activeSelf);
    }

    static HackDoorScript OpenHack(GameScene game)
    {
        // Same open sequence as the keypad: enter shows the button, then E and a stay callback
        // start the puzzle.
        Touch(game.player, "OnTriggerEnter", game.hackTrigger);
        Engine.KeyUp(KeyCode.E);
        Touch(game.player, "OnTriggerStay", game.hackTrigger);
        return game.hackDoor;
    }

    static string Label(HackDoorScript hack, int column)
    {
        // Columns are numbered from 1 but stored from 0; the label is the text on the button's
        // first child.
        return hack.hackButtons[column - 1].transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void FiveHackedColumnsHideThePuzzleAndMissionFourGoesOn()
    {
        GameScene game = Mission(4);
        HackDoorScript hack = OpenHack(game);
        Assert.True(hack.GetComponent<Animator>().GetBool("Show Unlock Minigame"));
        // Stopping all five columns right after opening hacks each one; about two seconds later
        // the puzzle hides and the complete trigger moves to spot 4.
        for (int column = 1; column <= 5; column++) hack.StopHackColumn(column);
        for (int column = 1; column <= 5; column++) Assert.Equal("Hacked", Label(hack, column));
        Engine.Run(2.1f);
        Assert.True(hack.GetComponent<Animator>().GetBool("Hide Unlock Minigame"));
        Assert.True(game.control.controlBtns.activeSelf);
        Assert.True(hack.lockHacked);
        Assert.True(game.manager.missionCompleteTrigger.activeSelf);
        Assert.Equal(game.manager.missionCompleteSpots[4].position, game.manager.missionCompleteTrigger.transform.position);
    }

    [Fact]
    public void AMissTogglesStartAndStopWhileTheColumnSteps()
    {
        GameScene game = Mission(4);
        HackDoorScript hack = OpenHack(game);
        string target = hack.CorrectCodesStrings[0];
        // After 0.6 seconds column 1 has stepped off its target, so stopping it is a miss that
        // plays the incorrect sound and shows Start, and a second stop restarts the stepping.
        Engine.Run(0.6f);
        Assert.NotEqual(target, hack.c1r3T.text);
        hack.StopHackColumn(1);
        Assert.Equal("Start", Label(hack, 1));
        Assert.True(Scenes.sound.incorrectCode.isPlaying);
        hack.StopHackColumn(1);
        Assert.Equal("Stop", Label(hack, 1));
        string stoppedAt = hack.c1r3T.text;
        Engine.Run(0.6f);
        Assert.NotEqual(stoppedAt, hack.c1r3T.text);
    }

    [Fact]
    public void AColumnHackedRightAfterAMissStaysOnItsTarget()
    {
        GameScene game = Mission(7);
        HackDoorScript hack = OpenHack(game);
        string target = hack.CorrectCodesStrings[0];
        while (hack.c1r4T.text != target) Engine.Frame();
        Engine.Frame();
        hack.StopHackColumn(1);
        Assert.Equal("Start", Label(hack, 1));
        Engine.Run(0.6f);
        Assert.Equal(target, hack.c1r3T.text);
        hack.StopHackColumn(1);
        Assert.Equal("Hacked", Label(hack, 1));
        Engine.Run(1.6f);
        Assert.Equal(target, hack.c1r3T.text);
    }

    [Fact]
    public void HackingInMissionFiveTurnsTheCameraOffAndOpensTheKeyDoor()
    {
        GameScene game = Mission(5);
        // In mission 5 a finished hack also stops the camera's animator, removes the detection
        // trigger, shows the key door and changes the objective.
        HackDoorScript hack = OpenHack(game);
        for (int column = 1; column <= 5; column++) hack.StopHackColumn(column);
        Engine.Run(2.1f);
        Assert.False(hack.cctvCamera.GetComponent<Animator>().enabled);
        Assert.False(hack.detectionTrigger.activeSelf);
        Assert.True(game.keyDoor.gameObject.activeSelf);
        Assert.Equal("<color=orange>Security Cameras</color> are offline.", game.objectives.objectiveText.text);
    }
}
