namespace Assets.Source.Modules.Weapons.FlakGunSystem {
	/// <summary>
	/// Offensive weapon that fires flak shells (the Gun behaviour).
	/// </summary>
	public class FlakGun : Gun {
	}
}
