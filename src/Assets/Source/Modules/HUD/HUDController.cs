/*
 * Declares pause and respawn methods whose bodies are empty, so calling them changes nothing.
 */
using UnityEngine;

namespace Assets.Source.Modules.HUD {
    public class HUDController : MonoBehaviour {

        public HUDController() {

        }

        #region Methods

        public void pauseGame() {

        }

        public void respawnCar() {

        }
        #endregion
    }
}
