namespace Assets.Source.Modules.Weapons.GattlingGunSystem {
	/// <summary>
	/// Offensive weapon that fires a fast stream of bullets (the Gun behaviour).
	/// </summary>
	public class GattlingGun : Gun {
	}
}
