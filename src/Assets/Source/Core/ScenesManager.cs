/*
 * Scene-switching helpers: each method requests a load through Application.LoadLevel, by name, by
 * build index or to one of two loading scenes, then calls DataManager.instance.saveAll() so data
 * is saved on every switch.
 */
namespace Assets.Source.Core
{
    using UnityEngine;

    public class ScenesManager : MonoBehaviour
    {
        public void loadScene(string _sceneName)
        {
            Application.LoadLevel(_sceneName);
            DataManager.instance.saveAll();
        }

        public void loadScene(int _sceneIndex)
        {
            Application.LoadLevel(_sceneIndex);
            DataManager.instance.saveAll();
        }

        public void loadRace()
        {
            Application.LoadLevel("loadingRace");
            DataManager.instance.saveAll();
        }

        public void loadMenu()
        {
            Application.LoadLevel("loadingMenu");
            DataManager.instance.saveAll();
        }
    }   
}
