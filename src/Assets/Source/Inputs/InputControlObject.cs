/*
 * Links UI controls to the race: a pause request goes to the shared RacingManager, and a respawn
 * request goes to the player car's CarController.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

using Assets.Source.Core;




namespace Assets.Source.Inputs
{
	public class InputControlObject : MonoBehaviour
	{
		#region Public methods

		public void requestPauseGame()
		{
			RacingManager.instance.setPaused ();
		}

		public void requestCarRespawn()
		{
			RacingManager.instance.playerCarInstance.GetComponent<Modules.Car.CarController>().respawn();
		}

		#endregion
		#region Public fields

		public UIButton		right, left;

		#endregion
	}
}
