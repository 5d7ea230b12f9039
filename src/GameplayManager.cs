/*
 * Runs a mission scene. Start places the player at the spawn point for the mission chosen in
 * GameManager, switches from menu to gameplay music unless gameplay music is already playing, and
 * hides the hand tutorial outside mission 1. Fail, complete and pause each show an animated panel
 * and freeze time with timeScale 0. Unpausing and each of the scene-loading methods set it back to
 * 1. In missions 7 and 9, the second reported enemy kill activates an exit trigger and updates the
 * objective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.ootii.Cameras;
using DG.Tweening;

public class GameplayManager : MonoBehaviour
{
    public static GameplayManager instance;

    //Miscelleaneous
    public Animator analogDoorMinigameAnimator;
    public Animator MissionCompletePanel;        //Panel that shows Mission Complete Stats
    public Animator PausePanel;                  //Game Paused Panel
    public Animator FailPanel;                   //Game Over Panel
    public Animator controlButtons;              //Control Buttons
    public GameObject missionCompleteTrigger;
    public GameObject keyUnlockTrigger;
    public GameObject missionComplete;
    public Text timeLeft;                        //how much time is left
    public Text failedReason;                    //reason of mission failure
    public Transform playerCharacter;            //Player Character GameObject (To be moved)
    public Transform[] playerSpawnPoints;        //Player's Spawn Locations
    public Transform[] missionCompleteSpots;     //Player's Next's Location postion
    public CameraController cameraControllerRig;
    public GameObject cardPickupPoint;           //Disable when card is picked
    public GameObject cardPickupPointLvl6;
    public GameObject enterDoorCodeTrigger;      //Enter Code Minigame Trigger
    public GameObject coverSpotEffect;           //Thermal Camo particle
    private bool gamePaused;
    public GameObject handTutorial;

    //Mission 5
    public GameObject mission5LevelFailTrigger;

    //Mission 6: Easy Hackkk!
    public GameObject normalDoorToNextAreaTrigger;
    public GameObject enterCodeForMission8;

    //Mission 7
    private int enemiesKilled;
    public GameObject level7HackDoorTrigger;

    public GameObject level9FinishTrigger;

    //Mission 10 Quick Extract Yourself! :3
    public GameObject mission10EntranceGate;
    public GameObject mission10OpenGateTrigger;

    public GameObject endingBlackScreen;

    void Start()
    {
        if(instance == null)
        {
            instance = this;
        }

        cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
        // Spawn points are indexed directly by the mission number, so the array needs an entry at
        // every mission index in use, for example at least 11 entries for mission 10.
        playerCharacter.position = playerSpawnPoints[GameManager.instance.selectedMission].position;
        playerCharacter.rotation = playerSpawnPoints[GameManager.instance.selectedMission].rotation;
        if(GameManager.instance.selectedMission == 2)
        {
            cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
        }

        if(SoundManager.instance.gamePlayBGMusic.isPlaying == false)
        {
            SoundManager.instance.menuBGMusic.Stop();

            SoundManager.instance.gamePlayBGMusic.Play();
        }

        if(GameManager.instance.selectedMission != 1)
        {
            handTutorial.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape toggles pause only while neither the complete nor the fail panel is up, so it
            // cannot unfreeze a finished mission.
            if (gamePaused == false && MissionCompletePanel.gameObject.activeSelf == false && FailPanel.gameObject.activeSelf == false)
            {
                MissionPaused();
            }

            else if (gamePaused == true && MissionCompletePanel.gameObject.activeSelf == false && FailPanel.gameObject.activeSelf == false)
            {
                MissionUnpaused();
            }
        }
    }

    public void CheckForEnemiesKilled()
    {
        // The kill counter advances only in missions 7 and 9. The exit trigger fires on exactly
        // the second kill, and later kills skip the check.
        if (GameManager.instance.selectedMission == 7)
        {
            enemiesKilled = enemiesKilled + 1;

            if(enemiesKilled == 2)
            {
                level7HackDoorTrigger.SetActive(true);

                ObjectivesScript.instance.SetObjectiveText("<color=orange>Hack</color> the security <color=orange>Camera</color> to get out of this area.");
            }
        }

        if (GameManager.instance.selectedMission == 9)
        {
            enemiesKilled = enemiesKilled + 1;

            if (enemiesKilled == 2)
            {
                level9FinishTrigger.SetActive(true);

                ObjectivesScript.instance.SetObjectiveText("<color=orange>Escape</color> this area.");
            }
        }
    }

    public void ReasonOfFailure(string reason)
    {
        failedReason.text = reason;
    }

    public void MissionComplete()
    {
        //Show Mission Complete with stats
        MissionCompletePanel.gameObject.SetActive(true);
        MissionCompletePanel.SetTrigger("Show Panel");

        //Get Remaining Time
        TimerScript.instance.GetTimeLeft();

        //Add Rewards
        int cash = PlayerPrefs.GetInt("Cash");
        // The reward is added to the saved total, which starts from 0 when no Cash key exists:
        // 1200 becomes 1700, and each call pays again.
        cash = cash + 500;
        PlayerPrefs.SetInt("Cash", cash);

        // Freezing time stops scaled coroutines and movement while the panel is shown; the
        // scene-loading methods below put it back to 1.
        Time.timeScale = 0;

        //Show Ads
        GameplayAds.instance.CompleteAds();
    }

    public void OnPlayerDetection()
    {
        // The reason is set before the delay, so the fail panel already shows it when it appears
        // one second later.
        ReasonOfFailure("You have been detected");

        StartCoroutine(Detected());
    }

    IEnumerator Detected()
    {
        yield return new WaitForSeconds(1f);

        MissionFailed();
    }

    public void MissionFailed()
    {
        FailPanel.gameObject.SetActive(true);
        FailPanel.SetTrigger("Show Panel");

        Time.timeScale = 0;

        //Show Ads
        GameplayAds.instance.FailAds();
    }

    public void MissionPaused()
    {
        gamePaused = true;

        Time.timeScale = 0;

        PausePanel.gameObject.SetActive(true);
        PausePanel.SetTrigger("Show Panel");

        GameplaySettingsManager.instance.GetRecommended();
        GameplaySettingsManager.instance.GetSoundAndMusic();
        GameplaySettingsManager.instance.GetGraphics();

        //Show Ads
        GameplayAds.instance.PauseAds();
    }

    public void MissionUnpaused()
    {
        gamePaused = false;

        Time.timeScale = 1;

        PausePanel.SetTrigger("Hide Panel");

        // Time is running again at this point, so the half-second wait lets the hide animation
        // play before the panel is deactivated.
        StartCoroutine(DisableItem(PausePanel.gameObject, 0.5f));

        // Saves the sound and music bars the player may have changed on the pause panel.
        GameplaySettingsManager.instance.SetVolumes();

        //Remove Banner When Done!
        admob.Admob.Instance().removeBanner("defaultBanner");
    }

    public IEnumerator DisableItem(GameObject itemToDisable, float timeAfterWhichToDisableItem)
    {
        yield return new WaitForSeconds(timeAfterWhichToDisableItem);

        itemToDisable.SetActive(false);
    }

    public void GotoMissionSelect()
    {
        // Time scale carries over scene loads, so it is restored before leaving a frozen pause,
        // fail or complete screen.
        Time.timeScale = 1;

        SceneManager.LoadScene("Mission Select");
    }

    public void GotoMenu()
    {
        Time.timeScale = 1;

        SceneManager.LoadScene("Menu");
    }

    public void RestartMission()
    {
        Time.timeScale = 1;

        // Reloading by the active scene's name restarts the same mission. GameManager's selected
        // mission survives the load, so the same spawn point is used again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
