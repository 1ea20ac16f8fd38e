// Stand-in for the Standard Assets' CrossPlatformInputManager: off touch devices it reads the
// engine's Input, so axes and buttons come from the keyboard and the mouse.
namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string _name)
        {
            return Input.GetAxis(_name);
        }

        public static bool GetButton(string _name)
        {
            return Input.GetButton(_name);
        }
    }
}
