using System.Collections.Generic;
using UnityEngine;
using Assets.Source.Modules.Weapons;

namespace Assets.Source.Modules.Aiming
{
	/// <summary>
	/// Serializable so Unity stores these aiming settings inline on whichever component holds this
	/// field.
	/// </summary>
	[System.Serializable]
    public class DefendingSystemData
    {
	    [Header ("AIMING")]
	    public List<Collider> carsInRange;
	    public IWeapon defensiveWeapon;
	    public float aimResetDelay = 5f;
	    [HideInInspector]
	    public float currentAimRestDelay;
	    [HideInInspector]
	    public Transform root;
	    
	    [Header ("EDITOR DEBUG")]
	    public bool showGizmos = true;
    }
}
