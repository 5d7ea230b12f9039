/*
 * Hides the cursor once at start and locks it again every frame.
 */
using UnityEngine;

public class CursorLockHide : MonoBehaviour
{

	
	void Start () 
	{
		ControlFreak2.CFCursor.visible = false;
	}
	
	
	void Update () 
	{
		ControlFreak2.CFCursor.lockState = CursorLockMode.Locked;
	}
}
