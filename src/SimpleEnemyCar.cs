using UnityEngine;
using UnityEngine.Events;

public class SimpleEnemyCar : MonoBehaviour {

	Transform playerCharacter;				//Stores the player transform
	public float height;					//The height of the ray
	public UnityEvent onPlayerDetected;		//Event to be called when player is detected
	public bool detectedPlayer;				//Prevents checking for player after knowing them

	
	
	// Use this for initialization
	void Start () {
		
		//Find the player tagged object
		playerCharacter = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		// While true, no further rays are cast; only this script sets it, so detection stays
		// latched.
		if (!detectedPlayer)
		{
			// Direction between us and the target
			Vector3 targetDir = playerCharacter.position - transform.position;

			// The ray follows the player's horizontal bearing, but its y part is the fixed height,
			// not the real height gap, and it reaches only 10 units.
			RaycastHit hit;

			// Raycast from our position and get hit
			if (Physics.Raycast(transform.position, new Vector3(targetDir.x, height, targetDir.z), out hit, 10))
			{
				//Check if we hit the target
				if (hit.collider.gameObject.name == "PLAYER")
				{
					//We found our target
					Debug.DrawLine(transform.position, hit.point, Color.red);
					// Latched before raising the event, so failure fires once.
					detectedPlayer = true;
                    GameplayManager.instance.ReasonOfFailure("You have been detected");
                    onPlayerDetected.Invoke();
					Debug.Log("Mission Failed");
				}
			}
		}
	}
}
