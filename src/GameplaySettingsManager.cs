/*
 * Backs the pause panel's settings. GetRecommended labels a quality tier from the device's
 * graphics and system memory. GetGraphics and GetSoundAndMusic load the saved choices into the
 * toggles and level bars each time the game pauses. The volume buttons change the live volumes in
 * 0.1 steps and copy them into the bars. SetVolumes writes the bars back to PlayerPrefs on
 * unpause, and SetQualitySettings applies and stores a quality level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplaySettingsManager : MonoBehaviour
{
    public static GameplaySettingsManager instance;

    public Text recommendedSettingsText;        //Recommended Settings based upon PC/Mobile Stats
    public Image soundLevel;                    //Sound Level
    public Image musicLevel;                    //Music Level
    public Toggle lowBtn;                       //Low Graphic Setting
    public Toggle mediumBtn;                    //Medium Graphic Setting
    public Toggle highBtn;                      //High Graphic Setting

    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void GetRecommended()
    {
        // && binds tighter than ||, so a band matches when either memory figure falls inside it,
        // and the first matching band wins: 1024 MB of graphics memory with 2048 MB of system
        // memory reads Medium.
        if (SystemInfo.graphicsMemorySize >= 0 && SystemInfo.graphicsMemorySize <= 256 || SystemInfo.systemMemorySize >= 0 && SystemInfo.systemMemorySize <= 1024)
        {
            recommendedSettingsText.text = "Low";
        }

        else if (SystemInfo.graphicsMemorySize > 256 && SystemInfo.graphicsMemorySize <= 512 || SystemInfo.systemMemorySize > 1024 && SystemInfo.systemMemorySize <= 2048)
        {
            recommendedSettingsText.text = "Medium";
        }

        else if (SystemInfo.graphicsMemorySize > 512 || SystemInfo.systemMemorySize > 2048)
        {
            recommendedSettingsText.text = "High";
        }
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so with nothing saved the Low toggle is switched on.
    /// Values outside 0–2 leave all toggles as they are.
    /// </summary>
    public void GetGraphics()
    {
        //Graphics Level
        if (PlayerPrefs.GetInt("Quality Level") == 0)
        {
            lowBtn.isOn = true;
        }

        else if (PlayerPrefs.GetInt("Quality Level") == 1)
        {
            mediumBtn.isOn = true;
        }

        else if (PlayerPrefs.GetInt("Quality Level") == 2)
        {
            highBtn.isOn = true;
        }
    }

    public void GetSoundAndMusic()
    {
        //Sound and Music, full when no level has been saved yet, as on the menu's first launch
        soundLevel.fillAmount = PlayerPrefs.GetFloat("Sound Level", 1);

        musicLevel.fillAmount = PlayerPrefs.GetFloat("Music Level", 1);
    }

    /// <summary>
    /// Persists the bar fill amounts, which the volume buttons keep equal to the live volumes.
    /// </summary>
    public void SetVolumes()
    {
        PlayerPrefs.SetFloat("Sound Level", soundLevel.fillAmount);
        PlayerPrefs.SetFloat("Music Level", musicLevel.fillAmount);
    }

    public void SoundVolUp()
    {
        if (AudioListener.volume <= 1)
        {
            AudioListener.volume = AudioListener.volume + 0.1f;

            soundLevel.fillAmount = AudioListener.volume;
        }
    }

    public void SoundVolDown()
    {
        if (AudioListener.volume >= 0)
        {
            AudioListener.volume = AudioListener.volume - 0.1f;

            soundLevel.fillAmount = AudioListener.volume;
        }
    }

    public void MusicVolUp()
    {
        // Only the menu music volume is checked and shown on the bar, while both music sources
        // step together by 0.1.
        if (SoundManager.instance.menuBGMusic.volume <= 1)
        {
            SoundManager.instance.menuBGMusic.volume = SoundManager.instance.menuBGMusic.volume + 0.1f;
            SoundManager.instance.gamePlayBGMusic.volume = SoundManager.instance.gamePlayBGMusic.volume + 0.1f;

            musicLevel.fillAmount = SoundManager.instance.menuBGMusic.volume;
        }
    }

    public void MusicVolDown()
    {
        if (SoundManager.instance.menuBGMusic.volume >= 0)
        {
            SoundManager.instance.menuBGMusic.volume = SoundManager.instance.menuBGMusic.volume - 0.1f;
            SoundManager.instance.gamePlayBGMusic.volume = SoundManager.instance.gamePlayBGMusic.volume - 0.1f;

            musicLevel.fillAmount = SoundManager.instance.menuBGMusic.volume;
        }
    }

    public void SetQualitySettings(float qualityIndex)
    {
        Debug.Log("X");

        // The float is truncated, so 1.7 selects level 1, and the same index is saved for
        // GetGraphics to read back.
        QualitySettings.SetQualityLevel((int)qualityIndex);
        PlayerPrefs.SetInt("Quality Level", (int)qualityIndex);
    }
}
