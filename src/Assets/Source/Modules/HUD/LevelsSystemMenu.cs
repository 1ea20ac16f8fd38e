/*
 * Holds an overlay image and the room and level buttons, and each frame only checks that they are
 * assigned.
 */
using Assets.Source.Core;
using Assets.Source.Modules.Levels;
using UnityEngine;

namespace Assets.Source.Modules.HUD {
    public class LevelsSystemMenu : MonoBehaviour {
        public GameObject overlayImage;
        private GameObject overlayImageInstance;
        public GameObject[] roomButtons;
        public GameObject[] levelsButtons;

        // Use this for initialization
        public void Awake() {

        }

        // Update is called once per frame
        public void Update() {
            // The check runs every frame, so a missing reference logs a message on each Update.
            initObjects();
        }

        private void initObjects() {
            if(!overlayImage || roomButtons.Length == 0 || levelsButtons.Length == 0) {
                Debug.Log("Not all the objects are assigned in the inspector..");
                return;
            }
        }
    }
}
