/*
 * Makes a vehicle slide off course for a limited time. Each physics step counts duration down and
 * turns the car's yaw a little toward a fixed angle, and the component removes itself when the
 * time runs out.
 */
using UnityEngine;

namespace Assets.Source.Modules.Weapons.OilBarrelSystem {
	public class OilSlip : MonoBehaviour {

		public float duration;
		public GameObject carObject;

		private float directionFactor;
		private float theVal;
		private float yAngle = 30;
		
		public void Start() {
			// Integer Random.Range excludes the max, so directionFactor is -1 or 0 and theVal is
			// -30 or 0 degrees.
			directionFactor = Random.Range(-1, 1);
			theVal = (yAngle * directionFactor);
		}

		public void FixedUpdate() {
			destroyObject();
			destortDirection();
		}

		/// <summary>
		/// Destroies the object.
		/// </summary>
		private void destroyObject() {
			duration -= Time.fixedDeltaTime;
			if(duration <= 0)
				Destroy(this.gameObject.GetComponent<OilSlip>());
		}

		/// <summary>
		/// Destorts the direction.
		/// </summary>
		private void destortDirection() {
			Quaternion currentRotation = this.transform.rotation;
			Quaternion desiredRotation = Quaternion.Euler(new Vector3(0, theVal, 0));

			this.transform.rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.fixedDeltaTime * 2);
		}
	}
}
