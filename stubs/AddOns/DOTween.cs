// Stand-in for the DOTween add-on's DOTweenAnimation component: nothing moves; a restarted
// animation invokes onComplete once its duration has run (scaled time).
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "";
        public float duration = 1;
        public UnityEvent onComplete = new UnityEvent();
        /// <summary>Plays once when the scene starts, as a tween set to play on its own.</summary>
        public bool autoPlay;
        IEnumerator running;
        public bool isPlaying { get { return running != null; } }

        void Start()
        {
            if (autoPlay) Restart();
        }

        /// <summary>Restarts the animations with that id on this object.</summary>
        public void DORestartById(string id)
        {
            foreach (Component c in gameObject.components.ToArray())
                if (c is DOTweenAnimation tween && tween.id == id) tween.Restart();
        }

        void Restart()
        {
            if (running != null) StopCoroutine(running);
            running = Play();
            StartCoroutine(running);
        }

        IEnumerator Play()
        {
            yield return new WaitForSeconds(duration);
            running = null;
            onComplete.Invoke();
        }
    }
}
