/*
 * A ScriptableObject asset that holds the menu and race audio clips and their prefab objects, and
 * picks one menu music clip at random.
 */
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
	// AUDIO DATA ASSETS
	public class AudioDataAsset : ScriptableObject {
		
		// SOUND CLIPS
		[Header("Music clips")]
		public AudioClip[] menuMusicClip;
		
		[Header("Menu sound clips")]
		public AudioClip menuButtonClick;
		
		[Header("Game sound clips")]
		public AudioClip gunShotClip;
		public AudioClip laserShotClip;
		public AudioClip canonShotClip;
		public AudioClip rocketShotClip;
		public AudioClip explosionClip;
		public AudioClip engineClip;
		public AudioClip countDownClip;
		
		[Header("Clip objects")]
		public GameObject menuButtonClickObject;
		public GameObject menuPowerUpObject;
		public GameObject raceExplosionObject;
		public GameObject raceCountDownObject;
		
		// GET
		// - Random
		public AudioClip getRandomMusicClip(){
			// The upper bound is exclusive, so every clip can be picked; the array must be
			// non-empty, or indexing at 0 fails.
			int range
				= UnityEngine.Random.Range(0, (menuMusicClip.Length));
			
			var newMusicClip
				= menuMusicClip[range];
			
			return newMusicClip;
		}
	}
}
