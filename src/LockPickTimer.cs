/*
 * An empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class LockPickTimer : MonoBehaviour
{
    public LockPickTimer()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
