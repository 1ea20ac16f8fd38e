/*
 * Loads seven data assets from Resources when the scene wakes and runs initData on each. It keeps
 * the four that also save, so saveAll can write them in one call. The static instance is how other
 * code reaches saveAll, and nothing here saves on its own.
 */
namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using UnityEngine;

    /// <summary>
    /// Loads the data assets and their saves when the scene starts, and saves them all on request.
    /// </summary>
    public class DataManager : MonoBehaviour
    {
        public static DataManager instance;

        private IData[] dataAssets;
        private ISave[] saveAssets;

        public void Awake()
        {
            // Set first so it is in place once Awake ends. initData runs after initAssets because
            // it walks the array that initAssets fills.
            instance = this;
            initAssets();
            initData();
        }

        private void initAssets()
        {
            // Each path must hold an asset of the cast type, or the as-cast yields null and the
            // initData or saveData loop throws on it.
            PersistentDataAssets persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            CarsDataAssets carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
            WeaponsAssets weaponsData = Resources.Load("DataObjects/WeaponsAssetsData") as WeaponsAssets;
            LevelsDataAsset levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;
            InputAssets inputData = Resources.Load("DataObjects/InputAssetsData") as InputAssets;
            GlobalGUIAssets guiData = Resources.Load("DataObjects/GlobalGUIAsset") as GlobalGUIAssets;
            PurchaseDataAsset purchaseData = Resources.Load("DataObjects/PurchaseDataAsset") as PurchaseDataAsset;

            dataAssets = new IData[] { persistentData, carsData, weaponsData, levelsData, inputData, guiData, purchaseData };
            saveAssets = new ISave[] { persistentData, carsData, weaponsData, levelsData };
        }

        private void initData()
        {
            foreach (IData data in dataAssets)
            {
                data.initData();
            }
        }

        public void saveAll()
        {
            foreach (ISave save in saveAssets)
            {
                save.saveData();
            }
        }
    }
}
