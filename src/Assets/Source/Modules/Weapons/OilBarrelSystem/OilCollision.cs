/*
 * Turns an oil spot into a slip trigger. A car tagged Player or Opponent that touches it gets an
 * OilSlip, or has its existing one's timer reset to this duration, and the spot is destroyed; any
 * OilSpot-tagged object it touches is destroyed.
 */
using UnityEngine;

namespace Assets.Source.Modules.Weapons.OilBarrelSystem {
	[RequireComponent(typeof(BoxCollider))]
	public class OilCollision : MonoBehaviour {

		public float duration;

		public void Start() {}

		public void OnCollisionEnter(Collision _target) {
			if(_target.gameObject.tag == "Player" || _target.gameObject.tag == "Opponent") {
				if(!_target.gameObject.GetComponent<OilSlip>()) {
					_target.gameObject.AddComponent<OilSlip>().duration = duration;
					_target.gameObject.GetComponent<OilSlip>().carObject = _target.gameObject;					
					Destroy(this.gameObject);
				}
				_target.gameObject.GetComponent<OilSlip>().duration = duration;
				_target.gameObject.GetComponent<OilSlip>().carObject = _target.gameObject;				
				Destroy(this.gameObject);
			}
			if(_target.gameObject.tag == "OilSpot") {
				Destroy(_target.gameObject);
			}
		}
	}
}
