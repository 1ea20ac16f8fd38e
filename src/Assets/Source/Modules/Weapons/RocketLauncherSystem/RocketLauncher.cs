/*
 * Fires rockets as a vehicle's offensive weapon. Awake binds the RocketLauncherData model and sets
 * up audio. Start copies ammo, upgrade and availability from the weapon assets and names the HUD
 * slot. Each physics step passes the main fire button or the AI flag to shoot, which launches a
 * rocket, plays the shot sound and restarts the shot delay.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons.RocketLauncherSystem {
	public class RocketLauncher : BaseWeapon, IWeapon {

		[SerializeField]
		public RocketLauncherData model;

		public RocketLauncher() {}

		public void Awake() {
			model.init(this);
			initAudio();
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
				shoot(InputManager.inputInstance.getFire(), projectile);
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
					Vector3 rocketDirection = model.rocket.transform.forward;
					// The prefab's forward axis is mapped into the launcher's space, so a prefab
					// facing +Z yields the launcher's own forward.
					Vector3 rotatedPosition = transform.TransformDirection(rocketDirection);
					model.launchRocket(model.rocket, bulletSpawnPoint.position, Quaternion.LookRotation(rotatedPosition));
					playOneShotSound(true);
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
				HUDManager.instance.setOffensiveWeaponAmmo(ammo);
			}
		}

		public void initView() {
			if(getHumanControlled()) {
				HUDManager.instance.setOffensiveWeaponName(gameObject.name);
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
