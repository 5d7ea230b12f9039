/*
 * Fails the mission when an object tagged Player enters this trigger: it stops the parent
 * Animator, sets the failure text, and calls MissionFailed two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraDetectionScript : MonoBehaviour {
    Animator animator;

	private void Start()
	{
        animator = GetComponentInParent<Animator>();
	}


	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag =="Player")
        {
            animator.enabled = false;
            GameplayManager.instance.failedReason.text = "You have been detected by Security Camera";
            StartCoroutine(SetAlarmAndFailTheMission());
        }
	}

    private IEnumerator SetAlarmAndFailTheMission()
    {
        yield return new WaitForSeconds(2f);
        GameplayManager.instance.MissionFailed();
    }
}
