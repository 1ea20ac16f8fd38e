/*
 * Aiming view component; RequireComponent makes Unity keep a BoxCollider on its GameObject.
 */
using UnityEngine;

namespace Assets.Source.Modules.Aiming
{
	[RequireComponent(typeof(BoxCollider))]
	public class AiminSystemView : MonoBehaviour
	{

		#region MonoBehaviour methods

		public void Awake()
		{


		}

		#endregion

	}
}
