/*
 * Each frame, this component turns the projectile transform to face a blend of the gun's forward
 * direction and that direction with its vertical part removed. Update calls newForwardDirection,
 * which takes the summed vector from getStabilizerDirection and turns it into a rotation. The
 * degree field sets how many flattened copies are added, so a higher degree pulls the projectile
 * closer to level. OnDrawGizmos draws the gun, flattened and blended directions in the editor.
 */
using UnityEngine;


public class AimingStabilizer : MonoBehaviour
{
	public Transform gunTransform;
	public Transform projectileTransform;
	
	/// <summary>
	/// Only values 0 through 5 produce a direction; each step adds one more flattened forward
	/// vector to the sum.
	/// </summary>
	public int degree = 2;
	
	// Awake
	public void Awake(){
		// Any gun transform assigned in the inspector is replaced here, so the gun is always the
		// object carrying this component.
		gunTransform = this.transform;	
	}
	
	// Update
	public void Update(){
		projectileTransform.rotation 
			= newForwardDirection();
	}
	
	// Calculate new trajectory
	Quaternion newForwardDirection(){
		Vector3 myDir
			= getStabilizerDirection(degree);
		
		Quaternion newDir
			= Quaternion.LookRotation(myDir);
		
		return newDir;
	}
	
	/// <summary>
	/// Returns gun forward plus (_power + 1) flattened copies. For example, forward (0, 0.6, 0.8)
	/// with _power 2 gives (0, 0.6, 0.8) + 3 × (0, 0, 0.8) = (0, 0.6, 3.2), so the climb is much
	/// shallower.
	/// </summary>
	Vector3 getStabilizerDirection(int _power){
		if(_power==0){
			Vector3 dir0
				= (getLocalForward())
				+ (getModifiedForward());
			return dir0;
		}
		
		if(_power==1){
			Vector3 dir1
				= (getLocalForward())
				+ (getModifiedForward());
			Vector3 dir2
				= dir1
				+ (getModifiedForward());
			return dir2;
		}
		
		if(_power==2){
			Vector3 dir1
				= (getLocalForward())
				+ (getModifiedForward());
			Vector3 dir2
				= dir1
				+ (getModifiedForward());
			Vector3 dir3
				= dir2
				+ (getModifiedForward());
			return dir3;
		}
		
		if(_power==3){
			Vector3 dir1
				= (getLocalForward())
				+ (getModifiedForward());
			Vector3 dir2
				= dir1
				+ (getModifiedForward());
			Vector3 dir3
				= dir2
				+ (getModifiedForward());
			Vector3 dir4
				= dir3
				+ (getModifiedForward());
			return dir4;
		}
		
		if(_power==4){
			Vector3 dir1
				= (getLocalForward())
				+ (getModifiedForward());
			Vector3 dir2
				= dir1
				+ (getModifiedForward());
			Vector3 dir3
				= dir2
				+ (getModifiedForward());
			Vector3 dir4
				= dir3
				+ (getModifiedForward());
			Vector3 dir5
				= dir4
				+ (getModifiedForward());
			return dir5;
		}
		
		if(_power==5){
			Vector3 dir1
				= (getLocalForward())
				+ (getModifiedForward());
			Vector3 dir2
				= dir1
				+ (getModifiedForward());
			Vector3 dir3
				= dir2
				+ (getModifiedForward());
			Vector3 dir4
				= dir3
				+ (getModifiedForward());
			Vector3 dir5
				= dir4
				+ (getModifiedForward());
			Vector3 dir6
				= dir5
				+ (getModifiedForward());
			return dir6;
		}
		
		// Any degree outside 0 to 5 falls through to a zero vector, which gives LookRotation no
		// direction.
		return Vector3.zero;
	}
	
	Vector3 getStabilizerDirectionEx(){
		Vector3 dir
			= Vector3.zero;
		
		return dir;
	}
	
	Vector3 getLocalForward(){
		Vector3 localDir
			= (gunTransform.forward);
		
		return localDir;
	}
	
	/// <summary>
	/// Vector3.forward has y equal to 0, so this is the gun's forward direction with its vertical
	/// part zeroed and left un-normalized.
	/// </summary>
	Vector3 getModifiedForward(){
		Vector3 localDir
			= (gunTransform.forward);
		Vector3 globalDir
			= (Vector3.forward);
		
		Vector3 newDir
			= new Vector3(localDir.x, globalDir.y, localDir.z);
		
		return newDir;
	}
	
	// DRAW
	public void OnDrawGizmos(){
		Vector3 gunPos
			= gunTransform.position;
		Vector3 gunDir
			= gunTransform.forward;
		
		Gizmos.color
			= Color.yellow;
		Gizmos.DrawRay(gunPos, gunDir);
		
		Gizmos.color
			= Color.green;
		Gizmos.DrawRay(gunPos, getModifiedForward());
		
		Gizmos.color
			= Color.magenta;
		// The sum is not normalized, so this ray grows longer as the degree rises.
		Gizmos.DrawRay(projectileTransform.position, getStabilizerDirection(degree));
	}
}
