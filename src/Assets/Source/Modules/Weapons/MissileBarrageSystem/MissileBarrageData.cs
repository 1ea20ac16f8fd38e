using UnityEngine;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.BulletTypes;
using Assets.Source.Modules.Weapons.RocketLauncherSystem;
using Assets.Source.Modules.Car;

namespace Assets.Source.Modules.Weapons.MissileBarrageSystem {
	/// <summary>
	/// MissileBarrageData, launches rockets as the rocket launcher does.
	/// </summary>

	[System.Serializable]
	public class MissileBarrageData : IWeaponModel {

		[HideInInspector]
		public WeaponsAssets weaponAssets {get;set;}

		public GameObject rocket;
		public GameObject hitExplosion;

		/// <summary>
		/// Shorter than the rocket launcher's 60 steps, so held fire gives a quick run of rockets.
		/// </summary>
		[Header("MISSILE BARRAGE SPECIFIC")]
		public byte shotDelayMax = 15;
		/// <summary>
		/// Starts at 1 so the first rocket waits one physics step after spawning.
		/// </summary>
		public byte currentShotDelay = 1;
		public float rocketSpeed = 100;

		private MissileBarrage controller;

		public MissileBarrageData() {}

		public void init<IWeapon>(IWeapon _controller) {
			controller = _controller as MissileBarrage;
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
		/// Same launch as RocketLauncherData.launchRocket: the rocket's owner is the car, its
		/// damage follows the upgrade level, and the car's speed adds to its own.
		/// </summary>
		public void launchRocket(GameObject _rocket, Vector3 _position, Quaternion _rotation) {
			GameObject flyingRocket = MonoBehaviour.Instantiate(_rocket, _position, _rotation) as GameObject;
			flyingRocket.AddComponent<RocketCollision>();
			flyingRocket.AddComponent<Rocket>().owner = controller.transform.root;
			flyingRocket.GetComponent<Rocket>().setCombinedDamage(controller.upgrade);
			flyingRocket.GetComponent<RocketCollision>().init(hitExplosion);

			IControlable control = controller.transform.root.GetComponent(typeof(IControlable)) as IControlable;
			float speed = control.getCurrentSpeed();

			Vector3 rocketSpeed = controller.bulletSpawnPoint.forward * (this.rocketSpeed + (speed * 15));
			flyingRocket.GetComponent<Rigidbody>().AddForce(rocketSpeed, ForceMode.Acceleration);
			// Rockets that hit nothing are removed after 10 seconds.
			MonoBehaviour.Destroy(flyingRocket, 10.0f);
		}
	}
}
