/*
 * Holds the game's music and sound-effect sources on one object that survives scene loads. The
 * first instance keeps itself, and any later copy destroys itself in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public static SoundManager instance;

    public AudioSource menuBGMusic, gamePlayBGMusic, whistle, padBeep, incorrectCode, correntCode, doorOpenned, picklockClick, hitSound, error, cheers, neckCrackSound, heyYouSound, assassinateSound;
    public bool firstRun;
    // Use this for initialization
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

}
