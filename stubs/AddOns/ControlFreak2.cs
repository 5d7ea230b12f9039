// Stand-in for the ControlFreak2 touch-controls add-on: CF2Input reads the input that Engine sets,
// CFCursor keeps the cursor state, TouchButtonSpriteAnimator keeps the neutral sprite.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
        public static bool GetKeyUp(KeyCode key) { return Input.GetKeyUp(key); }
        public static bool GetMouseButtonDown(int button) { return Input.GetMouseButtonDown(button); }
        public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
    }

    public static class CFCursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public class TouchButtonSpriteAnimator : MonoBehaviour
    {
        public class SpriteSlot { public Sprite sprite; }
        public SpriteSlot spriteNeutral = new SpriteSlot();
    }
}
