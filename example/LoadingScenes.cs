namespace Example
{
    using Assets.Source.Modules.HUD;
    using UnityEngine;

    /// <summary>
    /// The intro loader (first launch: the tutorial race, later: the menu) and the two loading
    /// screens before the menu and the race.
    /// </summary>
    public static partial class GameSetup
    {
        private static void buildIntro()
        {
            loadingScreen("IntroScreen", LoadingSystem.LOAD_TARGET_SCENE.BITCH);
        }

        private static void buildLoadingMenu()
        {
            loadingScreen("LoadingMenuScreen", LoadingSystem.LOAD_TARGET_SCENE.MENU);
        }

        private static void buildLoadingRace()
        {
            loadingScreen("LoadingRaceScreen", LoadingSystem.LOAD_TARGET_SCENE.RACE);
        }

        private static void loadingScreen(string _name, LoadingSystem.LOAD_TARGET_SCENE _target)
        {
            GameObject screen = root(_name);
            screen.AddComponent<Canvas>();
            LoadingSystem loading = screen.AddComponent<LoadingSystem>();
            loading.targetScene = _target;
            loading.imageBackground = image(screen, "Background");
            loading.loadingText = text(screen, "LoadingText", "Loading");
            loading.tipText = text(screen, "TipText");
            loading.overlayImage = image(screen, "Overlay");
            loading.backgroundSprites = loadingBackgrounds;
            loading.titleScreen = titleScreen;
        }
    }
}
