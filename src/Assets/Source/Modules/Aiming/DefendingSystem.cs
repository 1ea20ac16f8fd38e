/*
 * Works the same way as AimingSystem, but drives the weapon tagged "WeaponDefensive" and keeps its
 * state in DefendingSystemData. Trigger callbacks keep the in-range list of colliders tagged
 * "Target". Update turns AI fire on while that list is non-empty, and getCurrentTarget picks one
 * entry at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Source.Modules.Weapons;

namespace Assets.Source.Modules.Aiming
{
	[RequireComponent(typeof(BoxCollider))]
	public class DefendingSystem : MonoBehaviour {
		
		// DATA STRUCT
		[SerializeField]
		public DefendingSystemData defData;
		
		public DefendingSystem(){}
		
		// AWAKE
		public void Awake(){}
		
		// START
		public void Start(){
			defData.defensiveWeapon = getWeapon("WeaponDefensive");
		}
		
		// UPDATE
		public void Update(){
			if(defData.defensiveWeapon==null){
				// Retried each frame until a transform tagged "WeaponDefensive" is found under the
				// root.
				defData.defensiveWeapon = getWeapon("WeaponDefensive");
			}
			
			if(defData.defensiveWeapon!=null){
				if(defData.carsInRange.Count>0){
					defData.defensiveWeapon.setAiFire(true);
				} else { 
					defData.defensiveWeapon.setAiFire(false);
				}
			}
		}
		
		// TARGET
		public GameObject getCurrentTarget(){
			
			byte range;
			
			byte totalTargets
				= (byte)defData.carsInRange.Count;
			
			if(totalTargets>0){
				// The maximum is exclusive here, so a single target always gives index 0.
				range 
					= (byte)UnityEngine.Random.Range(0, totalTargets);
				
				GameObject go 
					= defData.carsInRange[range].gameObject;
				return go;
			}
			
			return null;
		}
		
		// WEAPON SLOT
		public IWeapon getWeapon(string _tag){
			defData.root = this.transform.root;
			
			Transform[] allChildren
				= defData.root.gameObject.GetComponentsInChildren<Transform>();
			
			foreach(Transform child in allChildren) {
				if(child.tag == _tag){
					// Stops at the first tagged transform and returns its IWeapon, or null if it
					// has none.
					return (IWeapon)child.GetComponent(typeof(IWeapon));
				}
			}
			
			return null;
		}
		
		// COLLISONS
		public void OnTriggerExit(Collider _col){
			if(_col.gameObject.tag == "Target"){
				if(defData.carsInRange.Contains(_col)){
					// Removing only what is present keeps exits without a matching enter harmless.
					defData.carsInRange.Remove(_col);
				}
			}
		}
		
		public void OnTriggerEnter(Collider _col){
			if(_col.gameObject.tag == "Target"){
				if(!defData.carsInRange.Contains(_col)){
					defData.carsInRange.Add(_col);
				}
			}
		}
	}
}
