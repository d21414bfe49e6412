// Replacement of CrossPlatformInputManager (Unity's Standard Assets), which no registry serves:
// the one call the scripts make, handed on to the engine stand-in's input.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) => UnityEngine.Input.GetButtonDown(name);
    }
}
