/*
 * A ScriptableObject that holds a debug flag and three InputControlObject references, one for each
 * control layout, all set in the Inspector; initData does nothing.
 */
using Assets.Source.Core;
using Assets.Source.Inputs;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
    public class InputAssets : ScriptableObject, IData
    {
        [Header("Debug Mode")]
        public bool isDebugging;

        [Header("INPUT OBJECTS")]
        public InputControlObject buttonsOnlyControls;
        public InputControlObject joystickAndButtonsControls;
        public InputControlObject autoAccelAndButtonsControls;

        public void initData()
        {

        }
    }
}
