/*
 * Drives the race HUD on a Unity canvas. Other code pushes player, weapon, rank, lap and score
 * values into UI Text and Image fields through the set methods, and this class shows or hides race
 * panels in response. OnEnable subscribes to RacingInfo events, choosing tutorial or normal result
 * panels by the "tutorial" PlayerPrefs flag, and OnDisable removes the same handlers. When a race
 * ends, a score event starts a coroutine that counts the bonus texts up frame by frame. The
 * release methods jump those texts to their final values and may then move on to the next level
 * after two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.RacingSystem;

namespace Assets.Source.Core{
	public class HUDManager : MonoBehaviour {

		/// <summary>
		/// Set in Awake, so it refers to whichever HUDManager ran Awake last; other code reaches
		/// the HUD through it.
		/// </summary>
		public static HUDManager instance;
		[Header("WEAPONS HUD ELEMENTS")]
		public Text playerName;
		public Text playerArmor;
		public Image playerArmorBar;

		[Header("WEAPONS HUD ELEMENTS")]
		public Text offensiveWeaponAmmo;
		public Text offensiveWeaponName;
		public Image offensiveWeaponImage;
		public Text defensiveWeaponAmmo;
		public Text defensiveWeaponName;
		public Image defensiveWeaponImage;
		
		[Header("RACE HUD ELEMENTS")]
		public Image wrongWayImage;
		public Text countdownText;
		public Text welcomeMessageText;
		public Text rankText;
		public Text lapText;
		public Text scoreInGameText;

		[Header("RACE COMPLETE PANEL ELEMENTS")]
		public Text rcAttackScorePreviewText;
		public Text rcArmorScorePreviewText;
		public Text rcLevelScorePreviewText;
		public Text rcTotalScorePreviewText;
		public GameObject rcButtonsPanel;
		public Button rcDoubleButton;

		[Header("AI DESTROYED PANEL ELEMENTS")]
		public Text adAttackScorePreviewText;
		public Text adArmorScorePreviewText;
		public Text adLevelScorePreviewText;
		public Text adTotalScorePreviewText;
		public GameObject adButtonsPanel;
		public Button adDoubleButton;

		[Header("RACE PANELS")]
		public GameObject mainRacePanel;
		public GameObject pausePanel;
		public GameObject raceCompletePanel;
		public GameObject raceLostPanel;
		public GameObject playerDestroyedPanel;
		public GameObject aiDestroyedPanel;
		public GameObject fadePanel;
        public GameObject raceCompleteTutorialPanel;
        public GameObject raceFailedTutorialPanel;
        public GameObject pauseTutorialPanel;

		private bool isToPresentScore;
		/// <summary>
		/// Values currently shown while counting; the race-complete and AI-destroyed coroutines
		/// both write these same fields, and they keep their values between calls.
		/// </summary>
		private int killScoreCount;
		private int armorScoreCount;
		private int levelScoreCount;
		private int totalScoreCount;

		/// <summary>
		/// Final targets set when counting starts; kept afterwards so the release methods and the
		/// doubling step can print or scale them.
		/// </summary>
		private int killScore;
		private int armorScore;
		private int levelScore;
		private int totalScore;
		/// <summary>
		/// Once true, every counting loop stops at its next check; it is set at the end of a full
		/// count or by any release method.
		/// </summary>
		private bool isCountReleased;

		//-------------------------------------------------------------------------------------------
		public void Awake () {
			instance = this;
		}
		//-------------------------------------------------------------------------------------------
		public void OnEnable(){
            // The flag is read once per enable, so the handler set chosen here stays in place
            // until OnDisable, even if the flag changes in between.
            if (PlayerPrefs.GetInt("tutorial") == 1)
            {
                RacingInfo.onFinishCompleted += showPlayerWonTutorialPanel;
                RacingInfo.onFinishLost += showPlayerLostTutorialPanel;
                RacingInfo.onDestroyedPlayer += showPlayerLostTutorialPanel;
                RacingInfo.onDestroyedOthers += showPlayerWonTutorialPanel;
                RacingInfo.onDestroyedOthersSendRef += adPresentScoreWrapper;
                RacingInfo.onFinishSendRef += rcPresentScoreWrapper;
            }
            else
            {
                RacingInfo.onFinishCompleted += showPlayerCompletedPanel;
                RacingInfo.onFinishLost += showPlayerFailedPanel;
                RacingInfo.onDestroyedPlayer += showPlayerDestroyedPanel;
                RacingInfo.onDestroyedOthers += showAiDestroyedPanel;
                RacingInfo.onDestroyedOthersSendRef += adPresentScoreWrapper;
                RacingInfo.onFinishSendRef += rcPresentScoreWrapper;
            }
		}

		public void OnDisable(){
            // Reads the flag before clearing it so the same handler set that OnEnable added is
            // removed; the next enable then subscribes the normal panels.
            if (PlayerPrefs.GetInt("tutorial") == 1)
            {
                RacingInfo.onFinishCompleted -= showPlayerWonTutorialPanel;
                RacingInfo.onFinishLost -= showPlayerLostTutorialPanel;
                RacingInfo.onDestroyedPlayer -= showPlayerLostTutorialPanel;
                RacingInfo.onDestroyedOthers -= showPlayerWonTutorialPanel;
                RacingInfo.onDestroyedOthersSendRef -= adPresentScoreWrapper;
                RacingInfo.onFinishSendRef -= rcPresentScoreWrapper;

                PlayerPrefs.SetInt("tutorial", 0);
            }
            else
            {
                RacingInfo.onFinishCompleted -= showPlayerCompletedPanel;
	    		RacingInfo.onFinishLost -= showPlayerFailedPanel;
	    		RacingInfo.onDestroyedPlayer -= showPlayerDestroyedPanel;
	    		RacingInfo.onDestroyedOthers -= showAiDestroyedPanel;
                RacingInfo.onDestroyedOthersSendRef -= adPresentScoreWrapper;
                RacingInfo.onFinishSendRef -= rcPresentScoreWrapper;
            }
		}
		//-------------------------------------------------------------------------------------------
		public void Start () {
			initPanels();
		}
		//-------------------------------------------------------------------------------------------
		public void Update () {
            // Polled every frame, so the pause panels follow RacingManager's paused state without
            // any event.
            if (PlayerPrefs.GetInt("tutorial") == 1)
            {
                showPauseTutorialPanel();
            }
            else
            {
                showPausePanel();
            }
			
		}
		//-------------------------------------------------------------------------------------------
		public void setPlayerName(object _value){
			// Unity objects convert to false when unassigned or destroyed, so a missing Text is
			// skipped; the object parameter lets numbers be passed and shown through ToString.
			if(playerName)
				playerName.text = _value.ToString();
		}
		//-------------------------------------------------------------------------------------------
		public void setPlayerArmor(int _value, int _maxValue){
			if(playerArmor)
				playerArmor.text = _value.ToString();
			setPlayerArmorBar(_value, _maxValue);
		}
		//-------------------------------------------------------------------------------------------
		private void setPlayerArmorBar(int _value, int _maxValue){
			// The division is done in float so the bar gets a fraction: armor 50 of 200 gives
			// 0.25, where integer division would give 0.
			float percent = ((float)_value/(float)_maxValue) * 1.00f;
			if(playerArmorBar)
				playerArmorBar.fillAmount = percent;
		}
		//-------------------------------------------------------------------------------------------
		public void setOffensiveWeaponAmmo(object _value){
			if(offensiveWeaponAmmo)
				offensiveWeaponAmmo.text = _value.ToString();
		}
		public void setOffensiveWeaponName(string _value){
			if(offensiveWeaponName)
				offensiveWeaponName.text = _value;
		}
		public void setOffensiveWeaponImage(Image _image){
			// Shows the given image's sprite in the HUD's own Image.
			if(offensiveWeaponImage)
				offensiveWeaponImage.sprite = _image.sprite;
		}
		//-------------------------------------------------------------------------------------------
		public void setDefensiveWeaponAmmo(object _value){
			if(defensiveWeaponAmmo)
				defensiveWeaponAmmo.text = _value.ToString();
		}
		public void setDefensiveWeaponName(string _value){
			if(defensiveWeaponName)
				defensiveWeaponName.text = _value;
		}
		public void setDefensiveWeaponImage(Image _image){
			if(defensiveWeaponImage)
				defensiveWeaponImage.sprite = _image.sprite;
		}
		//-------------------------------------------------------------------------------------------
		public void showWrongWayImage(){
			
		}
		//-------------------------------------------------------------------------------------------
		public void displayWelcomeMsg(bool _isOn){
			// The fade panel is switched on whether the message is being shown or hidden.
			fadePanel.gameObject.SetActive(true);
			welcomeMessageText.gameObject.SetActive(_isOn);
		}

		public void fadeIn(float _value){
			fadePanel.gameObject.SetActive(true);
			// Only the alpha changes on a black colour: 0 leaves the panel clear and 1 makes it
			// fully black.
			fadePanel.GetComponent<Image>().color = new Color(0,0,0,_value);;
		}

		//-------------------------------------------------------------------------------------------
		public void displayCountdown(int _num, bool _isOn){
			// Hiding the countdown also hides the fade panel, and showing it shows the panel
			// again.
			countdownText.gameObject.SetActive(_isOn);
			fadePanel.gameObject.SetActive(_isOn);
			countdownText.text = _num.ToString();
		}
		//-------------------------------------------------------------------------------------------
		public void setRankText(int _val, int _totalRacers){
			// With 2 and 6 this reads "POS: 2 of 6".
			string text = string.Format("POS: {0} of {1}",_val, _totalRacers);
			if(rankText)
				rankText.text = text;
		}
		public void setLapText(int _val, int _totalLaps){
			string text = string.Format("LAP: {0} of {1}", _val, _totalLaps);
			if(lapText)
				lapText.text = text;
		}
		public void setScore(int _val){
            string text = string.Format("{0}", _val);
            if(scoreInGameText)
                scoreInGameText.text = text; 
		}
		//-------------------------------------------------------------------------------------------
		public void showPausePanel(){
			// The main race panel shows only when the game is not paused and a race is running, so
			// it stays hidden before the start and after the finish.
			bool isOn =  RacingManager.instance.getPaused();
			pausePanel.gameObject.SetActive(isOn);
			mainRacePanel.gameObject.SetActive(!isOn && RacingManager.instance.getIsRace());
		}

        public void showPauseTutorialPanel()
        {
            bool isOn = RacingManager.instance.getPaused();
            pauseTutorialPanel.gameObject.SetActive(isOn);
            mainRacePanel.gameObject.SetActive(!isOn && RacingManager.instance.getIsRace());
        }

		public void unpauseGame(){
			// The main panel is shown right away; the next Update then sets both panels again from
			// the paused state.
			RacingManager.instance.setPaused();
			mainRacePanel.gameObject.SetActive(true);
		}
		//-------------------------------------------------------------------------------------------
		private void showPlayerCompletedPanel(){
			mainRacePanel.gameObject.SetActive(false);
			raceCompletePanel.gameObject.SetActive(true);
		}
		private void showPlayerFailedPanel(){
			raceLostPanel.gameObject.SetActive(true);
			mainRacePanel.gameObject.SetActive(false);
		}
		private void showPlayerDestroyedPanel(){
			playerDestroyedPanel.gameObject.SetActive(true);
			mainRacePanel.gameObject.SetActive(false);
		}
		private void showAiDestroyedPanel(){
			mainRacePanel.gameObject.SetActive(false);
			aiDestroyedPanel.gameObject.SetActive(true);
		}

        private void showPlayerWonTutorialPanel()
        {
            mainRacePanel.gameObject.SetActive(false);
            raceCompleteTutorialPanel.gameObject.SetActive(true);
        }

        private void showPlayerLostTutorialPanel()
        {
            mainRacePanel.gameObject.SetActive(false);
            raceFailedTutorialPanel.gameObject.SetActive(true);
        }

		//-------------------------------------------------------------------------------------------
		private void initPanels(){
			// Only these four panels are hidden at start; the tutorial, destroyed and fade panels
			// keep whatever state the scene gave them.
			mainRacePanel.gameObject.SetActive(false);
			pausePanel.gameObject.SetActive(false);
			raceCompletePanel.gameObject.SetActive(false);
			raceLostPanel.gameObject.SetActive(false);
		}

	    //-------------------------------------------------------------------------------------------
    	public void loadMenuScene() {
    	    // Progress is saved before the menu scene is loaded, and the loading type is set
    	    // before loadMenu is called.
    	    DataManager.instance.saveAll();
    	    ScenesManager scenesManager = GameObject.FindObjectOfType<ScenesManager>() as ScenesManager;

            GUIManager.loadingType = (int)GUIManager.LOADING.LOADING_SLIDER;
    	    scenesManager.loadMenu();
    	}

	    //-------------------------------------------------------------------------------------------
    	IEnumerator reloadLevelRoutine() {
	        // Waits two seconds before reloading the scene by its current name.
	        yield return new WaitForSeconds(2);
	        ScenesManager sceneManager = GameObject.FindObjectOfType<ScenesManager>() as ScenesManager;
	        sceneManager.loadScene(Application.loadedLevelName);
    	}

	    //-------------------------------------------------------------------------------------------
    	IEnumerator nextLevelRoutine() {
	        yield return new WaitForSeconds(2);
	        // The next level when it is playable; on the furthest level this replays it.
	        LevelsDataAsset levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
	        // Example: with current level 3 and progress 5 the current level becomes 4 before the
	        // loading scene starts.
	        if (levelsData.getCurrentLevel() < levelsData.getGameProgress())
	            levelsData.addCurrentLevel();
	        ScenesManager sceneManager = GameObject.FindObjectOfType<ScenesManager>() as ScenesManager;
	        sceneManager.loadScene("loadingRace");
    	}

	    //-------------------------------------------------------------------------------------------
    	public void reloadCurrenLevel() {
	        StartCoroutine(reloadLevelRoutine());
    	}

	    //-------------------------------------------------------------------------------------------
	    public void reloadCurrenLevelForce()
	    {
	        ScenesManager sceneManager = GameObject.FindObjectOfType<ScenesManager>() as ScenesManager;
	        sceneManager.loadScene(Application.loadedLevelName);
	    }

        public void rcPresentScoreWrapper(int _scoreKill, int _scoreArmor)
        {
            // Both score wrappers stay subscribed in tutorial mode too, but counting starts only
            // when the flag is 0.
            if (PlayerPrefs.GetInt("tutorial") == 0)
            {
                StartCoroutine(rcPresentScore(_scoreKill, _scoreArmor));
            }
        }

        public void adPresentScoreWrapper(int _scoreKill, int _scoreArmor)
        {
            if (PlayerPrefs.GetInt("tutorial") == 0)
            {
                StartCoroutine(adPresentScore(_scoreKill, _scoreArmor));
            }
        }
	    //-------------------------------------------------------------------------------------------

	    public IEnumerator rcPresentScore(int _scoreKill, int _scoreArmor) {
            // Example: kill 4, armor 20 and a level reward of 37 give targets 5, 20 and 37 and a
            // total of 62. Kill and armor count up by 1 per frame. The finish bonus goes 5, 10 …
            // 35, then 37, and the total goes 10 … 60, then 62.
            int speed = 1;
	        killScore = _scoreKill + 1;
	        armorScore = _scoreArmor;
	        levelScore = RewardManager.instance.getLevelReward();
	        totalScore = killScore + armorScore + levelScore;

	        // One full pass sets isCountReleased at its end, so this outer loop normally runs
	        // once; a release partway through makes every remaining inner loop exit.
	        while (!isCountReleased) {

	            yield return new WaitForSeconds(1);
	            while (killScoreCount < killScore && !isCountReleased) {
	                killScoreCount += speed;
	                // Index 0 with format "000" pads to three digits, so 7 shows as "007" after
	                // the label.
	                rcAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (armorScoreCount < armorScore && !isCountReleased) {
	                armorScoreCount += speed;
	                rcArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (levelScoreCount < levelScore && !isCountReleased) {
	                // The counters step by 5 and 10 and stop at the target.
	                levelScoreCount = Mathf.Min(levelScoreCount + speed * 5, levelScore);
	                rcLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (totalScoreCount < totalScore && !isCountReleased) {
	                totalScoreCount = Mathf.Min(totalScoreCount + speed * 10, totalScore);
	                rcTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScoreCount);
					yield return null;
	            }

	            // Marks counting as done so a later release method can show the same final values.
	            isCountReleased = true;
	        }
    	}

	    /// <summary>
	    /// Same counting sequence as rcPresentScore, but it writes to the AI-destroyed panel texts.
	    /// </summary>
	    public IEnumerator adPresentScore(int _scoreKill, int _scoreArmor) {
            int speed = 1;
	        killScore = _scoreKill + 1;
	        armorScore = _scoreArmor;
	        levelScore = RewardManager.instance.getLevelReward();
	        totalScore = killScore + armorScore + levelScore;

	        while (!isCountReleased) {

	            yield return new WaitForSeconds(1);
	            while (killScoreCount < killScore && !isCountReleased) {
	                killScoreCount += speed;
	                adAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (armorScoreCount < armorScore && !isCountReleased) {
	                armorScoreCount += speed;
	                adArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (levelScoreCount < levelScore && !isCountReleased) {
	                levelScoreCount = Mathf.Min(levelScoreCount + speed * 5, levelScore);
	                adLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScoreCount);
	                yield return null;
	            }
	            yield return new WaitForSeconds(0.5f);
	            while (totalScoreCount < totalScore && !isCountReleased) {
	                totalScoreCount = Mathf.Min(totalScoreCount + speed * 10, totalScore);
	                adTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScoreCount);
	                yield return null;
	            }

	            isCountReleased = true;
	        }
    	}

	    //-------------------------------------------------------------------------------------------
	    public void releaseCountersRC() {
	        // StopAllCoroutines ends every coroutine on this behaviour, including a counting one
	        // still running, before the final values are written.
	        isCountReleased = true;
	        StopAllCoroutines();

	        rcAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScore);
	        rcArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScore);
	        rcLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScore);
	        rcTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);

            // The next level is queued only after the final values are on screen.
            StartCoroutine(nextLevelRoutine());
    	}

	    /// <summary>
	    /// Shows the same final values without starting the next level, so the panel stays open
	    /// while the reward video plays.
	    /// </summary>
	    public void releaseCountersRC(int num) {
	        isCountReleased = true;
	        StopAllCoroutines();

	        rcAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScore);
	        rcArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScore);
	        rcLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScore);
	        rcTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);
    	}

	    public void releaseCountersAD() {
	        isCountReleased = true;
	        StopAllCoroutines();

	        adAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScore);
	        adArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScore);
	        adLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScore);
	        adTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);

            StartCoroutine(nextLevelRoutine());
    	}

	    public void releaseCountersAD(int num) {
	        isCountReleased = true;
	        StopAllCoroutines();

	        adAttackScorePreviewText.text = string.Format("attack bonus:\n{00:000}", killScore);
	        adArmorScorePreviewText.text = string.Format("armor bonus:\n{00:000}", armorScore);
	        adLevelScorePreviewText.text = string.Format("finish bonus:\n{00:000}", levelScore);
	        adTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);
    	}

	    //-------------------------------------------------------------------------------------------
	    public void loadGarage(){
            GUIManager.loadingType = (int)GUIManager.LOADING.LOADING_GARAGE;
	        DataManager.instance.saveAll();
	    ScenesManager scenesManager = GameObject.FindObjectOfType<ScenesManager>() as ScenesManager;
	    scenesManager.loadMenu();      	    
	    }

	    //-------------------------------------------------------------------------------------------
	    public void rcDoubleReward(){
	        // Counting is ended first so the doubling callback works on final values. The volume
	        // is set to 0 before setVolumeForRace is called.
	        releaseCountersRC(0);
	        AudioManager.instance.setVolume(0);
	        AudioManager.instance.setVolumeForRace();
	        // rcAddActualCoins is passed as the callback, so the reward is added only when the ad
	        // handler invokes it.
	        VideoAdHandler.instance.ShowAdvertisement(rcAddActualCoins);
    	}

	    public void adDoubleReward(){
	        releaseCountersAD(0);
	        AudioManager.instance.setVolume(0);
	        AudioManager.instance.setVolumeForRace();
	        VideoAdHandler.instance.ShowAdvertisement(adAddActualCoins);
    	}

	    private void rcAddActualCoins(){
	        RewardManager.instance.addDoubledReward(killScore, armorScore);
	        // The button is disabled once the reward is added, so the same result cannot be
	        // doubled a second time from this panel.
	        rcDoubleButton.interactable = false;
	        rcShowDoubleReward();
    	}

	    private void adAddActualCoins(){
	        RewardManager.instance.addDoubledReward(killScore, armorScore);
	        adDoubleButton.interactable = false;
	        adShowDoubleReward();
    	}

	    private void rcShowDoubleReward(){
	        Debug.Log("<color=green>Doubling reward</color>");
	        // Only the displayed total is doubled: 62 becomes 124. The value given to the reward
	        // manager is the kill and armor pair.
	        totalScore *= 2;
	        rcTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);
        }

    	private void adShowDoubleReward() {
	        Debug.Log("<color=green>Doubling reward</color>");
	        totalScore *= 2;
	        adTotalScorePreviewText.text = string.Format("total bonus:\n{00:000}", totalScore);
        }

	    //-------------------------------------------------------------------------------------------
	    public void rateGame(){
	        // Hands a fixed address to Application.OpenURL; nothing here checks the result.
	        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.turbotoysracing");
    	}
    	//-------------------------------------------------------------------------------------------
	}
}
