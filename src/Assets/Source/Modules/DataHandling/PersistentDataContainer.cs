/*
 * Serializable player save record: name, coin and star totals, and the chosen controls type.
 */
using System;
using Assets.Source.Modules.AssetsHandling;

namespace Assets.Source.Modules.DataHandling
{
    [Serializable]
    public class PersistentDataContainer
    {
        public string playerName;

        public int coinsAmount;

        public int starsAmount;

        public PersistentDataAssets.CONTROLS controlsType;
    }
}
