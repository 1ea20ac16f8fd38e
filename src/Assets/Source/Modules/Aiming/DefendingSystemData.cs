/*
 * Serializable state for DefendingSystem, with the same fields as AimingSystemData except that the
 * weapon slot holds the defensive weapon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Source.Modules.Weapons;

namespace Assets.Source.Modules.Aiming
{
	[Serializable]
	public class DefendingSystemData{
		[Header("AIMING")]
		public float aimResetDelay = 5;
		public List<Collider> carsInRange;
		public List<Collider> pickupsInRange;
		
		[HideInInspector]
		public float currentAimRestDelay;
		
		// DEBUG
		[Header("EDITOR DEBUG")]
		public bool showGizmos = true;
		
		[HideInInspector]
		public Transform root;
		/// <summary>
		/// Set at runtime by the tag lookup in DefendingSystem.
		/// </summary>
		public IWeapon defensiveWeapon;
	}
}
