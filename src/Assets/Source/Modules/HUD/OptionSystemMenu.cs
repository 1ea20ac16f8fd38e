/*
 * Backs the options screen. Each Update copies the audio manager's volume into the volume bar,
 * shows or hides the quality drop-down from a toggle flag, and shows the name of the active
 * quality level. Button handlers change the volume through the audio manager, pick a quality level
 * by name, and write the chosen control scheme into the persistent-data asset.
 */
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD {
    public class OptionSystemMenu : MonoBehaviour {
        public Image soundVolumeBar;
        public Button qualitySettingsBuitton;
        public GameObject qualityDropDownPanel;
        public Text chosenQualityLevelText;
        private float soundVolume = 0.5f;
        private bool isQualityDropDownShown;
        private PersistentDataAssets persistentDataAsset;

        public void Awake() {
            // init stops at the first missing reference, so only one unassigned element is logged
            // per Awake; initAssets still runs afterwards.
            init();
            initAssets();
        }

        // Use this for initialization
        public void Start() {
            
        }

        // Update is called once per frame
        public void Update() {
            updateSettings();
        }

        public void initAssets() {
            persistentDataAsset = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
        }

        private void init() {
            if(!soundVolumeBar) {
                Debug.Log("Sound Volume bar image is not assigned.");
                return;
            }

            if(!qualitySettingsBuitton) {
                Debug.Log("Quality button is not assigned.");
                return;
            }

            if(!chosenQualityLevelText) {
                Debug.Log("Quality button text is not assigned.");
                return;
            }

            if(!qualityDropDownPanel) {
                Debug.Log("Quality drop down panel is not assigned.");
                return;
            }
        }

        private void updateSettings() {
            // The fill follows the volume reported by AudioManager.instance, so addVolume and
            // removeVolume show up on the next frame.
            this.soundVolumeBar.fillAmount = AudioManager.instance.getVolumeLevel();
            qualityDropDownPanel.SetActive(isQualityDropDownShown);
            chosenQualityLevelText.text = getQualityLevelName();
        }

        public void addVolume() {
            AudioManager.instance.addVolume();
        }

        public void removeVolume() {
           AudioManager.instance.removeVolume();
        }

        public void setVideoLevel(string _name) {
            // Every quality level whose name matches exactly is applied, with expensive changes
            // allowed; an unknown name leaves the level unchanged.
            for(int i = 0; i < QualitySettings.names.Length; i++) {
                if(QualitySettings.names[i] == _name) {
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
        }

        private string getQualityLevelName() {
            string _qualityLevelName = null;
            int _index = QualitySettings.GetQualityLevel();
            _qualityLevelName = QualitySettings.names[_index];
            return _qualityLevelName;
        }

        public void showQualityDropDown() {
            // Only flips the flag; updateSettings applies it to the panel on the next Update.
            isQualityDropDownShown = !isQualityDropDownShown;
        }

        public void setControlsTypeButtonsOnly() {
            // Writes the scheme into the persistent-data asset loaded by initAssets.
            persistentDataAsset.controlsType = PersistentDataAssets.CONTROLS.BUTTONS_ONLY;
        }

        public void setControlsTypeJoystickButtons() {
            persistentDataAsset.controlsType = PersistentDataAssets.CONTROLS.JOYSTICK_AND_BUTTONS;
        }

        public void setControlsTypeAutoAccelButtons() {
            persistentDataAsset.controlsType = PersistentDataAssets.CONTROLS.AUTO_ACCEL_AND_BUTTONS;

        }

    }
}
