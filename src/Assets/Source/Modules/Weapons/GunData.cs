using UnityEngine;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.BulletTypes;

namespace Assets.Source.Modules.Weapons {
	/// <summary>
	/// GunData, arms the projectile with a bullet; shotDelayMax is set by each gun's prefab.
	/// </summary>

	[System.Serializable]
	public class GunData : IWeaponModel {

		[HideInInspector]
		public WeaponsAssets weaponAssets {get;set;}

		[Header("GUN SPECIFIC")]
		public byte shotDelayMax;
		/// <summary>
		/// Starts at 1 so the first shot waits one physics step after spawning.
		/// </summary>
		public byte currentShotDelay = 1;

		private Gun controller;

		public GunData() {}

		public void init<IWeapon>(IWeapon _controller) {
			controller = _controller as Gun;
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
		/// The projectile's object carries the bullet that a hit car receives: its shooter is the
		/// car's root and its damage grows with the gun's upgrade level.
		/// </summary>
		public void loadBullet(ParticleSystem _projectile) {
			Bullet bullet = _projectile.gameObject.AddComponent<Bullet>();
			bullet.owner = controller.transform.root;
			bullet.setCombinedDamage(controller.upgrade);
		}
	}
}
