using UnityEngine;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons.RocketLauncherSystem {
	/// <summary>
	/// The script needs a Rigidbody and a SphereCollider, so both are forced onto the rocket.
	/// </summary>
	[RequireComponent(typeof(SphereCollider))]
	[RequireComponent(typeof(Rigidbody))]
	public class RocketCollision : MonoBehaviour {

		public GameObject explosionPrefab;
		public Rigidbody rigidBody;
		public AudioClip explosionSound;

		private bool isExploded = false;
		private GameObject expl;

		/// <summary>
		/// Init the specified _explPrefab.
		/// </summary>
		/// <param name="_explPrefab">Expl prefab.</param>
		public void init(GameObject _explPrefab) {
			explosionPrefab = _explPrefab;
			rigidBody = GetComponent<Rigidbody>();
			rigidBody.useGravity = false;
			// Shrinks the collider to a radius of 0.04.
			GetComponent<SphereCollider>().radius = 0.04f;
		}

		/// <summary>
		/// Gets the current object speed.
		/// </summary>
		/// <returns>The current object speed.</returns>
		public float getCurrentObjectSpeed() {
			float objVelocity = rigidBody.velocity.magnitude * 0.3f;
			return objVelocity;
		}

		/// <summary>
		/// Raises the collision enter event.
		/// </summary>
		/// <param name="_col">Col.</param>
		public void OnCollisionEnter(Collision _col) {
			// Mines, caltrops and oil spots do not set the rocket off, and isExploded keeps a
			// second contact from spawning another explosion.
			if(_col.gameObject && (_col.gameObject.tag != "Mine" 
				&& _col.gameObject.tag != "Caltrop" 
				&& _col.gameObject.tag != "OilSpot")
				&& isExploded == false) {
				isExploded = true;
				expl = Instantiate(explosionPrefab, transform.position, transform.rotation) as GameObject;
				AudioManager.instance.spawnExplosionSoundRace();
				// The rocket lasts 0.2 seconds more, and OnDestroy then removes the explosion with
				// it.
				Destroy(this.gameObject, 0.2f);
			}
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy() {
			// Runs when the rocket goes; expl is null when it never exploded.
			Destroy(expl);
		}
	}
}
