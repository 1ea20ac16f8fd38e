using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.Modules.HUD {
    /// <summary>
    /// Coin purchase entry. Awake runs the inherited asset loading and editor refresh, and the
    /// class adds no behaviour of its own.
    /// </summary>
    public class CoinsPurchaseMenu : BasePurchasableItem {
        // Use this for initialization
        public void Awake() {
            initAssets();
            updateEditor();
        }

        // Update is called once per frame
        public void Update() {

        }

    }
}
