/*
 * Drives a loading screen that shows a background and a random tip, animates a loading label, then
 * swaps to the next scene. Awake loads level data, picks the background and restores time scale.
 * Start waits one second and then runs two coroutines side by side. One begins loading the target
 * scene asynchronously with activation held back. The other animates the label for about three
 * seconds, runs the ad step and then releases activation. The two share the async field: the
 * loader assigns it after one second, well before the label loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Modules.AssetsHandling;

namespace Assets.Source.Modules.HUD
{
    public class LoadingSystem : MonoBehaviour
    {
        #region Enums

        /// <summary>
        /// Chosen per loading screen; decides which scene loads, which background shows and whether
        /// the ad step runs.
        /// </summary>
        public enum LOAD_TARGET_SCENE
        {
            MENU = 0,
            RACE,
            BITCH
        }

        #endregion

        #region Public Fields

        public Text loadingText;

        public Text tipText;

        public Image imageBackground;

        public Image overlayImage;

        public Sprite[] backgroundSprites;

        public Sprite titleScreen;

        public LevelsDataAsset levelsData;

        public float speed = 10f;

        #endregion

        #region Private Fields

        private AsyncOperation async;

        /// <summary>
        /// Read in Awake to pick the background, so it has to be set before the object wakes, such
        /// as by a value serialized in the scene.
        /// </summary>
        public LOAD_TARGET_SCENE targetScene;

        private string[] dots;

        private string[] tips;

        /// <summary>
        /// Counts from 0 to 100 in loadingTrick, and a tenth of it picks the dots to show.
        /// </summary>
        private int counter = 0;

        #endregion

        #region Public Methods and Operators

        public void Awake()
        {
            this.levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;

            // Eleven entries because counter / 10 reaches 10 when counter hits 100.
            this.dots = new[] { ".", "..", "...", ".", "..", "...", ".", "..", "...", ".", ".." };
            this.tips = new[]
                            {
                                "Shoot you enemies to earn score, this will give you additional coins!", 
                                "Spend your coins in shop to unlock new cars and weapons!", 
                                "To complete a level, you have to come first to finish or destroy all your opponents!", 
                                "Upgrade your car to be more successful driver!", 
                                "Upgrade your weapons to give more damage to your opponents!", 
                                "Use attacking weapon to shoot forward and defensive weapon to plant a mine or drop missiles"
                            };
            this.setImageBackground();
            // Every wait here uses scaled time, so a zero time scale left over from a paused scene
            // would stall this screen.
            Time.timeScale = 1.0f;
        }

        public IEnumerator Start()
        {
            this.overlayImage.gameObject.SetActive(false);
            this.showTip();
            yield return new WaitForSeconds(1);
            this.StartCoroutine(this.loadingTrick());
            this.StartCoroutine(this.loadScene());
        }

        #endregion

        #region Methods

        private IEnumerator loadScene()
        {
            switch (this.targetScene)
            {
                case LOAD_TARGET_SCENE.MENU:
                    yield return new WaitForSeconds(1);
                    this.async = Application.LoadLevelAsync("menu");
                    // With activation held back, the yield below does not finish, and the new
                    // scene stays hidden until loadingTrick sets allowSceneActivation to true.
                    this.async.allowSceneActivation = false;
                    yield return this.async;
                    break;
                case LOAD_TARGET_SCENE.RACE:
                    yield return new WaitForSeconds(1);
                    this.async = Application.LoadLevelAsync("game");
                    this.async.allowSceneActivation = false;
                    yield return this.async;
                    break;

                case LOAD_TARGET_SCENE.BITCH:

                    yield return new WaitForSeconds(1);

                    // A missing key or any nonzero value sets the flag to 1, resets progress and
                    // loads the game scene; only a stored 0 loads the menu.
                    if (PlayerPrefs.HasKey("tutorial"))
                    {
                        if (PlayerPrefs.GetInt("tutorial") == 0)
                        {
                            this.async = Application.LoadLevelAsync("menu");
                            this.async.allowSceneActivation = false;
                            yield return this.async;
                        }
                        else
                        {
                            PlayerPrefs.SetInt("tutorial", 1);
                            levelsData.resetGameProgress();
                            this.async = Application.LoadLevelAsync("game");
                            this.async.allowSceneActivation = false;
                            yield return this.async;                           
                        }
                    }
                    else
                    {
                        PlayerPrefs.SetInt("tutorial", 1);
                        levelsData.resetGameProgress();
                        this.async = Application.LoadLevelAsync("game");
                        this.async.allowSceneActivation = false;
                        yield return this.async;
                    }

                    break;
            }
        }

        private IEnumerator loadingTrick()
        {
            while (this.counter < 100)
            {
                this.counter++;
                // counter is an int, so the division truncates before rounding; for example, 57
                // gives index 5 and "Loading..", and 100 gives index 10.
                var index = Mathf.RoundToInt(this.counter / 10);
                var text = string.Format("Loading{0}", this.dots[index]);
                this.loadingText.text = text;
                yield return new WaitForSeconds(0.03f);
            }

            // The ad step finishes before the loaded scene is allowed to replace this one.
            yield return this.StartCoroutine(this.triggerAds());
            this.@async.allowSceneActivation = true;
        }

        private IEnumerator triggerAds()
        {
            // For the MENU and RACE targets, the overlay covers the screen while an ad is
            // requested; the BITCH target skips both.
            if(this.targetScene != LOAD_TARGET_SCENE.BITCH)
            {
                this.overlayImage.gameObject.SetActive(true);
                Debug.Log("Launching an ad...");
                AdsHandler.Instance.LoadAd();
                yield return null;
            }

            yield return null;
            
        }

        private void setImageBackground()
        {
            if (this.targetScene != LOAD_TARGET_SCENE.BITCH)
            {
                // Levels up to 6 use the first sprite and levels 7 to 10 the second; level 8, for
                // example, gets the second. Anything higher takes the third, so backgroundSprites
                // needs at least three entries.
                if (this.levelsData.getCurrentLevel() <= 6)
                {
                    this.imageBackground.sprite = this.backgroundSprites[0];
                }
                else if (this.levelsData.getCurrentLevel() > 6 && this.levelsData.getCurrentLevel() <= 10)
                {
                    this.imageBackground.sprite = this.backgroundSprites[1];
                }
                else
                {
                    this.imageBackground.sprite = this.backgroundSprites[2];
                }
            }
            else
            {
                this.imageBackground.sprite = this.titleScreen;
            }
        }

        private void showTip()
        {
            var max = tips.Length;
            // The integer overload of Range excludes max, so the pick is always a valid index into
            // tips.
            var random = UnityEngine.Random.Range(0, max);
            this.tipText.text = tips[random];
        }

        #endregion
    }
}
