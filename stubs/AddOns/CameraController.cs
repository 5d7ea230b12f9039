// Stand-in for the camera rig add-on (com.ootii.Cameras.CameraController): keeps the target yaw,
// pitch and distance and the anchor offset; no camera is moved.
using UnityEngine;

namespace com.ootii.Cameras
{
    public class CameraController : MonoBehaviour
    {
        public Vector3 AnchorOffset = new Vector3(0, 2, 0);
        public float TargetYaw { get; private set; }
        public float TargetPitch { get; private set; }
        public float TargetDistance { get; private set; }

        public void SetTargetYawPitch(float yaw, float pitch, float dist)
        {
            TargetYaw = yaw;
            TargetPitch = pitch;
            TargetDistance = dist;
        }

        public void SetTargetYawPitch(float yaw, float pitch, float dist, bool immediate)
        {
            SetTargetYawPitch(yaw, pitch, dist);
        }
    }
}
