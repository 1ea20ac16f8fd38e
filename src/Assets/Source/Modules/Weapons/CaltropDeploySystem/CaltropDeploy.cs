namespace Assets.Source.Modules.Weapons.CaltropDeploySystem {
	/// <summary>
	/// Defensive weapon that drops caltrops behind the car (the Deploy behaviour).
	/// </summary>
	public class CaltropDeploy : Deploy {
	}
}
