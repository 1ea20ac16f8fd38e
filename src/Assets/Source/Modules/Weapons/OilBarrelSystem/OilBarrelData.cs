/*
 * Holds the oil barrel's tuning and does its spawning work. init must run before syncData, since
 * syncData reads the controller and WeaponsAssets that init stores; poo raycasts down from the
 * drop point, instantiates the spot prefab there and gives it an OilCollision carrying duration
 * and an OilSpot carrying the controller's upgrade.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.BulletTypes;

namespace Assets.Source.Modules.Weapons.OilBarrelSystem {
	/// <summary>
	/// OilBarrelData, self makes oil spot.
	/// </summary>

	[System.Serializable]
	public class OilBarrelData : IWeaponModel {

		[HideInInspector]
		public WeaponsAssets weaponAssets {get;set;}

		//oil spot
		public GameObject oilSpot;
		[Header("OIL BARREL SPECIFIC")]
		public byte shotDelayMax = 60;
		/// <summary>
		/// Starting at 1 means that with fire held from the first step, the first spot drops one
		/// physics step later.
		/// </summary>
		public byte currentShotDelay = 1;

		public GameObject weaponInfoView {get;set;}

		private OilBarrel controller;

		public float duration = 2.0f;

		public OilBarrelData() {}

		public void init<IWeapon>(IWeapon _controller) {
			controller = _controller as OilBarrel;
			weaponAssets = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
		}

		public void syncData<IWeapon>(IWeapon _controller) {
			// Every spec whose weaponType matches is applied, so with duplicates the last one
			// wins; with no match the controller keeps its own values.
			for(int i = 0; i < weaponAssets.weaponsSpecs.Count; i++) {
				if((int)controller.weaponType == (int)weaponAssets.weaponsSpecs[i].weaponType) {
					controller.ammo = weaponAssets.weaponsSpecs[i].ammo;
					controller.upgrade = weaponAssets.weaponsSpecs[i].upgrade;
					controller.isAvailable = weaponAssets.weaponsSpecs[i].isAvailable;
				}
			}
		}

		/// <summary>
		/// Poo the specified _spot, _position and _rotation.
		/// </summary>
		/// <param name="_spot">Spot.</param>
		/// <param name="_position">Position.</param>
		/// <param name="_rotation">Rotation.</param>
		public void poo(GameObject _spot, Vector3 _position, Quaternion _rotation) {
			// If the ray hits nothing, the spot spawns where it was dropped.
			Vector3 spawnPoint = _position;
			Ray ray = new Ray(_position, Vector3.down);

			RaycastHit hit;
			// Only hits within 10 units below, on layers in the 256 mask, move the spot.
			if(Physics.Raycast(ray, out hit, 10, 256)) {
				spawnPoint = hit.point;
			}

			GameObject desiredSpot = MonoBehaviour.Instantiate(_spot, spawnPoint, _rotation) as GameObject;
			OilCollision collisionScript = desiredSpot.AddComponent<OilCollision>();
			collisionScript.duration = duration;
			OilSpot script = desiredSpot.AddComponent<OilSpot>();
			script.setCombinedDamage(controller.upgrade);
		}
	}
}
