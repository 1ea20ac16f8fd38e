/*
 * Reports only the left mouse button as fire and sets no other input.
 */
using Assets.Source.Base;
using UnityEngine;

namespace Assets.Source.Inputs
{
	public class MouseInput : BaseInput
	{

		#region Public methods

		public override void updateInput()
		{
			var fire = Input.GetMouseButton (0);

			setFire (fire);
		}

		#endregion
	}
}
