/*
 * Chooses and runs the active input source for a race. Awake loads the persistent data and input
 * assets from Resources, then picks keyboard input when debugging or mobile input otherwise, and
 * publishes the choice through the static inputInstance. Start instantiates the control prefab for
 * the saved controls type under rootControlsObject, and Update advances the chosen input each
 * frame. Awake has to come before Start, because the mobile input object must exist before its
 * buttons are wired.
 */
using UnityEngine;
using Assets.Source.Base;
using Assets.Source.Inputs;
using Assets.Source.Modules.AssetsHandling;

namespace Assets.Source.Core{
	public class InputManager : MonoBehaviour {

		public PersistentDataAssets persistentDataAsset;
		public InputAssets inputAssets;

		public GameObject rootControlsObject;

		/// <summary>
		/// Static so other code can read the active input without a reference; the last
		/// InputManager to run Awake sets it.
		/// </summary>
		public static BaseInput inputInstance;
		public MobileInput mobileInput;
		public KeyboardInput kbInput;

		public GameObject buttonsOnlyControls;
		public GameObject autoAccelAndButtonsControls;
		public GameObject joysticAndButtonsControls;

		//-------------------------------------------------------------------------------------------
		public void Awake () {
			// A cast with "as" gives null when the asset is absent or of another type; the
			// isDebugging check below then depends on the asset having loaded.
			persistentDataAsset = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
			inputAssets = Resources.Load("DataObjects/InputAssetsData") as InputAssets;
			
			if(inputAssets.isDebugging){
				// A new instance is created only when the field is empty, so one already held is
				// reused.
				if(kbInput == null){
					kbInput = new KeyboardInput();
				}
				inputInstance = kbInput;
			}else{
				if(mobileInput == null){
					mobileInput = new MobileInput();
				}
				inputInstance = mobileInput;
			}	
		}
		//-------------------------------------------------------------------------------------------
		public void OnDisable () {
		}
		//-------------------------------------------------------------------------------------------
		public void Start () {
			createinputObject();
		}
		//-------------------------------------------------------------------------------------------
		public void Update () {
			// Uses the same flag as Awake, so the instance created there is the one updated here.
			if(inputAssets.isDebugging){
				kbInput.updateInput();
			}else{
				mobileInput.updateInput();
			}
		}
		//-------------------------------------------------------------------------------------------
		public void createinputObject(){
			// Each case creates its prefab only if the field is empty, so calling this again does
			// not add a second set of controls.
			switch(persistentDataAsset.controlsType){
				case PersistentDataAssets.CONTROLS.BUTTONS_ONLY:
					if(!buttonsOnlyControls){
						buttonsOnlyControls = Instantiate(inputAssets.buttonsOnlyControls.gameObject) as GameObject;
						// Parenting with worldPositionStays false keeps the prefab's local layout;
						// the next line then moves it onto the root's position.
						buttonsOnlyControls.transform.SetParent(rootControlsObject.transform, false);
						buttonsOnlyControls.transform.position = rootControlsObject.transform.position;
						UIButton leftButton = buttonsOnlyControls.GetComponent<InputControlObject>().left;
						UIButton rightButton = buttonsOnlyControls.GetComponent<InputControlObject>().right;						
						// Only the buttons-only layout wires its buttons into mobile input, and
						// only when not debugging, because mobileInput is created only in that
						// mode.
						if(!inputAssets.isDebugging)
							mobileInput.initButtons(rightButton, leftButton);
					}
				break;
				case PersistentDataAssets.CONTROLS.AUTO_ACCEL_AND_BUTTONS:
					if(!autoAccelAndButtonsControls){
						autoAccelAndButtonsControls = Instantiate(inputAssets.autoAccelAndButtonsControls.gameObject) as GameObject;
						autoAccelAndButtonsControls.transform.SetParent(rootControlsObject.transform, false);
						autoAccelAndButtonsControls.transform.position = rootControlsObject.transform.position;
					}
				break;
				case PersistentDataAssets.CONTROLS.JOYSTICK_AND_BUTTONS:
					if(!joysticAndButtonsControls){
						joysticAndButtonsControls = Instantiate(inputAssets.joystickAndButtonsControls.gameObject) as GameObject;
						joysticAndButtonsControls.transform.SetParent(rootControlsObject.transform, false);
						joysticAndButtonsControls.transform.position = rootControlsObject.transform.position;
					}
				break;
			}
		}
	}
}
