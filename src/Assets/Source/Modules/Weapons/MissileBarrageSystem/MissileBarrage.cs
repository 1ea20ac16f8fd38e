using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons.MissileBarrageSystem {
	/// <summary>
	/// Defensive weapon that launches a quick run of rockets; ammo, upgrade and availability come
	/// from the shared weapon specs in Start.
	/// </summary>
	public class MissileBarrage : BaseWeapon, IWeapon {

		[SerializeField]
		public MissileBarrageData model;

		public MissileBarrage() {}

		public void Awake() {
			model.init(this);
		}

		public void Start() {
			model.syncData(this);
			determineControlSource(transform);
			initView();
		}

		public void Update() {
			syncView();
		}

		public void FixedUpdate() {
			if(isAvailable && getHumanControlled() && getIsAllowedToShoot()) {
				shoot(InputManager.inputInstance.getFireAlt(), projectile);
			}
			if(!getHumanControlled() && getIsAllowedToShoot()) {
				shoot(getAiFire(), projectile);
			}
		}

		public void shoot(bool _fire, ParticleSystem _projectile) {
			if(_fire) {
				if(ammo <= 0) {
					return;
				}
				if(model.currentShotDelay <= 0) {
					// The prefab's own forward is turned into this weapon's frame, as the rocket
					// launcher does.
					Vector3 rotatedPosition = transform.TransformDirection(model.rocket.transform.forward);
					model.launchRocket(model.rocket, bulletSpawnPoint.position, Quaternion.LookRotation(rotatedPosition));
					ammo--;
					model.currentShotDelay = model.shotDelayMax;
				}
			}
			if(model.currentShotDelay > 0) {
				model.currentShotDelay--;
			}
		}

		public void syncView() {
			if(getHumanControlled()) {
				HUDManager.instance.setDefensiveWeaponAmmo(ammo);
			}
		}

		public void initView() {
			if(getHumanControlled()) {
				HUDManager.instance.setDefensiveWeaponName(gameObject.name);
			}
		}

		public bool getAiFire() {
			return isAiFiring;
		}

		public void setAiFire(bool _val = false) {
			isAiFiring = _val;
		}
	}
}
