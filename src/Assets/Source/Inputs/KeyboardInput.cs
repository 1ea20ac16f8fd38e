/*
 * Reads the keyboard and mouse on each call and passes the axes, handbrake and fire states to the
 * BaseInput setters.
 */
using Assets.Source.Base;
using UnityEngine;

namespace Assets.Source.Inputs
{
	public class KeyboardInput : BaseInput
	{

		#region Public methods

		public override void updateInput()
		{
			var horizontal = Input.GetAxis("Horizontal");
			var vertical = Input.GetAxis("Vertical");
			var handbrake = Input.GetKey (KeyCode.Space);
			// Mouse button 0 is fire and button 1 is alternate fire.
			var fire = Input.GetMouseButton (0);
			var fireAlt = Input.GetMouseButton (1);

			setHorizontal (horizontal);
			setVertical (vertical);
			setHandbrake(handbrake);

			setFire (fire);
			setFireAlt (fireAlt);
		}

		#endregion
	}
}
