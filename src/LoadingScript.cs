/*
 * Loads the scene named Game, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    public void GotoGame ()
    {
        SceneManager.LoadScene("Game");
    }
}
