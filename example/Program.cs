// The start: does the engine's part on the stand-in (see Scenes) and plays one session of
// mission 1 through the driver, printing what a player would see.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        // Added after Boot has already loaded the menu, so that first load is not announced; every
        // later load is.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene \"" + scene.name + "\" loaded");
        Console.WriteLine("[Menu] cash: " + Scenes.Menu.cash.text);

        // Each scene change is followed by one Engine.Frame, in which the load is handled and
        // Scenes rebuilds the holder that the next lines read.
        Scenes.Menu.manager.GotoMissionSelect();
        Engine.Frame();
        PrintLevels();
        Scenes.MissionSelect.manager.SelectThisLevel(2);
        Scenes.MissionSelect.manager.SelectThisLevel(1);
        // 1.1 seconds outlasts the 1-second blackout tween whose completion calls GotoGame; 5.1
        // then outlasts the 5-second loading bar, which plays by itself and calls
        // LoadingScript.GotoGame.
        Engine.Run(1.1f);
        Engine.Run(5.1f);

        GameScene game = Scenes.Game;
        Console.WriteLine("[Game] mission " + Scenes.gameManager.selectedMission + ", objective: " + game.objectives.objectiveText.text);
        Console.WriteLine("[Game] timer: " + game.timer.currentLevelTime.text);
        Engine.Run(3);
        Console.WriteLine("[Game] timer: " + game.timer.currentLevelTime.text);

        game.player.transform.position = game.doorOutside.transform.position;
        // The contact is delivered by SendMessage, with the player's capsule as argument; the
        // position is moved to the door first so the two agree.
        game.doorOutside.gameObject.SendMessage("OnTriggerStay", game.playerCollider);
        Console.WriteLine("[Game] at the locked door, open-door button shown: " + game.lockpick.openDoorButton.activeSelf);
        // E is released between two stay messages, so the second one is the call that sees the
        // key.
        Engine.KeyUp(KeyCode.E);
        game.doorOutside.gameObject.SendMessage("OnTriggerStay", game.playerCollider);
        Engine.Run(2);
        Console.WriteLine("[Game] E: lockpick minigame shown: " + game.lockpick.lockPickMinigame.activeSelf + ", lock-pick timer: " + game.timer.currentLockPickTime.text);

        Pick(game.wall);
        Console.WriteLine("[Game] the pick hit the wall, tries remaining: " + game.lockpick.triesRemainingText.text);
        for (int pin = 1; pin <= 5; pin++)
        {
            Pick(game.lockPin);
            Console.WriteLine("[Game] pin " + pin + " picked, pins: " + game.lockpick.pinsPicked);
        }
        Engine.Run(7.5f);
        Console.WriteLine("[Game] door tags: " + game.doorOutside.outsideCollider.tag + ", objective: " + game.objectives.objectiveText.text);
        Console.WriteLine("[Game] timer: " + game.timer.currentLevelTime.text);

        game.player.transform.position = game.missionCompleteTrigger.transform.position;
        // The reverse of the door: here the player's scripts get the message, and the argument is
        // the trigger, which is tagged Mission Complete.
        game.player.gameObject.SendMessage("OnTriggerEnter", game.missionCompleteTrigger);
        Engine.Run(1.1f);
        Console.WriteLine("[Game] complete panel shown: " + game.manager.MissionCompletePanel.gameObject.activeSelf + ", " + game.manager.timeLeft.text);
        Console.WriteLine("[Game] saved Cash " + PlayerPrefs.GetInt("Cash") + ", Level2 " + PlayerPrefs.GetInt("Level2"));

        game.manager.GotoMenu();
        Engine.Frame();
        Console.WriteLine("[Menu] cash: " + Scenes.Menu.cash.text);
        Scenes.Menu.manager.GotoMissionSelect();
        Engine.Frame();
        PrintLevels();
    }

    // A tap raises the pick; the pick's head then touches what is above it.
    static void Pick(Collider touched)
    {
        Engine.Tap();
        // The frame lets the raise begin before the head's contact arrives; 0.7 seconds then pass
        // before the caller reads the result.
        Engine.Frame();
        Scenes.Game.lockpickHead.gameObject.SendMessage("OnTriggerEnter", touched);
        Engine.Run(0.7f);
    }

    static void PrintLevels()
    {
        for (int level = 1; level <= 2; level++)
        {
            // The arrays are indexed by level number, and child 0 of each button is its Lock
            // object.
            UnityEngine.UI.Button button = Scenes.MissionSelect.manager.levelButtons[level];
            Console.WriteLine("[Mission Select] level " + level + ": " + button.image.sprite.name + ", lock shown: " + button.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
