// Stand-in for the engine's Standard Assets third-person character: components with nothing but
// enabled, and the CrossPlatformInput namespace the scripts name.
namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : UnityEngine.MonoBehaviour { }
    public class ThirdPersonUserControl : UnityEngine.MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>Empty: the scripts name the namespace and call nothing in it.</summary>
    public static class CrossPlatformInputManager { }
}
