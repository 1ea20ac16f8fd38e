/*
 * Holds a vehicle weapon system's configuration and works out what to mount. After init loads the
 * WeaponsAssets and PersistentData assets, initData records the owning object and treats the
 * vehicle as human when its root is tagged Player. It gathers up to four offensive and four
 * defensive locators by tag, then picks weapon prefabs: the saved current weapons for the player,
 * random ones from WeaponsAssets for AI. The controller later fills the equipped fields with the
 * spawned clones.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Weapons.GattlingGunSystem;
using Assets.Source.Modules.Weapons.FlakGunSystem;
using Assets.Source.Modules.Weapons.LaserGunSystem;
using Assets.Source.Modules.Weapons.RocketLauncherSystem;
using Assets.Source.Modules.Weapons.CaltropDeploySystem;
using Assets.Source.Modules.Weapons.MineDeploySystem;
using Assets.Source.Modules.Weapons.MissileBarrageSystem;
using Assets.Source.Modules.Weapons.OilBarrelSystem;

namespace Assets.Source.Modules.Weapons {
	[System.Serializable]
	public class WeaponSystemData {

		[Header("Assets")]
		public WeaponsAssets weaponsAssets;		
		public PersistentDataAssets persistentDataAsset;

		[Header("Offense")]
		public BaseWeapon equippedOffensiveWeapon;
		[HideInInspector]
		public BaseWeapon offensiveWeapon;

		[Header("Defense")]
		public BaseWeapon equippedDefensiveWeapon;
		[HideInInspector]
		public BaseWeapon defensiveWeapon;

		[Header("Locators")]
		public Transform[] offensiveLocaters;
		public string offensiveLocaterTag = "LocaterOffensive";
		public Transform[] defensiveLocaters;
		public string defensiveLocaterTag = "LocaterDefensive";

		public string offensiveWeaponTag = "WeaponOffensive";
		public string defensiveWeaponTag = "WeaponDefensive";

		[HideInInspector]
		[Header("Misc")]
		public GameObject weaponSystemObject;
		[HideInInspector]
		public Transform rootObject;
		[HideInInspector]
		public bool humanControlled = true;

		private WeaponSystemController controller;

		public void init(WeaponSystemController _controller) {
			controller = _controller;
			// Resources.Load returns null for a missing path, and the as-cast yields null for a
			// different asset type, so the weapon lookups in initData depend on both assets
			// existing.
			weaponsAssets = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
			persistentDataAsset = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
		}

		/// <summary>
		/// Gets the game object.
		/// </summary>
		/// <returns>The game object.</returns>
		private GameObject getGameObject() {
			return controller.gameObject;
		}

		/// <summary>
		/// Determine if weapon system is used by player or is an AI.
		/// </summary>
		/// <returns><c>true</c>, if inelligence was determined, <c>false</c> otherwise.</returns>
		private bool determineInelligence() {
			rootObject = controller.transform.root;
			// Only the root's tag decides; any root not tagged Player, such as an opponent, counts
			// as AI.
			if(rootObject.tag == "Player") {
				return true;
			}
			return false;
		}

		public void initData() {
			weaponSystemObject = getGameObject();
			humanControlled = determineInelligence();
			// Locators and weapons are both settled here in Awake, so they are ready before the
			// controller's Start spawns anything.
			offensiveLocaters = getLocaters(offensiveLocaterTag);
			defensiveLocaters = getLocaters(defensiveLocaterTag);
			if(humanControlled) {
				offensiveWeapon = getCurrentOffensiveWeapon();
				defensiveWeapon = getCurrentDefensiveWeapon();
			} else {
				offensiveWeapon = getRandomOffensiveWeaponForAI();
				defensiveWeapon = getRandomDefensiveWeaponForAI();
			}
		}

		/// <summary>
		/// Gets the locators.
		/// </summary>
		/// <returns>The locators.</returns>
		/// <param name="_locatorTag">Locator tag.</param>
		private Transform[] getLocaters(string _locatorTag) {
			// GetComponentsInChildren includes the object's own Transform and by default skips
			// inactive children.
			Transform[] holderLocater = getGameObject().transform.GetComponentsInChildren<Transform>();
			// At most four locators per tag fit. Fewer leave null slots at the end, and a fifth
			// match would index past the array.
			Transform[] returnLocators = new Transform[4];
			int indexCount = 0;
			foreach(Transform locator in holderLocater) {
				if(locator.tag == _locatorTag) {
					returnLocators[indexCount] = locator;
					indexCount++;
				}
			}
			return returnLocators;
		}

		private BaseWeapon getCurrentOffensiveWeapon() {
			return persistentDataAsset.currentOffensiveWeapon;
		}

		private BaseWeapon getCurrentDefensiveWeapon() {
			return persistentDataAsset.currentDefensiveWeapon;
		}

		/// <summary>
		/// Gets the random offensive weapon for AI.
		/// </summary>
		/// <returns>The random offensive weapon for AI.</returns>
		private BaseWeapon getRandomOffensiveWeaponForAI() {
			return this.weaponsAssets.getRandomOffensiveWeapon();
		}

		/// <summary>
		/// Gets the random defensive weapon for AI.
		/// </summary>
		/// <returns>The random defensive weapon for AI.</returns>
		private BaseWeapon getRandomDefensiveWeaponForAI() {
			return this.weaponsAssets.getRandomDefensiveWeapon();
		}
	}
}
