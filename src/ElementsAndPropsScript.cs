/*
 * Keeps the lockpick minigame Animator behind a static instance set by the first Start.
 */
using UnityEngine;

public class ElementsAndPropsScript : MonoBehaviour {
    public static ElementsAndPropsScript instance;
    public Animator analogDoorLockPickMinigame;

	private void Start()
	{
        if(instance == null)
        {
            instance = this;
        }
	}
}
