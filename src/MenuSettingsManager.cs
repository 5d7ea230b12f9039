/*
 * Drives the menu's settings panel: it eases a blur material's _Size in and out, opens and closes
 * a quit box on Escape, and keeps the quality toggles, volume bars, live audio volumes and
 * PlayerPrefs in step. Start zeroes the blur before loading the recommended tier, the saved
 * quality and the saved volumes. DoBlur and DoUnblur only set flags, and Update does the easing
 * while exactly one flag is true. The volume buttons change live audio and bar fills, and
 * SetVolumes writes the fills back to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSettingsManager : MonoBehaviour
{
    //blur properties
    public Material blurMat;
    public float speedToUnBlur, speedToBlur;
    public float lerpBlur;
    public bool blurNow, UnblurNow;
    public Image blurBG;
    public DG.Tweening.DOTweenAnimation quitPanelAnimation;
    bool quitShown;

    //graphics properties
    public Text recommendedSettingsText;

    //sound and music props
    public Image soundLevel, musicLevel;

    //Settings button toggles
    public Toggle lowBtn, mediumBtn, highBtn;


    // Use this for initialization
    void Start()
    {
        blurMat.SetFloat("_Size", 0);
        GetRecommended();
        GetGraphics();
        GetSoundAndMusic();
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame covers a fraction speed × deltaTime of the remaining gap, so speed 2 at 0.016
        // s covers 3.2% of it. Lerp never reaches its target, so easing stops below 0.1 here and
        // at 3.4 below, short of 0 and 3.5.
        if (UnblurNow && !blurNow && lerpBlur > 0.1f)
        {
            lerpBlur = Mathf.Lerp(lerpBlur, 0, speedToUnBlur * Time.deltaTime);
            blurMat.SetFloat("_Size", lerpBlur);
        }

        if (!UnblurNow && blurNow && lerpBlur < 3.4f)
        {
            lerpBlur = Mathf.Lerp(lerpBlur, 3.5f, speedToBlur * Time.deltaTime);
            blurMat.SetFloat("_Size", lerpBlur);
        }

        //for exit button
        if (Input.GetKeyUp(KeyCode.Escape) && !quitShown)
        {
            QuitPanelShown();
            quitPanelAnimation.DORestartById("Show Quit Box");
            DoBlur();
        }
        else if (Input.GetKeyUp(KeyCode.Escape) && quitShown)
        {
            QuitPanelShown();
            quitPanelAnimation.DORestartById("Hide Quit Box");
            DoUnblur();
        }
    }

    public void QuitPanelShown()
    {
        if (quitShown)
        {
            quitShown = false;
        }
        else if (!quitShown)
        {
            quitShown = true;
        }
    }

    public void DoBlur()
    {
        blurNow = true;
        UnblurNow = false;
        // The blur image takes part in UI raycasts only while blurred.
        blurBG.GetComponent<Image>().raycastTarget = true;
    }

    public void DoUnblur()
    {
        blurNow = false;
        UnblurNow = true;
        blurBG.GetComponent<Image>().raycastTarget = false;
    }

    //returns recommended settings

    public void GetRecommended()
    {
        // Sizes are in megabytes. Either low value is enough to pick a tier, so 4096 MB of video
        // memory with 1024 MB of RAM still gives Low. If both sizes are negative, no branch
        // matches and the text is left as it was.
        if ((SystemInfo.graphicsMemorySize >= 0 && SystemInfo.graphicsMemorySize <= 256)
            || (SystemInfo.systemMemorySize >= 0 && SystemInfo.systemMemorySize <= 1024))
        {
            recommendedSettingsText.text = "Low";
        }
        else if ((SystemInfo.graphicsMemorySize > 256 && SystemInfo.graphicsMemorySize <= 512)
            || (SystemInfo.systemMemorySize > 1024 && SystemInfo.systemMemorySize <= 2048))
        {
            recommendedSettingsText.text = "Medium";
        }
        else if ((SystemInfo.graphicsMemorySize > 512) || (SystemInfo.systemMemorySize > 2048))
        {
            recommendedSettingsText.text = "High";
        }
    }

    //gets current graphics setting
    public void GetGraphics()
    {
        // GetInt returns 0 for a missing key, so before any quality is saved the Low toggle is
        // switched on; values outside 0–2 leave every toggle as it is.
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
        // Only the presence of Sound Level marks a first launch; both bars start full and both
        // keys are written, so later runs take the else branch.
        if(!PlayerPrefs.HasKey("Sound Level"))//if it's the first time launch
        {
            soundLevel.fillAmount = 1;
            musicLevel.fillAmount = 1;
            SoundManager.instance.menuBGMusic.volume = soundLevel.fillAmount;
            SoundManager.instance.gamePlayBGMusic.volume = musicLevel.fillAmount;

            PlayerPrefs.SetFloat("Sound Level", soundLevel.fillAmount);
            PlayerPrefs.SetFloat("Music Level", soundLevel.fillAmount);
        }
        else//not first time, defaults set
        {
            soundLevel.fillAmount = PlayerPrefs.GetFloat("Sound Level");
            musicLevel.fillAmount = PlayerPrefs.GetFloat("Music Level");
            // The sound bar drives the global listener volume, while the music bar drives both
            // music sources.
            AudioListener.volume = soundLevel.fillAmount;
            SoundManager.instance.menuBGMusic.volume = musicLevel.fillAmount;
            SoundManager.instance.gamePlayBGMusic.volume = musicLevel.fillAmount;
        }
    }

    public void SetVolumes()
    {
        PlayerPrefs.SetFloat("Sound Level", soundLevel.fillAmount);
        PlayerPrefs.SetFloat("Music Level", musicLevel.fillAmount);
    }

    public void SoundVolUp()
    {
        // Steps of 0.1, with the bar mirroring the listener: a volume of 0.5 becomes 0.6 and the
        // bar fill 0.6.
        if (AudioListener.volume <= 1)
        {
            AudioListener.volume += 0.1f;
            soundLevel.fillAmount = AudioListener.volume;
        }
        else
            return;
    }

    public void SoundVolDown()
    {
        if (AudioListener.volume >= 0)
        {
            AudioListener.volume -= 0.1f;
            soundLevel.fillAmount = AudioListener.volume;
        }
        else
            return;
    }

    public void MusicVolUp()
    {
        // Only the menu source is checked and shown, but both sources move by the same step.
        if (SoundManager.instance.menuBGMusic.volume <= 1)
        {
            SoundManager.instance.menuBGMusic.volume += 0.1f;
            SoundManager.instance.gamePlayBGMusic.volume += 0.1f;
            musicLevel.fillAmount = SoundManager.instance.menuBGMusic.volume;
        }
        else
            return;
    }

    public void MusicVolDown()
    {
        if (SoundManager.instance.menuBGMusic.volume >= 0)
        {
            SoundManager.instance.menuBGMusic.volume -= 0.1f;
            SoundManager.instance.gamePlayBGMusic.volume -= 0.1f;
            musicLevel.fillAmount = SoundManager.instance.menuBGMusic.volume;
        }
        else
            return;
    }

    public void SetQualitySettings(float qualityIndex)
    {
        // The cast truncates, so 1.9 selects level 1; the same index is saved for GetGraphics to
        // pick a toggle on the next Start.
        QualitySettings.SetQualityLevel((int)qualityIndex);
        PlayerPrefs.SetInt("Quality Level", (int)qualityIndex);
    }
}
