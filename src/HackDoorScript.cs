/*
 * Runs a five-column code-matching lock. Each column holds a random three-digit target and five
 * rows of numbers around it, and a coroutine rotates those rows one place about every half second.
 * Start draws the targets through GenerateCodes, and Update keeps one rotation step pending for
 * each running column. StopHackColumn, called with a column number from 1 to 5, halts or restarts
 * a column and checks whether its middle row shows the target. These parts share state through
 * bool flags, stored coroutines and the button labels, and once five hits are counted
 * HideHackMinigame closes the panel and applies the result for missions 4, 5 and 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HackDoorScript : MonoBehaviour
{
    /// <summary>
    /// Taken from this object in Start; ShowHackMinigame and HideHackMinigame both fire triggers on
    /// it, so neither works before Start has run.
    /// </summary>
    private Animator ownAnimator;
    /// <summary>
    /// Set by the first instance whose Start runs; a later instance finds it already set and leaves
    /// it pointing at the first.
    /// </summary>
    public static HackDoorScript instance;
    /// <summary>
    /// One label per column showing that column's target; GenerateCodes writes entry index into it,
    /// so it needs at least five entries.
    /// </summary>
    public Text[] correctCodesTextFields;

    /// <summary>
    /// Row numbers for each column; GenerateCodes sets rows 1, 2, 4 and 5 to the target minus 2,
    /// minus 1, plus 1 and plus 2.
    /// </summary>
    [Header("Column 1")]
    public int c1r1;
    public int c1r2;
    public int c1r3;
    public int c1r4;
    public int c1r5;

    [Header("Column 2")]
    public int c2r1;
    public int c2r2;
    public int c2r3;
    public int c2r4;
    public int c2r5;

    [Header("Column 3")]
    public int c3r1;
    public int c3r2;
    public int c3r3;
    public int c3r4;
    public int c3r5;

    [Header("Column 4")]
    public int c4r1;
    public int c4r2;
    public int c4r3;
    public int c4r4;
    public int c4r5;

    [Header("Column 5")]
    public int c5r1;
    public int c5r2;
    public int c5r3;
    public int c5r4;
    public int c5r5;

    /// <summary>
    /// Row labels laid out like the ints above. Their text, not the ints, is what the coroutines
    /// rotate and what StopHackColumn compares, using the third label of each column.
    /// </summary>
    [Space]
    [Header("**********TEXT FIELDS**********")]

    [Header("Column 1 Text")]
    public Text c1r1T;
    public Text c1r2T ;
    public Text c1r3T ;
    public Text c1r4T ;
    public Text c1r5T;

    [Header("Column 2 Text")]
    public Text c2r1T;
    public Text c2r2T;
    public Text c2r3T;
    public Text c2r4T;
    public Text c2r5T;

    [Header("Column 3 Text")]
    public Text c3r1T;
    public Text c3r2T;
    public Text c3r3T;
    public Text c3r4T;
    public Text c3r5T;

    [Header("Column 4 Text")]
    public Text c4r1T;
    public Text c4r2T;
    public Text c4r3T;
    public Text c4r4T;
    public Text c4r5T;

    [Header("Column 5 Text")]
    public Text c5r1T;
    public Text c5r2T;
    public Text c5r3T;
    public Text c5r4T;
    public Text c5r5T;

    /// <summary>
    /// Set while a column is stopped; StopHackColumn toggles it on each press, and Update starts no
    /// new step for a column while it is set.
    /// </summary>
    private bool columnOneDeactivated;
    private bool columnTwoDeactivated;
    private bool columnThreeDeactivated;
    private bool columnFourDeactivated;
    private bool columnFiveDeactivated;

    /// <summary>
    /// True while a rotation step for that column is pending; the step clears it when it finishes,
    /// which lets Update start the next one.
    /// </summary>
    private bool canControlColumn1 = false;
    private bool canControlColumn2 = false;
    private bool canControlColumn3 = false;
    private bool canControlColumn4 = false;
    private bool canControlColumn5 = false;

    /// <summary>
    /// Entries 0 to 4 belong to columns 1 to 5. The first child of each must carry a Text label,
    /// and Update reads that label every frame, treating the text Hacked as the hacked state.
    /// </summary>
    public Button[] hackButtons;

    /// <summary>
    /// Latest step coroutine of each column, kept so StopCoroutine can halt that exact run; each
    /// stays null until Update first starts one.
    /// </summary>
    IEnumerator coColumn1;
    IEnumerator coColumn2;
    IEnumerator coColumn3;
    IEnumerator coColumn4;
    IEnumerator coColumn5;

    /// <summary>
    /// Counts hits upward from its serialized value; the unlock runs when a hit brings it to
    /// exactly 5.
    /// </summary>
    [SerializeField]
    private int locksRemaining;
    /// <summary>
    /// Set to true by HideHackMinigame in missions 4 and 5.
    /// </summary>
    public bool lockHacked;

    /// <summary>
    /// In mission 5 HideHackMinigame disables this camera's Animator and deactivates the trigger
    /// object; the Level 7 pair below is handled the same way in mission 7.
    /// </summary>
    [Header("Level 5 Camera")]
    public GameObject cctvCamera;
    public GameObject detectionTrigger;

    [Header("Level 7 Camera")]
    public GameObject cctvCameraLvl7;
    public GameObject detectionTriggerLvl7;

    /// <summary>
    /// Target of each column as text and as int, both filled by GenerateCodes; the text form is
    /// what StopHackColumn compares with the middle row label.
    /// </summary>
    public string[] CorrectCodesStrings = new string[5];
    public int[] correctCodes = new int[5];

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
            instance = this;
        ownAnimator = GetComponent<Animator>();

        // Draws each column's target in turn. If a target equals the previous column's, one more
        // draw is made for that column; that draw is not compared again, and columns further apart
        // are never compared.
        for (int i = 0; i < 5; i++)
        {
            int num = GenerateCodes(i);

            if (i > 0)
            {
                if (num == correctCodes[i - 1])
                {
                    num = GenerateCodes(i);
                }
            }
        }
           
    }

    /// <summary>
    /// Each frame, any running column with no step pending gets a fresh step coroutine, so a column
    /// advances once every 0.5 s plus up to a frame. In all five cases the pending flag is set
    /// before StartCoroutine, so the next frame already sees the step as pending.
    /// </summary>
    private void Update()
    {
        if (!columnOneDeactivated && !canControlColumn1)
        {
            canControlColumn1 = true;
            coColumn1 = SwitchCharacterColumnOne();
            StartCoroutine(coColumn1);
        }

        if (!columnTwoDeactivated && !canControlColumn2)
        {
            coColumn2 = SwitchCharacterColumnTwo();
            canControlColumn2 = true;
            StartCoroutine(coColumn2);
        }

        if (!columnThreeDeactivated && !canControlColumn3)
        {
            coColumn3 = SwitchCharacterColumnThree();
            canControlColumn3 = true;
            StartCoroutine(coColumn3);
        }

        if (!columnFourDeactivated && !canControlColumn4)
        {
            coColumn4 = SwitchCharacterColumnFour();
            canControlColumn4 = true;
            StartCoroutine(coColumn4);
        }
        if (!columnFiveDeactivated && !canControlColumn5)
        {
            coColumn5 = SwitchCharacterColumnFive();
            canControlColumn5 = true;
            StartCoroutine(coColumn5);
        }

        // These stop the column's running step, so a column hacked right after a miss, whose
        // step was started again, does not step on.
        if (hackButtons[0].transform.GetChild(0).GetComponent<Text>().text == "Hacked")
        {
            StopCoroutine(coColumn1);
        }
        if (hackButtons[1].transform.GetChild(0).GetComponent<Text>().text == "Hacked")
        {
            StopCoroutine(coColumn2);
        }
        if (hackButtons[2].transform.GetChild(0).GetComponent<Text>().text == "Hacked")
        {
            StopCoroutine(coColumn3);
        }

        if (hackButtons[3].transform.GetChild(0).GetComponent<Text>().text == "Hacked")
        {
            StopCoroutine(coColumn4);
        }

        if (hackButtons[4].transform.GetChild(0).GetComponent<Text>().text == "Hacked")
        {
            StopCoroutine(coColumn5);
        }
    }

    /// <summary>
    /// Draws a target with Random.Range(111, 333), which for ints yields 111 to 332, stores it in
    /// both arrays and on its display label, then fills the row labels of column index + 1 with the
    /// target in the middle. For example 200 gives rows 198, 199, 200, 201, 202, so any row number
    /// lies between 109 and 334. index must be valid for the three arrays; an index above 4 fills
    /// no column.
    /// </summary>
    public int GenerateCodes(int index)
    {
        correctCodes[index] = Random.Range(111, 333);
        CorrectCodesStrings[index] = correctCodes[index].ToString();

        this.correctCodesTextFields[index].text = CorrectCodesStrings[index];

        switch (index)
        {
            case 0:
                c1r1 = correctCodes[index] - 2;
                c1r2 = correctCodes[index] - 1;
                c1r5 = correctCodes[index] + 2;
                c1r4 = correctCodes[index] + 1;
                c1r1T.text = c1r1.ToString();
                c1r2T.text = c1r2.ToString();
                // The middle row takes its text directly from the target, so it matches
                // CorrectCodesStrings exactly until the column rotates.
                c1r3T.text = correctCodes[index].ToString();
                c1r4T.text = c1r4.ToString();
                c1r5T.text = c1r5.ToString();
                break;

            case 1:
                c2r1 = correctCodes[index] - 2;
                c2r2 = correctCodes[index] - 1;
                c2r4 = correctCodes[index] + 1;
                c2r5 = correctCodes[index] + 2;
                c2r1T.text = c2r1.ToString();
                c2r2T.text = c2r2.ToString();
                c2r3T.text = correctCodes[index].ToString();
                c2r4T.text = c2r4.ToString();
                c2r5T.text = c2r5.ToString();
                break;

            case 2:
                c3r1 = correctCodes[index] - 2;
                c3r2 = correctCodes[index] - 1;
                c3r4 = correctCodes[index] + 1;
                c3r5 = correctCodes[index] + 2;
                c3r1T.text = c3r1.ToString();
                c3r2T.text = c3r2.ToString();
                c3r3T.text = correctCodes[index].ToString();
                c3r4T.text = c3r4.ToString();
                c3r5T.text = c3r5.ToString();
                break;

            case 3:
                c4r1 = correctCodes[index] - 2;
                c4r2 = correctCodes[index] - 1;
                c4r4 = correctCodes[index] + 1;
                c4r5 = correctCodes[index] + 2;
                c4r1T.text = c4r1.ToString();
                c4r2T.text = c4r2.ToString();
                c4r3T.text = correctCodes[index].ToString();
                c4r4T.text = c4r4.ToString();
                c4r5T.text = c4r5.ToString();
                break;

            case 4:
                c5r1 = correctCodes[index] - 2;
                c5r2 = correctCodes[index] - 1;
                c5r4 = correctCodes[index] + 1;
                c5r5 = correctCodes[index] + 2;
                c5r1T.text = c5r1.ToString();
                c5r2T.text = c5r2.ToString();
                c5r3T.text = correctCodes[index].ToString();
                c5r4T.text = c5r4.ToString();
                c5r5T.text = c5r5.ToString();
                break;
        }
        return correctCodes[index];
    }

    /// <summary>
    /// One rotation step for column 1. After 0.5 s each row label takes the text of the row below,
    /// row 5 takes row 1's old text, and the pending flag is cleared. Starting from 198 to 202, row
    /// 3 shows 201, then 202, 198, 199, and the target 200 again on the fifth step, so the target
    /// passes the middle once every five steps, about 2.5 s.
    /// </summary>
    IEnumerator SwitchCharacterColumnOne()
    {
        // switch column 1
        yield return new WaitForSeconds(0.5f);
        // Row 1 is saved before it is overwritten so it can wrap round to row 5.
        string first = c1r1T.text;
        c1r1T.text = c1r2T.text;
        c1r2T.text = c1r3T.text;
        c1r3T.text = c1r4T.text;
        c1r4T.text = c1r5T.text;
        c1r5T.text = first;
        // Clearing this only after the shift lets Update start the next step; while the column's
        // stopped flag is set, no next step follows.
        canControlColumn1 = false;
    }

    /// <summary>
    /// Same step as SwitchCharacterColumnOne, on column 2's labels and flag.
    /// </summary>
    IEnumerator SwitchCharacterColumnTwo()
    {
        // switch column 2
        yield return new WaitForSeconds(0.5f);
        string first = c2r1T.text;
        c2r1T.text = c2r2T.text;
        c2r2T.text = c2r3T.text;
        c2r3T.text = c2r4T.text;
        c2r4T.text = c2r5T.text;
        c2r5T.text = first;
        canControlColumn2 = false;
    }

    /// <summary>
    /// Same step as SwitchCharacterColumnOne, on column 3's labels and flag.
    /// </summary>
    IEnumerator SwitchCharacterColumnThree()
    {
        // switch column 3
        yield return new WaitForSeconds(0.5f);
        string first = c3r1T.text;
        c3r1T.text = c3r2T.text;
        c3r2T.text = c3r3T.text;
        c3r3T.text = c3r4T.text;
        c3r4T.text = c3r5T.text;
        c3r5T.text = first;
        canControlColumn3 = false;
    }

    /// <summary>
    /// Same step as SwitchCharacterColumnOne, on column 4's labels and flag.
    /// </summary>
    IEnumerator SwitchCharacterColumnFour()
    {
        // switch column 4
        yield return new WaitForSeconds(0.5f);
        string first = c4r1T.text;
        c4r1T.text = c4r2T.text;
        c4r2T.text = c4r3T.text;
        c4r3T.text = c4r4T.text;
        c4r4T.text = c4r5T.text;
        c4r5T.text = first;
        canControlColumn4 = false;
    }

    /// <summary>
    /// Same step as SwitchCharacterColumnOne, on column 5's labels and flag.
    /// </summary>
    IEnumerator SwitchCharacterColumnFive()
        {
            // switch column 5
            yield return new WaitForSeconds(0.5f);
            string first = c5r1T.text;
            c5r1T.text = c5r2T.text;
            c5r2T.text = c5r3T.text;
            c5r3T.text = c5r4T.text;
            c5r4T.text = c5r5T.text;
            c5r5T.text = first;
            canControlColumn5 = false;
        }

        /// <summary>
        /// Handles a press for one column; values other than 1 to 5 do nothing. It first toggles
        /// the column's stopped flag, then compares the middle label with the target before looking
        /// at that flag. A press therefore counts as a hit whether it stops or restarts the column,
        /// as long as the target is in row 3 at that moment.
        /// </summary>
        public void StopHackColumn(int columnIndex)
        {
            switch (columnIndex)
            {
                case 1:
                    columnOneDeactivated = !columnOneDeactivated;
                    // A hit stops the pending step, disables the button, relabels it Hacked in
                    // green, plays the correct sound and adds one to locksRemaining. The Hacked
                    // label is what Update then uses to keep this column halted.
                    if (c1r3T.text == CorrectCodesStrings[0])
                {
                    StopCoroutine(coColumn1);
                    hackButtons[0].interactable = false;

                    hackButtons[0].transform.GetChild(0).GetComponent<Text>().text = "Hacked";
                    SoundManager.instance.correntCode.Play();
                    canControlColumn1 = false;
                    hackButtons[0].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color(0, 1, 0, 1);
                    hackButtons[0].GetComponent<Image>().color = new Color(0, 1, 0, 1);
                    locksRemaining++;

                    // On reaching 5, the camera rig is turned through SetTargetYawPitch and
                    // HideHackMinigame is started on this component, so the panel closes two
                    // seconds later.
                    if (locksRemaining == 5)
                    {
                        Debug.Log("UNLOCKED");
                        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
                        StartCoroutine(HideHackMinigame());
                    }
                }
                else if (columnOneDeactivated)
                {
                    // A miss that stops the column: the label offers Start and the incorrect sound
                    // plays. The step already waiting is not stopped, so the column can still
                    // shift once more before it halts.
                    hackButtons[0].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Start";
                    SoundManager.instance.incorrectCode.Play();
                }
                else
                {
                    // A miss that restarts the column: the label returns to Stop, and Update
                    // starts a new step on the first frame with none pending.
                    hackButtons[0].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Stop";
                }
                break;

                case 2:
                    // Same handling as case 1, for column 2, button index 1 and target index 1.
                    columnTwoDeactivated = !columnTwoDeactivated;
                if (c2r3T.text == CorrectCodesStrings[1])
                {
                    StopCoroutine(coColumn2);
                    hackButtons[1].interactable = false;

                    hackButtons[1].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Hacked";
                    SoundManager.instance.correntCode.Play();
                    canControlColumn2 = false;
                    hackButtons[1].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color(0, 1, 0, 1);
                    hackButtons[1].GetComponent<Image>().color = new Color(0, 1, 0, 1);
                    locksRemaining++;

                    if (locksRemaining == 5)
                    {
                        Debug.Log("UNLOCKED");
                        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
                        StartCoroutine(HideHackMinigame());
                    }
                }

                else if (columnTwoDeactivated)
                {
                    hackButtons[1].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Start";
                    SoundManager.instance.incorrectCode.Play();
                }
                else
                {
                    hackButtons[1].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Stop";
                }
                break;

                case 3:
                    // Same handling as case 1, for column 3, button index 2 and target index 2.
                    columnThreeDeactivated = !columnThreeDeactivated;
                if (c3r3T.text == CorrectCodesStrings[2])
                {
                    StopCoroutine(coColumn3);
                    hackButtons[2].interactable = false;

                    hackButtons[2].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Hacked";
                    SoundManager.instance.correntCode.Play();
                    canControlColumn3 = false;
                    hackButtons[2].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color(0, 1, 0, 1);
                    hackButtons[2].GetComponent<Image>().color = new Color(0, 1, 0, 1);
                    locksRemaining++;

                    if (locksRemaining == 5)
                    {
                        Debug.Log("UNLOCKED");
                        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
                        StartCoroutine(HideHackMinigame());
                    }
                }
                else if (columnThreeDeactivated)
                {
                    hackButtons[2].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Start";
                    SoundManager.instance.incorrectCode.Play();
                }
                else
                {
                    hackButtons[2].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Stop";
                }

                break;

                case 4:
                    // Same handling as case 1, for column 4, button index 3 and target index 3.
                    columnFourDeactivated = !columnFourDeactivated;
                if (c4r3T.text == CorrectCodesStrings[3])
                {
                    StopCoroutine(coColumn4);
                    hackButtons[3].interactable = false;

                    hackButtons[3].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Hacked";
                    SoundManager.instance.correntCode.Play();
                    canControlColumn4 = false;
                    hackButtons[3].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color(0, 1, 0, 1);
                    hackButtons[3].GetComponent<Image>().color = new Color(0, 1, 0, 1);
                    locksRemaining++;

                    if (locksRemaining == 5)
                    {
                        Debug.Log("UNLOCKED");
                        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
                        StartCoroutine(HideHackMinigame());
                    }
                }
                else if (columnFourDeactivated)
                {
                    hackButtons[3].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Start";
                    SoundManager.instance.incorrectCode.Play();
                }
                else
                {
                    hackButtons[3].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Stop";
                }
                break;

                case 5:
                    // Same handling as case 1, for column 5, button index 4 and target index 4.
                    columnFiveDeactivated = !columnFiveDeactivated;
                if (c5r3T.text == CorrectCodesStrings[4])
                {
                    StopCoroutine(coColumn5);
                    hackButtons[4].interactable = false;

                    hackButtons[4].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Hacked";
                    SoundManager.instance.correntCode.Play();
                    canControlColumn5 = false;
                    hackButtons[4].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().color = new Color(0, 1, 0, 1);
                    hackButtons[4].GetComponent<Image>().color = new Color(0, 1, 0, 1);
                    locksRemaining++;

                    if (locksRemaining == 5)
                    {
                        Debug.Log("UNLOCKED");
                        GameplayManager.instance.cameraControllerRig.SetTargetYawPitch(0, 0, -1, true);
                        StartCoroutine(HideHackMinigame());
                    }
                }
                else if (columnFiveDeactivated)
                {
                    hackButtons[4].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Start";
                    SoundManager.instance.incorrectCode.Play();
                }
                else
                {
                    hackButtons[4].gameObject.transform.GetChild(0).GetComponent<Text>().text = "Stop";
                }
                break;
            }
        }

        /// <summary>
        /// Only fires the Animator trigger that opens the panel; columns, codes and hit count are
        /// left as they are.
        /// </summary>
        public void ShowHackMinigame()
        {
            ownAnimator.SetTrigger("Show Unlock Minigame");
        }

        /// <summary>
        /// After 2 s, fires the hide trigger and re-enables the player's control buttons, then
        /// applies the mission result. Mission 4 changes the objective, sets lockHacked and checks
        /// mission completion, while missions 5 and 7 report the cameras offline, enable the key
        /// unlock trigger and switch off that level's camera. Any other mission gets only the hide
        /// and the buttons.
        /// </summary>
        public IEnumerator HideHackMinigame()
        {
            yield return new WaitForSeconds(2f);
            ownAnimator.SetTrigger("Hide Unlock Minigame");

            PlayerControl.instance.controlBtns.SetActive(true);
            if (GameManager.instance.selectedMission == 4)
            {
                // The color tags are Unity rich-text markup, rendered by the objective label when
                // rich text is enabled on it.
                ObjectivesScript.instance.SetObjectiveText("<color=orange>Get out</color> of the next <color=orange>Door</color>.");
                lockHacked = true;
                PlayerControl.instance.CheckForMissionCompletion();
            }
            else if (GameManager.instance.selectedMission == 5)
            {
                ObjectivesScript.instance.SetObjectiveText("<color=orange>Security Cameras</color> are offline.");
                lockHacked = true;
                GameplayManager.instance.keyUnlockTrigger.SetActive(true);
                // Disabling the camera's Animator freezes it in its current pose, and deactivating
                // the detection object removes its trigger.
                cctvCamera.GetComponent<Animator>().enabled = false;
                detectionTrigger.SetActive(false);
            }
            else if (GameManager.instance.selectedMission == 7)
            {
                ObjectivesScript.instance.SetObjectiveText("<color=orange>Security Cameras</color> are offline.");
                GameplayManager.instance.keyUnlockTrigger.SetActive(true);
                cctvCameraLvl7.GetComponent<Animator>().enabled = false;
                detectionTriggerLvl7.SetActive(false);
                PlayerControl.instance.CheckForMissionCompletion();
            }
        }
    }
