/*
 * A trigger volume collects colliders tagged "Target", and the offensive weapon found under the
 * same root fires whenever that set is non-empty. AimingSystemData holds the shared state: the
 * in-range list, the root and the weapon reference. The weapon lookup runs in Start and is retried
 * in Update until it succeeds. getCurrentTarget picks one tracked collider at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Source.Modules.Weapons;

namespace Assets.Source.Modules.Aiming
{
	[Serializable]
	public class AimingSystemData{
		[Header("AIMING")]
		public float aimResetDelay = 5;
		/// <summary>
		/// Filled and emptied only by the trigger callbacks below, and each collider appears at
		/// most once.
		/// </summary>
		public List<Collider> carsInRange;
		public List<Collider> pickupsInRange;
		
		[HideInInspector]
		public float currentAimRestDelay;
		
		// DEBUG
		[Header("EDITOR DEBUG")]
		public bool showGizmos = true;
		
		[HideInInspector]
		public Transform root;
		public IWeapon offensiveWeapon;
	}
}

namespace Assets.Source.Modules.Aiming
{
	[RequireComponent(typeof(BoxCollider))]
	public class AimingSystem : MonoBehaviour {
		
		// DATA STRUCT
		[SerializeField]
		public AimingSystemData aiData;
		
		public AimingSystem(){}
		
		// AWAKE
		public void Awake(){
		}
		
		// START
		public void Start(){
			aiData.offensiveWeapon = getWeapon("WeaponOffensive");
		}
		
		// UPDATE
		public void Update(){
			// The lookup is repeated every frame while no weapon has been found yet.
			if(aiData.offensiveWeapon==null){
				aiData.offensiveWeapon = getWeapon("WeaponOffensive");
			}
		
			if(aiData.offensiveWeapon!=null){
				if(aiData.carsInRange.Count>0){
					aiData.offensiveWeapon.setAiFire(true);
				} else {
					aiData.offensiveWeapon.setAiFire(false);
				}
			}
		}
		
		// TARGET
		public GameObject getCurrentTarget(){
			
			byte range;
			
			byte totalTargets
				= (byte)aiData.carsInRange.Count;
			
			if(totalTargets>0){
				// The integer form of Random.Range excludes its maximum, so the index always falls
				// in 0 to count − 1.
				range 
					= (byte)UnityEngine.Random.Range(0, totalTargets);
				
				GameObject go 
					= aiData.carsInRange[range].gameObject;
				
				return go;
			}
			
			return null;
		}
		
		// WEAPON SLOT
		public IWeapon getWeapon(string _tag){
			// The search starts at the topmost transform, so the weapon can sit anywhere in the
			// vehicle's hierarchy, not just under this object.
			aiData.root = this.transform.root;
			
			Transform[] allChildren
				= aiData.root.gameObject.GetComponentsInChildren<Transform>();
			
			foreach(Transform child in allChildren) {
				if(child.tag == _tag){
					// The first transform with the tag ends the search, even if it has no IWeapon,
					// in which case this returns null.
					return (IWeapon)child.GetComponent(typeof(IWeapon));
				}
			}
			
			return null;
		}
		
		// COLLISONS
		public void OnTriggerExit(Collider _col){
			if(_col.gameObject.tag == "Target"){
				if(aiData.carsInRange.Contains(_col)){
						aiData.carsInRange.Remove(_col);
				}
			}
		}
		
		public void OnTriggerEnter(Collider _col){
			if(_col.gameObject.tag == "Target"){
				// The Contains check keeps repeated enter events from adding the same collider
				// twice.
				if(!aiData.carsInRange.Contains(_col)){
						aiData.carsInRange.Add(_col);
				}
			}
		}
	}
}
