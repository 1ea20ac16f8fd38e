namespace Assets.Source.Modules.Weapons.LaserGunSystem {
	/// <summary>
	/// Offensive weapon that fires laser bolts (the Gun behaviour).
	/// </summary>
	public class LaserGun : Gun {
	}
}
