namespace Assets.Source.Modules.Weapons.MineDeploySystem {
	/// <summary>
	/// Defensive weapon that drops mines behind the car (the Deploy behaviour).
	/// </summary>
	public class MineDeploy : Deploy {
	}
}
