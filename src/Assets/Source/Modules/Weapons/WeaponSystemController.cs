/*
 * Mounts a vehicle's chosen weapons on its locator transforms. Awake has WeaponSystemData load its
 * assets and pick the offensive and defensive prefabs, from saved data for the player or at random
 * for AI, and Start hands each prefab to its spawn method. A spawn method maps the weapon type to
 * a two-letter code and finds the locators whose trimmed name equals that code. It clones the
 * prefab onto each one, parents the clone there and records it as the equipped weapon.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Modules.Weapons.GattlingGunSystem;
using Assets.Source.Modules.Weapons.FlakGunSystem;
using Assets.Source.Modules.Weapons.LaserGunSystem;
using Assets.Source.Modules.Weapons.RocketLauncherSystem;
using Assets.Source.Modules.Weapons.CaltropDeploySystem;
using Assets.Source.Modules.Weapons.MineDeploySystem;
using Assets.Source.Modules.Weapons.MissileBarrageSystem;
using Assets.Source.Modules.Weapons.OilBarrelSystem;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons {
	public class WeaponSystemController : MonoBehaviour {

		[SerializeField]
		private WeaponSystemData model;

		public void Awake() {
			// init must come first, since initData reads the controller and the assets that init
			// loads.
			model.init(this);
			model.initData();
		}

		public void Start() {
			// Spawning waits for Start, after initData has chosen the prefabs.
			spawnOffensiveWeapon(model.offensiveWeapon);
			spawnDefensiveWeapon(model.defensiveWeapon);
		}

		public void spawnOffensiveWeapon(BaseWeapon _currentOffensiveWeapon) {
			Vector3 spawnPoint;
			Quaternion spawnRotation;
			Transform spawnTransform;
			string tag;
			// Trim removes any of these lowercase characters from both ends rather than a fixed
			// prefix, so 'locater_GG' becomes 'GG'. Uppercase codes survive because the match is
			// case-sensitive.
			char[] chars = new char[]{'l', 'o', 'c', 'a', 't', 'e', 'r', '_'}; 

			// A null or destroyed prefab reference spawns nothing, and so does a type without a
			// case here, such as a defensive one.
			if(_currentOffensiveWeapon) {
				switch(_currentOffensiveWeapon.weaponType) {
				case BaseWeapon.WEAPON.GATTLING_GUN:
					for(int i = 0; i < model.offensiveLocaters.Length; i++) {
						spawnTransform = model.offensiveLocaters[i];
						tag = model.offensiveLocaters[i].name.Trim(chars);
						if(tag == "GG") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							// Instantiating at the locator's pose and then parenting keeps the
							// weapon in place and makes it follow the locator.
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentOffensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							// Copying the prefab name drops Unity's '(Clone)' suffix, which
							// matters because initView shows gameObject.name on the HUD.
							desiredObject.name = _currentOffensiveWeapon.gameObject.name;
							desiredObject.transform.parent = spawnTransform;
							// With several matching locators, each gets a clone, and the equipped
							// reference ends up on the last one.
							model.equippedOffensiveWeapon = desiredObject.GetComponent<GattlingGun>();
						}
					}
					break;
				case BaseWeapon.WEAPON.FLAK_GUN:
					for(int i = 0; i < model.offensiveLocaters.Length; i++) {
						spawnTransform = model.offensiveLocaters[i];
						tag = model.offensiveLocaters[i].name.Trim(chars);
						if(tag == "FG") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentOffensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.transform.parent = spawnTransform;
							desiredObject.name = _currentOffensiveWeapon.gameObject.name;
							model.equippedOffensiveWeapon = desiredObject.GetComponent<FlakGun>();
						}
					}
					break;
				case BaseWeapon.WEAPON.LASER_GUN:
					for(int i = 0; i < model.offensiveLocaters.Length; i++) {
						spawnTransform = model.offensiveLocaters[i];
						tag = model.offensiveLocaters[i].name.Trim(chars);
						if(tag == "LG") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentOffensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.transform.parent = spawnTransform;
							desiredObject.name = _currentOffensiveWeapon.gameObject.name;
							model.equippedOffensiveWeapon = desiredObject.GetComponent<LaserGun>();
						}
					}
					break;
				case BaseWeapon.WEAPON.ROCKET_LAUNCHER:
					for(int i = 0; i < model.offensiveLocaters.Length; i++) {
						spawnTransform = model.offensiveLocaters[i];
						tag = model.offensiveLocaters[i].name.Trim(chars);
						if(tag == "RL") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentOffensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.transform.parent = spawnTransform;
							desiredObject.name = _currentOffensiveWeapon.gameObject.name;	
							model.equippedOffensiveWeapon = desiredObject.GetComponent<RocketLauncher>();
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Mirrors spawnOffensiveWeapon for the defensive locators, mapping caltrops to CD, mines
		/// to MD, missile barrage to MB and oil barrel to OB. Name trimming, clone naming and the
		/// last match winning work the same way.
		/// </summary>
		public void spawnDefensiveWeapon(BaseWeapon _currentDefensiveWeapon) {
			Vector3 spawnPoint;
			Quaternion spawnRotation;
			Transform spawnTransform;
			string tag;
			char[] chars = new char[]{'l', 'o', 'c', 'a', 't', 'e', 'r', '_'}; 

			if(_currentDefensiveWeapon) {
				switch(_currentDefensiveWeapon.weaponType) {
				case BaseWeapon.WEAPON.CALTROP_DEPLOY:
					for(int i = 0; i < model.defensiveLocaters.Length; i++) {
						spawnTransform = model.defensiveLocaters[i];
						tag = model.defensiveLocaters[i].name.Trim(chars);
						if(tag == "CD") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentDefensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.name = _currentDefensiveWeapon.gameObject.name;
							desiredObject.transform.parent = spawnTransform;
							model.equippedDefensiveWeapon = desiredObject.GetComponent<CaltropDeploy>();
						}
					}
					break;
				case BaseWeapon.WEAPON.MINE_DEPLOY:
					for(int i = 0; i < model.defensiveLocaters.Length; i++) {
						spawnTransform = model.defensiveLocaters[i];
						tag = model.defensiveLocaters[i].name.Trim(chars);
						if(tag == "MD") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentDefensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.name = _currentDefensiveWeapon.gameObject.name;
							desiredObject.transform.parent = spawnTransform;
							model.equippedDefensiveWeapon = desiredObject.GetComponent<MineDeploy>();
						}
					}
					break;
				case BaseWeapon.WEAPON.MISSLE_BARRAGE:
					for(int i = 0; i < model.defensiveLocaters.Length; i++) {
						spawnTransform = model.defensiveLocaters[i];
						tag = model.defensiveLocaters[i].name.Trim(chars);
						if(tag == "MB") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentDefensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.name = _currentDefensiveWeapon.gameObject.name;
							desiredObject.transform.parent = spawnTransform;
							model.equippedDefensiveWeapon = desiredObject.GetComponent<MissileBarrage>();
						}
					}
					break;
				case BaseWeapon.WEAPON.OIL_BARREL:
					for(int i = 0; i < model.defensiveLocaters.Length; i++) {
						spawnTransform = model.defensiveLocaters[i];
						tag = model.defensiveLocaters[i].name.Trim(chars);
						if(tag == "OB") {
							spawnPoint = spawnTransform.position;
							spawnRotation = spawnTransform.rotation;
							GameObject desiredObject = MonoBehaviour.Instantiate(_currentDefensiveWeapon.gameObject, spawnPoint, spawnRotation) as GameObject;
							desiredObject.name = _currentDefensiveWeapon.gameObject.name;
							desiredObject.transform.parent = spawnTransform;
							// The component stored here sits on the clone, whose own Awake and
							// Start bind its model to the spawned copy rather than to the prefab.
							model.equippedDefensiveWeapon = desiredObject.GetComponent<OilBarrel>();
						}
					}
					break;
				}
			}
		}
	}
}
