/*
 * Holds protected fields for common components that subclasses can share; nothing here assigns
 * them.
 */
using UnityEngine;

namespace Assets.Source.Utility {
	public class ExtendedMonoBehaviour : MonoBehaviour {

		protected GameObject go;
		protected Transform tf;
		protected Rigidbody rb;
		protected Collider col;
		protected Camera cam;
		protected Material mat;

		protected ParticleSystem pSystem;

	}
}
