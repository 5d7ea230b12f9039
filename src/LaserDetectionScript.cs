/*
 * Raises onPlayerEnter each time a collider tagged Player enters this trigger; any other collider
 * is ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class LaserDetectionScript : MonoBehaviour
{
    public UnityEvent onPlayerEnter;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            onPlayerEnter.Invoke();
        }
    }

}
