/*
 * Shows mission buttons as locked or unlocked from the PlayerPrefs keys Level1, Level2 and so on.
 * It starts a blackout tween when an unlocked mission is picked or when Escape is released, while
 * the scene loads sit in GotoMenu and GotoGame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionSelectManager : MonoBehaviour
{
    public Button[] levelButtons;
    public Sprite[] levelUnlockedSprites, levelLockedSprites;
    public DG.Tweening.DOTweenAnimation blackout;

    private void Start()
    {
        PlayerPrefs.SetInt("Level1", 1);

        // The loop starts at 1, so button 0 keeps its authored look; button i uses key Level+i and
        // sprite index i, and unlocked buttons hide their first child.
        for (int i = 1; i < levelButtons.Length; i++)
        {
            if (PlayerPrefs.GetInt("Level" + i) == 1)
            {
                levelButtons[i].image.sprite = levelUnlockedSprites[i];
                levelButtons[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                levelButtons[i].image.sprite = levelLockedSprites[i];
            }
        }

    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GoBack();
        }
    }

    public void SelectThisLevel(int levelIndex)
    {
        if (PlayerPrefs.GetInt("Level" + levelIndex) == 1)
        {
            GameManager.instance.selectedMission = levelIndex;
            blackout.DORestartById("Black out Goto Game");
        }
        else
            Debug.Log("Locked");
    }

    public void GotoMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void GotoGame()
    {
        SceneManager.LoadScene("LoadingScene");
    }

    public void GoBack()
    {
        blackout.DORestartById("Black out Goto Menu");
    }
}
