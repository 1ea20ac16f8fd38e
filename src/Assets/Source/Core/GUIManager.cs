namespace Assets.Source.Core
{
    using Assets.Source.Modules.HUD;
    using UnityEngine;

    /// <summary>
    /// Menu panels: one is open at a time. Which one opens first is chosen by loadingType, which the
    /// race sets before it loads the menu.
    /// </summary>
    public class GUIManager : MonoBehaviour
    {
        public enum LOADING
        {
            LOADING_MAIN,
            LOADING_SLIDER,
            LOADING_GARAGE
        }

        public static GUIManager instance;
        /// <summary>
        /// Static, so it outlives the race scene that sets it.
        /// </summary>
        public static int loadingType;

        [Header("MENU PANELS")]
        public GameObject mainPanel;
        public GameObject garagePanel;
        public GameObject shopPanel;
        public GameObject coinsPanel;
        public GameObject levelsSliderPanel;
        public GameObject optionsPanel;
        public GameObject profilePanel;

        /// <summary>
        /// The garage shows the chosen car only while car selection runs.
        /// </summary>
        public CarsSystemMenu carsSystemMenu;

        private GameObject openedPanel;
        private GameObject returnPanel;

        //-------------------------------------------------------------------------------------------
        public void Awake()
        {
            instance = this;
        }

        public void Start()
        {
            switch ((LOADING)loadingType)
            {
                case LOADING.LOADING_SLIDER:
                    loadLevelsSliderPanel();
                    break;
                case LOADING.LOADING_GARAGE:
                    loadGaragePanel();
                    break;
                default:
                    loadMainPanel();
                    break;
            }
        }

        //-------------------------------------------------------------------------------------------
        public void loadMainPanel()
        {
            openPanel(mainPanel);
        }

        public void loadGaragePanel()
        {
            openPanel(garagePanel);
        }

        public void loadShopPanel()
        {
            openPanel(shopPanel);
        }

        public void loadLevelsSliderPanel()
        {
            openPanel(levelsSliderPanel);
        }

        public void loadOptionsPanel()
        {
            openPanel(optionsPanel);
        }

        public void loadProfilePanel()
        {
            openPanel(profilePanel);
        }

        public void loadCoinsPanel()
        {
            openPanel(coinsPanel);
        }

        /// <summary>
        /// The coins panel's back button: returns to the panel recorded by updateReturnState.
        /// </summary>
        public void returnFromCoinsPanel()
        {
            openPanel(returnPanel);
        }

        /// <summary>
        /// Records the open panel for the coins panel's back button. Clicks made inside the coins
        /// panel keep the panel recorded before it.
        /// </summary>
        public void updateReturnState()
        {
            if (openedPanel != coinsPanel)
            {
                returnPanel = openedPanel;
            }
        }

        //-------------------------------------------------------------------------------------------
        private void openPanel(GameObject _panel)
        {
            mainPanel.SetActive(_panel == mainPanel);
            garagePanel.SetActive(_panel == garagePanel);
            shopPanel.SetActive(_panel == shopPanel);
            coinsPanel.SetActive(_panel == coinsPanel);
            levelsSliderPanel.SetActive(_panel == levelsSliderPanel);
            optionsPanel.SetActive(_panel == optionsPanel);
            profilePanel.SetActive(_panel == profilePanel);
            openedPanel = _panel;

            if (_panel == garagePanel)
            {
                carsSystemMenu.startCarSelectionMenu();
            }
            else
            {
                carsSystemMenu.stopCarSelectionMenu();
            }
        }
    }
}
