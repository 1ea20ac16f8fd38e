using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Core;

namespace Assets.Source.Modules.Weapons {
	/// <summary>
	/// Offensive weapon that fires the bullets of its projectile, GattlingGun, FlakGun and LaserGun alike; the
	/// pace is the model's shotDelayMax, set by each gun's prefab. Ammo, upgrade and availability come from the
	/// shared weapon specs in Start.
	/// </summary>
	public abstract class Gun : BaseWeapon, IWeapon {

		[SerializeField]
		public GunData model;

		public Gun() {}

		public void Awake() {
			model.init(this);
			initAudio();
		}

		/// <summary>
		/// Start runs once the weapon is mounted, so the bullet's owner is the car at the root.
		/// </summary>
		public void Start() {
			model.syncData(this);
			determineControlSource(transform);
			model.loadBullet(projectile);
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

		/// <summary>
		/// Each shot emits one particle of the projectile, at most once per shotDelayMax physics
		/// steps.
		/// </summary>
		public void shoot(bool _fire, ParticleSystem _projectile) {
			if(_fire) {
				if(ammo <= 0) {
					return;
				}
				if(model.currentShotDelay <= 0) {
					_projectile.Emit(1);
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
