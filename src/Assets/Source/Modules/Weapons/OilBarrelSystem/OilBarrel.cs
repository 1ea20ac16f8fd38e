/*
 * Drops oil spots as a vehicle's defensive weapon. Awake binds the OilBarrelData model, Start
 * copies ammo, upgrade and availability from the weapon assets and names the HUD slot, and each
 * physics step passes the alternate fire button or the AI flag to shoot, which has the model place
 * a spot.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons.OilBarrelSystem {
	public class OilBarrel : BaseWeapon, IWeapon {

		[SerializeField]
		public OilBarrelData model;

		public OilBarrel() {}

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
					Quaternion localRotation = bulletSpawnPoint.rotation;
					// Only the yaw is kept, so the spot lies flat however the car is tilted.
					Quaternion spotRotation = Quaternion.Euler(0f, localRotation.eulerAngles.y, 0f);
					model.poo(model.oilSpot, bulletSpawnPoint.position, spotRotation);
					ammo--;
					model.currentShotDelay = model.shotDelayMax;
				}
			}
			// The delay counts down once per physics step even without fire, but not while fire is
			// held with no ammo, because of the early return above.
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
