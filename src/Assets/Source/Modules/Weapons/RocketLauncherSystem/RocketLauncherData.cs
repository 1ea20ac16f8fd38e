/*
 * Holds rocket tuning and builds each rocket. init stores the controller and the WeaponsAssets
 * that syncData later reads. launchRocket instantiates the prefab and attaches RocketCollision and
 * a Rocket owned by the vehicle root, carrying the upgrade's damage. It then pushes the rocket
 * forward with a force that grows with the vehicle's speed.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.BulletTypes;
using Assets.Source.Modules.Car;

namespace Assets.Source.Modules.Weapons.RocketLauncherSystem {
	/// <summary>
	/// RocketLauncherData.
	/// </summary>

	[System.Serializable]
	public class RocketLauncherData : IWeaponModel {

		[HideInInspector]
		public WeaponsAssets weaponAssets {get;set;}

		public GameObject rocket;
		public GameObject hitExplosion;
		public AudioClip explosionSound;
		
		[Header("ROCKET LAUNCHER SPECIFIC")]
		public byte shotDelayMax = 60;
		public byte currentShotDelay = 1;
		public float rocketSpeed = 100;

		public GameObject weaponInfoView {get;set;}

		private RocketLauncher controller;

		public RocketLauncherData() {}

		public void init<IWeapon>(IWeapon _controller) {
			controller = _controller as RocketLauncher;
			weaponAssets = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
		}

		public void syncData<IWeapon>(IWeapon _controller) {
			for(int i = 0; i < weaponAssets.weaponsSpecs.Count; i++) {
				// The last matching spec wins; with none, the controller keeps its values.
				if((int)controller.weaponType == (int)weaponAssets.weaponsSpecs[i].weaponType) {					
					controller.ammo = weaponAssets.weaponsSpecs[i].ammo;
					controller.upgrade = weaponAssets.weaponsSpecs[i].upgrade;
					controller.isAvailable = weaponAssets.weaponsSpecs[i].isAvailable;
				}
			}
		}

		public void launchRocket(GameObject _rocket, Vector3 _position, Quaternion _rotation) {
			GameObject flyingRocket = MonoBehaviour.Instantiate(_rocket, _position, _rotation) as GameObject;
			flyingRocket.AddComponent<RocketCollision>();
			flyingRocket.AddComponent<Rocket>().owner = controller.transform.root;
			flyingRocket.GetComponent<Rocket>().setCombinedDamage(controller.upgrade);
			flyingRocket.GetComponent<RocketCollision>().init(hitExplosion);

			Transform parentTransf = controller.transform.root;

			float speed;
			if(!controller.getHumanControlled()) {
				// AI vehicles report speed through IControlable and human ones through
				// CarController, both looked up on the root.
				IControlable control = parentTransf.GetComponent(typeof(IControlable)) as IControlable;
				speed = control.getCurrentSpeed();
			} else {
				speed = parentTransf.GetComponent<CarController>().getCurrentSpeed();
			}

			// The direction comes from the spawn point, not from _rotation. With the defaults and
			// a vehicle speed of 4, the force is 100 + 4 × 15 = 160.
			Vector3 rocketSpeed = controller.bulletSpawnPoint.forward * (this.rocketSpeed + (speed * 15));
			flyingRocket.GetComponent<Rigidbody>().AddForce(rocketSpeed, ForceMode.Acceleration);
			MonoBehaviour.Destroy(flyingRocket, 10.0f);
		}
	}
}
