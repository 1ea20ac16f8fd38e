/*
 * Builds the race scene from code alone: each manager gets a root object of its own, then one
 * canvas carries the HUDManager and every panel, text, image and button of the HUD. Each widget is
 * created under its parent by name. Where the HUD must reach a widget later, it is stored in a
 * HUDManager field. Buttons are wired straight to HUDManager methods. The end-of-race panels share
 * their restart, menu and garage buttons through endButtons, which names them from a prefix. The
 * InputManager is added after the HUD because it takes the controls panel built inside it.
 */
namespace Example
{
    using Assets.Source.Core;
    using UnityEngine;

    /// <summary>
    /// The race: the managers that build the current level and run the race, and the HUD with its
    /// panels and the on-screen controls.
    /// </summary>
    public static partial class GameSetup
    {
        private static void buildRace()
        {
            root("DataManager").AddComponent<DataManager>();
            root("AudioManager").AddComponent<AudioManager>();
            root("ScenesManager").AddComponent<ScenesManager>();
            root("RewardManager").AddComponent<RewardManager>();
            root("VideoAdHandler").AddComponent<VideoAdHandler>();
            root("LevelsManager").AddComponent<LevelsManager>();
            root("WaypointsManager").AddComponent<WaypointsManager>();
            root("SpawnsManager").AddComponent<SpawnsManager>();

            GameObject canvas = root("HUD");
            canvas.AddComponent<Canvas>();
            HUDManager hud = canvas.AddComponent<HUDManager>();

            // Every readout of the running race is created as a child of this panel, so activating
            // or deactivating the panel shows or hides them together.
            hud.mainRacePanel = panel(canvas, "MainRacePanel");
            hud.playerName = text(hud.mainRacePanel, "PlayerNameText");
            hud.playerArmor = text(hud.mainRacePanel, "PlayerArmorText");
            hud.playerArmorBar = image(hud.mainRacePanel, "PlayerArmorBar");
            hud.offensiveWeaponName = text(hud.mainRacePanel, "OffensiveWeaponText");
            hud.offensiveWeaponAmmo = text(hud.mainRacePanel, "OffensiveAmmoText");
            hud.offensiveWeaponImage = image(hud.mainRacePanel, "OffensiveWeaponImage");
            hud.defensiveWeaponName = text(hud.mainRacePanel, "DefensiveWeaponText");
            hud.defensiveWeaponAmmo = text(hud.mainRacePanel, "DefensiveAmmoText");
            hud.defensiveWeaponImage = image(hud.mainRacePanel, "DefensiveWeaponImage");
            hud.wrongWayImage = image(hud.mainRacePanel, "WrongWayImage");
            hud.rankText = text(hud.mainRacePanel, "RankText");
            hud.lapText = text(hud.mainRacePanel, "LapText");
            hud.scoreInGameText = text(hud.mainRacePanel, "ScoreText");
            // Controls is not stored on the HUD; the local is kept for the InputManager further
            // down.
            GameObject controls = panel(hud.mainRacePanel, "Controls");

            // Only the welcome text is given a starting string; the other texts are created
            // without one.
            hud.welcomeMessageText = text(canvas, "WelcomeText", "Welcome to the race!");
            hud.countdownText = text(canvas, "CountdownText");
            // The fade panel is made as an image, but the HUD keeps its GameObject rather than the
            // Image.
            hud.fadePanel = image(canvas, "FadePanel").gameObject;

            hud.pausePanel = panel(canvas, "PausePanel");
            // Restart here calls reloadCurrenLevelForce, while the end-of-race panels restart
            // through reloadCurrenLevel by way of endButtons.
            button(hud.pausePanel, "ResumeButton", hud.unpauseGame);
            button(hud.pausePanel, "RestartButton", hud.reloadCurrenLevelForce);
            button(hud.pausePanel, "PauseMenuButton", hud.loadMenuScene);
            button(hud.pausePanel, "PauseGarageButton", hud.loadGarage);

            hud.raceCompletePanel = panel(canvas, "RaceCompletePanel");
            hud.rcAttackScorePreviewText = text(hud.raceCompletePanel, "RcAttackText");
            hud.rcArmorScorePreviewText = text(hud.raceCompletePanel, "RcArmorText");
            hud.rcLevelScorePreviewText = text(hud.raceCompletePanel, "RcLevelText");
            hud.rcTotalScorePreviewText = text(hud.raceCompletePanel, "RcTotalText");
            hud.rcButtonsPanel = panel(hud.raceCompletePanel, "RcButtons");
            // Next level on this panel goes through releaseCountersRC; the AI-destroyed panel has
            // its own releaseCountersAD.
            button(hud.rcButtonsPanel, "RcNextLevelButton", hud.releaseCountersRC);
            // The double-reward button is the only button of this panel that the HUD keeps a
            // reference to.
            hud.rcDoubleButton = button(hud.rcButtonsPanel, "RcDoubleRewardButton", hud.rcDoubleReward);
            // Prefix Rc yields RcRestartButton, RcMenuButton and RcGarageButton, placed between
            // the double-reward and rate buttons.
            endButtons(hud, hud.rcButtonsPanel, "Rc");
            button(hud.rcButtonsPanel, "RcRateButton", hud.rateGame);

            hud.raceLostPanel = panel(canvas, "RaceLostPanel");
            endButtons(hud, hud.raceLostPanel, "Lost");

            // This panel and the ones after it pass false as a third argument, where the earlier
            // panels pass none.
            hud.playerDestroyedPanel = panel(canvas, "PlayerDestroyedPanel", false);
            endButtons(hud, hud.playerDestroyedPanel, "Destroyed");

            // Same layout as the race-complete panel, with Ad names and the AD counters and
            // double-reward method.
            hud.aiDestroyedPanel = panel(canvas, "AiDestroyedPanel", false);
            hud.adAttackScorePreviewText = text(hud.aiDestroyedPanel, "AdAttackText");
            hud.adArmorScorePreviewText = text(hud.aiDestroyedPanel, "AdArmorText");
            hud.adLevelScorePreviewText = text(hud.aiDestroyedPanel, "AdLevelText");
            hud.adTotalScorePreviewText = text(hud.aiDestroyedPanel, "AdTotalText");
            hud.adButtonsPanel = panel(hud.aiDestroyedPanel, "AdButtons");
            button(hud.adButtonsPanel, "AdNextLevelButton", hud.releaseCountersAD);
            hud.adDoubleButton = button(hud.adButtonsPanel, "AdDoubleRewardButton", hud.adDoubleReward);
            endButtons(hud, hud.adButtonsPanel, "Ad");
            button(hud.adButtonsPanel, "AdRateButton", hud.rateGame);

            // The completed tutorial offers only the way back to the menu.
            hud.raceCompleteTutorialPanel = panel(canvas, "TutorialCompletePanel", false);
            button(hud.raceCompleteTutorialPanel, "TutorialCompleteMenuButton", hud.loadMenuScene);
            hud.raceFailedTutorialPanel = panel(canvas, "TutorialFailedPanel", false);
            endButtons(hud, hud.raceFailedTutorialPanel, "TutorialFailed");
            // Like the pause panel, but without the garage button.
            hud.pauseTutorialPanel = panel(canvas, "TutorialPausePanel", false);
            button(hud.pauseTutorialPanel, "TutorialResumeButton", hud.unpauseGame);
            button(hud.pauseTutorialPanel, "TutorialRestartButton", hud.reloadCurrenLevelForce);
            button(hud.pauseTutorialPanel, "TutorialPauseMenuButton", hud.loadMenuScene);

            InputManager input = root("InputManager").AddComponent<InputManager>();
            // The controls panel built under the main race panel becomes the InputManager's root
            // controls object.
            input.rootControlsObject = controls;

            RacingManager racing = root("RacingManager").AddComponent<RacingManager>();
            // aiCars is a GameSetup field, handed over as it stands at the time the scene is
            // built.
            racing.aiCars = aiCars;
        }

        /// <summary>
        /// Restart, menu and garage, as each end-of-race panel offers them.
        /// </summary>
        private static void endButtons(HUDManager _hud, GameObject _panel, string _prefix)
        {
            // Names join the prefix to a fixed suffix: prefix Lost gives LostRestartButton,
            // LostMenuButton and LostGarageButton.
            button(_panel, _prefix + "RestartButton", _hud.reloadCurrenLevel);
            button(_panel, _prefix + "MenuButton", _hud.loadMenuScene);
            button(_panel, _prefix + "GarageButton", _hud.loadGarage);
        }
    }
}
