/*
 * Runs two countdowns, the mission clock and a lockpick clock, each ticking once per second
 * through a coroutine and shown as minutes and seconds. Update starts a new tick only after the
 * previous one finishes, checks each clock for zero and raises the mission failure through
 * GameplayManager. The mission clock's length comes from missionTimers indexed by the selected
 * mission, which GetTimeLeft reuses to report elapsed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TimerScript : MonoBehaviour
{

    public float time;
    public float timeLockPick;
    public bool isTimeStarted,isTimeStartedLockPick, gameTime, lockPickTime, cooroutineStoppedLockPick;
    public Text currentLevelTime, currentLockPickTime;
    public float convertedTime;
    bool cooroutineStopped;
    public static TimerScript instance;
    public float[] missionTimers;
    public AudioSource beepSound;
    bool beepStarted;
    public Text timeLeft;
    public float min, sec, lockPickMin, lockPickSec;
    public GameObject levelTimer, picklockTimer;

    // Use this for initialization
    void Start()
    {
        // missionTimers needs an entry for every selectedMission value.
        time = missionTimers[GameManager.instance.selectedMission];

        if (instance == null)
        {
            instance = this;
        }
        isTimeStarted = true;
        gameTime = true;
    }

    // Update is called once per frame
    void Update()
    {
        // this block is the actual game timer
        if(isTimeStarted && gameTime)
        {
            // Timer sets cooroutineStopped while its one-second wait is pending, so time drops by
            // one per second rather than once per frame.
            if(!cooroutineStopped)
            {
                StartCoroutine(Timer());
            }

            // Example: time 125 gives min 2 and sec 5, shown as 02 : 05. The clamp keeps a
            // fractional remainder above 59 from rounding to 60.
            min = Mathf.Floor(time / 60);
            sec = time % 60;
            if (sec > 59)
            {
                sec = 59;
            }
            currentLevelTime.text = string.Format("{00:00} : {1:00}", min, sec);
        }


        // this block is the timer started for lockpicking.
        if (isTimeStartedLockPick && lockPickTime)
        {
            if (!cooroutineStoppedLockPick)
            {
                StartCoroutine(TimerLockPick());
            }

           
            lockPickMin = Mathf.Floor(timeLockPick / 60);
            lockPickSec = timeLockPick % 60;
            if (lockPickSec > 59)
            {
                lockPickSec = 59;
            }
            currentLockPickTime.text = string.Format("{00:00} : {1:00}", lockPickMin, lockPickSec);
        }

        //check for game's timeup
        if (time == 0 && isTimeStarted)
        {
            // Counting down by 1 from a whole number lands exactly on 0. Clearing isTimeStarted
            // stops the clock and keeps the failure from repeating next frame.
            isTimeStarted = false;
            GameplayManager.instance.failedReason.text = "Time's Up, Mission Failed";
            GameplayManager.instance.MissionFailed();
        }

        //check for lock pick's timeup
        if (timeLockPick == 0 && isTimeStartedLockPick)
        {
            isTimeStartedLockPick = false;
            GameplayManager.instance.failedReason.text = "You failed to pick the lock";
            GameplayManager.instance.MissionFailed();
            // Also stops lockpick input behind the failed screen.
            AnalogLockpickScript.instance.canControl = false;
        }

    }

    IEnumerator Timer()
    {
        
        // If the clock is already stopped, the coroutine ends without waiting or setting the flag.
        if (isTimeStarted)
        {
            cooroutineStopped = true;
            yield return new WaitForSeconds(1);
            time--;
            // beepStarted is shared with TimerLockPick, so the warning beep starts once, from
            // whichever clock first reaches 10 seconds.
            if (time <= 10 && !beepStarted)
            {
                beepStarted = true;
               StartBeep();
            }

           
            cooroutineStopped = false;
        }
    }


    IEnumerator TimerLockPick()
    {

        if (isTimeStartedLockPick)
        {
            cooroutineStoppedLockPick = true;
            yield return new WaitForSeconds(1);
            timeLockPick--;
            if (timeLockPick <= 10 && !beepStarted)
            {
                beepStarted = true;
                StartBeep();
            }


            cooroutineStoppedLockPick = false;
        }
    }
    public void GetTimeLeft()
    {
        // Reports time used, not time left. A 300-second mission with 180 left gives 120, shown as
        // 02:00.
        min = Mathf.Floor((missionTimers[GameManager.instance.selectedMission] - time) / 60);
        sec = (missionTimers[GameManager.instance.selectedMission] - time) % 60;
        if (sec > 59)
        {
            sec = 59;
        }
        GameplayManager.instance.timeLeft.text = "TOTAL TIME TAKEN : " + string.Format("{00:00}:{1:00}", min, sec);

    }
    public void StartBeep()
    {
        beepSound.Play();
    }
    public void StopBeep()
    {
        beepSound.Stop();
    }
}
