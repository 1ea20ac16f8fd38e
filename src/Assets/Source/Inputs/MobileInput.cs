/*
 * Reads virtual axes and buttons through CrossPlatformInputManager, then lets the on-screen left
 * and right buttons override the horizontal value when both exist.
 */
using Assets.Source.Base;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace Assets.Source.Inputs
{
    public class MobileInput : BaseInput
    {


		#region Public methods

        public override void updateInput()
        {
            var horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
            var vertical = CrossPlatformInputManager.GetAxis("Vertical");
			var handbrake = CrossPlatformInputManager.GetButton("Jump");
			var fire = CrossPlatformInputManager.GetButton("Fire1");
			var fireAlt = CrossPlatformInputManager.GetButton("Fire2");

			setHorizontal (horizontal);
			setVertical (vertical);
			setHandbrake(handbrake);

			setFire (fire);
			setFireAlt (fireAlt);

            if (left != null && right != null)
            {
                // The right button's value replaces the axis reading. While the left button is
                // pressed, its negated value wins instead, so an inputValue of 0.8 gives -0.8.
                setHorizontal(right.inputValue);

                if (left.buttonPressed)
                    setHorizontal(-left.inputValue);
            }
		}


		#endregion
    }

}
