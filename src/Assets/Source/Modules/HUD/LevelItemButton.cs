/*
 * Drives one level-select button. Every frame it writes the level's route and lap count into its
 * text. It also marks the button playable or locked by comparing levelIndex with the game progress
 * stored in the levels asset. Clicking a playable button makes that level current. A locked level
 * shows lockSprite, and only the level just after the progress shows its unlock button.
 */
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Levels;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD {
    public class LevelItemButton : MonoBehaviour, IPointerClickHandler {
        public Sprite lockSprite;
        public Text levelInfoText;
        public Image levelImage;
        private Sprite currentImage;
        public Button unlockButton;
        public int levelIndex;
        public LevelsDataAsset levelsData;
        public PersistentDataAssets persistentData;

        // Use this for initialization
        public void Awake() {
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            if(!unlockButton) {
                Debug.Log("Unlock button is not assigned to " + this.gameObject.name + ".");
            }
        }

        // Use this for initialization
        public void Start() {
            // The original sprite is cached here so updateButtonState can restore it after showing
            // lockSprite.
            currentImage = this.levelImage.GetComponent<Image>().sprite;
        }

        // Update is called once per frame
        public void Update() {
            setText();
            updateButtonState();
        }

        public void OnPointerClick(PointerEventData eventData) {
            chooseUnlockedLevel();
        }

        private void chooseUnlockedLevel() {
            int _gameProgress = levelsData.getGameProgress();
            // Levels up to and including the progress value are playable; with progress 2, levels
            // 0 to 2 can be chosen and a click on level 3 is ignored.
            if(levelIndex <= _gameProgress) {
                levelsData.setCurrentLevel(levelIndex);
                Debug.Log("Set level to " + levelIndex);
            }

        }

        public void setText() {
            if(levelInfoText) {
                int _lapsCount = levelsData.levels[levelIndex].lapsCount;
                string _route;
                // Route 0 is the enum's zero value, and any route other than the three handled
                // ones reads "none". For example, a MID route with 3 laps gives "mid" and "3 laps"
                // on two lines.
                if(levelsData.levels[levelIndex].route == 0) {
                    _route = "short";
                }else if(levelsData.levels[levelIndex].route == Level.ROUTE.MID) {
                    _route = "mid";
                }else if(levelsData.levels[levelIndex].route == Level.ROUTE.LONG) {
                    _route = "long";
                }else {
                    _route = "none";
                }
                string _levelInfo = string.Format("{0}\n{1} laps", _route, _lapsCount.ToString());
                this.levelInfoText.text = _levelInfo;
            }
        }

        public void updateButtonState() {
            int _gameProgress = levelsData.getGameProgress();
            if(levelIndex <= _gameProgress) {
                this.GetComponent<Button>().interactable = true;
                this.levelImage.GetComponent<Image>().sprite = currentImage;
                this.levelInfoText.gameObject.SetActive(true);
                
                 if(unlockButton.gameObject.activeSelf) {
                        unlockButton.gameObject.SetActive(false);
                    }
            }

            if(levelIndex > _gameProgress) {
                this.GetComponent<Button>().interactable = false;
                this.levelImage.GetComponent<Image>().sprite = lockSprite;
                this.levelInfoText.gameObject.SetActive(false);

                // Only the next locked level offers unlocking: with progress 2, level 3 gives a
                // difference of 1 and shows the unlock button, while level 4 keeps it hidden.
                if(levelIndex - _gameProgress == 1) {
                    if(!unlockButton.gameObject.activeSelf) {
                        unlockButton.gameObject.SetActive(true);
                    }
                }else {
                    if(unlockButton.gameObject.activeSelf) {
                        unlockButton.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
