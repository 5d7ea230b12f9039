/*
 * Main menu controller: Start swaps gameplay music for menu music and shows the saved cash, and
 * the public methods load mission select, quit, or open one of five URLs set in the Inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public string game1Link;
    public string game2Link;
    public string privacyLink;
    public string moreByUsLink;
    public string rateUsLink;

    public Text currentCashText;

    void Start()
    {
        SoundManager.instance.gamePlayBGMusic.Stop();
        SoundManager.instance.menuBGMusic.Play();

        // Cash comes from PlayerPrefs, 0 if never saved, padded to four digits: 75 shows as 0075
        // and 0 as 0000, while 12345 stays 12345 because PadLeft never shortens.
        currentCashText.text = PlayerPrefs.GetInt("Cash").ToString().PadLeft(4, '0');
    }

    public void GotoMissionSelect()
    {
        SceneManager.LoadScene("Mission Select");
    }

    public void QuitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

    public void Game1()
    {
        Application.OpenURL(game1Link);
    }

    public void Game2()
    {
        Application.OpenURL(game2Link);
    }

    public void RateUsLink()
    {
        Application.OpenURL(rateUsLink);
    }
    public void MoreByUsLink()
    {
        Application.OpenURL(moreByUsLink);
    }
    public void PrivacyLink()
    {
        Application.OpenURL(privacyLink);
    }
}
