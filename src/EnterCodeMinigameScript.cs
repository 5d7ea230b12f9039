/*
 * Runs a keypad minigame that unlocks a door. Start generates four candidate codes, shows them on
 * cards and secretly picks one as correct. Typed digits build up on the display, four at most,
 * until CheckEnteredCode compares them with the correct code. A wrong guess reddens the matching
 * card, spends a try and clears the display two seconds later, and running out of tries fails the
 * mission. A right guess hides the box, then completes the mission or, in mission 10, opens the
 * entrance gate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnterCodeMinigameScript : MonoBehaviour
{
    public static EnterCodeMinigameScript instance;

    //General
    public Text codeInputText;
    /// <summary>
    /// Despite its comment, this counts the digits typed so far: InputDigit stops accepting at 4,
    /// and a wrong entry resets it to 0.
    /// </summary>
    public int maxDigits;      //total codes to enter (max=4)
    public int correctCode;
    public int userEnteredCode;
    public Animator screenEffectsAnimator;      //checking green/red screen effect
    private Animator ownAnimator;               //own animator for moving the whole Box
    private bool entryChecked;                  //the last entry is still being shown, or was correct

    //Codes
    public Text[] codesInHand = new Text[4];
    public int[] randomGeneratedCodes = new int[4];

    //Tries
    public Text triesRemainingText;
    public int totalRetries;

    void Start()
    {
        GenerateCodes();
        ownAnimator = GetComponent<Animator>();

        if (instance == null)
        {
            instance = this;
        }
    }

    public void InputDigit(int digit)
    {
        if (maxDigits < 4)
        {
            SoundManager.instance.padBeep.Play();

            maxDigits = maxDigits + 1;
            codeInputText.text = codeInputText.text + digit.ToString();
        }
    }

    public void CheckEnteredCode()
    {
        // A press with nothing typed, before a wrong entry has cleared or after the right one is
        // ignored.
        if (maxDigits == 0 || entryChecked)
        {
            return;
        }

        // Set before the result is known, so presses during the two-second red or green display do
        // nothing.
        entryChecked = true;
        userEnteredCode = System.Convert.ToInt32(codeInputText.text);
        
        if (userEnteredCode == correctCode)
        {
            Debug.Log("Correct");
            SoundManager.instance.correntCode.Play();

            StartCoroutine(CheckForCorrectIncorrect(true));

            screenEffectsAnimator.SetTrigger("To Green");
        }

        else
        {
            Debug.Log("Incorrect");
            SoundManager.instance.incorrectCode.Play();

            // Every card whose text equals the typed string is tinted red to mark that candidate
            // as tried, and the tint is not reset here.
            for (int i = 0; i < randomGeneratedCodes.Length; i++)
            {
                if(codeInputText.text == codesInHand[i].text)
                {
                    codesInHand[i].GetComponent<Text>().color = Color.red;
                }
            }

            StartCoroutine(CheckForCorrectIncorrect(false));

            screenEffectsAnimator.SetTrigger("To Red");

            totalRetries = totalRetries - 1;
            triesRemainingText.text = "Tries Remaining: " + totalRetries.ToString();

            if (totalRetries == 0)
            {
                GameplayManager.instance.MissionFailed();
            }
        }
    }

    IEnumerator CheckForCorrectIncorrect(bool correctOrIncorrect)
    {
        // WaitForSeconds runs on scaled time, so pausing with timeScale 0 stretches these delays.
        yield return new WaitForSeconds(2f);

        if (correctOrIncorrect == true)
        {
            ownAnimator.SetTrigger("Hide Unlock Minigame");

            yield return new WaitForSeconds(2f);

            ObjectivesScript.instance.SetObjectiveText("<color=orange>Door Unlocked</color>");

            // Outside mission 10 the mission completes three seconds after the door message,
            // through the coroutine below. Mission 10 instead restores the control buttons and
            // opens its gate.
            if (GameManager.instance.selectedMission != 10)
            {
                StartCoroutine(ShowMissionCompleteForMission3());
            }

            else
            {
                PlayerControl.instance.controlBtns.SetActive(true);
                GameplayManager.instance.mission10EntranceGate.GetComponent<Animator>().SetTrigger("Open Door");
            }

            GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
        }

        else
        {
            // Resetting these three values together is what lets InputDigit and CheckEnteredCode
            // accept a new attempt.
            codeInputText.text = string.Empty;
            maxDigits = 0;
            entryChecked = false;
        }
    }

    IEnumerator ShowMissionCompleteForMission3()
    {
        yield return new WaitForSeconds(3f);

        PlayerScript.instance.MissionCompleteConditions();
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so the bands run 1234–3210, 3211–4321, 4322–5432
    /// and 5432–6543, which keeps every code four digits long to match the input cap.
    /// Random.Range(0, 4) then picks an index from 0 to 3, so the correct code is one of the shown
    /// cards.
    /// </summary>
    void GenerateCodes()
    {
        //Generate Random Codes
        randomGeneratedCodes[0] = Random.Range(1234, 3211);
        randomGeneratedCodes[1] = Random.Range(3211, 4322);
        randomGeneratedCodes[2] = Random.Range(4322, 5433);
        randomGeneratedCodes[3] = Random.Range(5432, 6544);

        //Select One Of The Random Codes As The Correct Code. (Index may change 0 to 3 according to how many codes are in the list)
        correctCode = randomGeneratedCodes[Random.Range(0, 4)];

        Debug.Log(correctCode);

        //Convert Int To String (Codes To String)
        for (int i = 0; i < randomGeneratedCodes.Length; i++)
        {
            codesInHand[i].text = randomGeneratedCodes[i].ToString();
        }

        //Update Tries Left Text
        triesRemainingText.text = "Tries Remaining: " + totalRetries.ToString();
    }

    public void ShowEnterCodeMinigame()
    {
        ownAnimator.SetTrigger("Show Unlock Minigame");
    }
}
