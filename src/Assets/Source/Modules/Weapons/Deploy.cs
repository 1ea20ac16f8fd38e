using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons {
	/// <summary>
	/// Defensive weapon that drops its model's item behind the car, CaltropDeploy and MineDeploy alike;
	/// ammo, upgrade and availability come from the shared weapon specs in Start.
	/// </summary>
	public abstract class Deploy : BaseWeapon, IWeapon {

		[SerializeField]
		public DeployData model;

		public Deploy() {}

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
					// Only the yaw is kept so the drop lies flat even if the car is pitched or
					// rolled.
					Quaternion dropRotation = Quaternion.Euler(0f, bulletSpawnPoint.rotation.eulerAngles.y, 0f);
					model.drop(model.item, bulletSpawnPoint.position, dropRotation);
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
