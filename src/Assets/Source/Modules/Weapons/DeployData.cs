using UnityEngine;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.BulletTypes;
using Assets.Source.Modules.Weapons.OilBarrelSystem;

namespace Assets.Source.Modules.Weapons {
	/// <summary>
	/// DeployData, drops items (caltrops, mines) as the oil barrel drops oil spots; the item and its
	/// numbers are set by each deploy's prefab.
	/// </summary>

	[System.Serializable]
	public class DeployData : IWeaponModel {

		[HideInInspector]
		public WeaponsAssets weaponAssets {get;set;}

		public GameObject item;
		[Header("DEPLOY SPECIFIC")]
		public byte shotDelayMax;
		/// <summary>
		/// Starts at 1 so the first drop waits one physics step after spawning.
		/// </summary>
		public byte currentShotDelay = 1;
		public int baseDamage;
		/// <summary>
		/// How long a car that runs over it slips, in seconds.
		/// </summary>
		public float duration;

		private Deploy controller;

		public DeployData() {}

		public void init<IWeapon>(IWeapon _controller) {
			controller = _controller as Deploy;
			weaponAssets = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
		}

		/// <summary>
		/// When several specs share the weapon type, the last match overwrites the earlier ones.
		/// </summary>
		public void syncData<IWeapon>(IWeapon _controller) {
			for(int i = 0; i < weaponAssets.weaponsSpecs.Count; i++) {
				if((int)controller.weaponType == (int)weaponAssets.weaponsSpecs[i].weaponType) {
					controller.ammo = weaponAssets.weaponsSpecs[i].ammo;
					controller.upgrade = weaponAssets.weaponsSpecs[i].upgrade;
					controller.isAvailable = weaponAssets.weaponsSpecs[i].isAvailable;
				}
			}
		}

		/// <summary>
		/// Lays the item on the ground under _position (layer 8, as oil spots), or at _position
		/// when no ground is found. A car that runs over it slips, takes its damage and removes it.
		/// </summary>
		public void drop(GameObject _item, Vector3 _position, Quaternion _rotation) {
			Vector3 spawnPoint = _position;
			Ray ray = new Ray(_position, Vector3.down);

			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 10, 256)) {
				spawnPoint = hit.point;
			}

			GameObject droppedItem = MonoBehaviour.Instantiate(_item, spawnPoint, _rotation) as GameObject;
			droppedItem.AddComponent<OilCollision>().duration = duration;
			Bullet bullet = droppedItem.AddComponent<Bullet>();
			bullet.owner = controller.transform.root;
			bullet.baseDamage = baseDamage;
			bullet.setCombinedDamage(controller.upgrade);
		}
	}
}
