/*
 * Builds the car-selection showroom for a menu. Awake loads the persistent-data and cars-data
 * assets. Start makes one hidden copy of each menu car under carsSelectionParent. While selection
 * is enabled, every Update shows only the car at carsIndex and saves it as the player's car
 * through saveSelectedCar. UI buttons move carsIndex with incrementCar and decrementCar, and
 * switch the display on and off with startCarSelectionMenu and stopCarSelectionMenu.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using Assets.Source.Modules.Levels;
using Assets.Source.Modules.Player;
using Assets.Source.Modules.RacingSystem;
using Assets.Source.Modules.Weapons;
using Assets.Source.Modules.Weapons.Components;
using System;
using UnityEngine;

namespace Assets.Source.Modules.HUD {
    public class CarsSystemMenu : MonoBehaviour {
        public PersistentDataAssets persistentDataAsset;
        public CarsDataAssets carsDataAsset;
        public GameObject currentlyChosenCar;
        public GameObject[] cars;
        /// <summary>
        /// Index into cars of the car that is shown and saved; incrementCar and decrementCar move
        /// it one step at a time.
        /// </summary>
        public byte carsIndex;
        public bool isCarSelectionMenuEnabled;
        public Transform carsSelectionParent;

        // Use this for initialization
        void Awake() {
            initAssets();
        }

        // Use this for initialization
        void Start() {
            spawnCars();
        }

        // Update is called once per frame
        void Update() {
            carsSelection();
        }

        private void initAssets() {
            persistentDataAsset = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            carsDataAsset = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;
        }

        private void spawnCars() {
            byte _counter = 0;
            byte _menuCarslen = (byte)carsDataAsset.getMenuCars().Length;
            cars = new GameObject[_menuCarslen];
            foreach(GameObject _car in carsDataAsset.getMenuCars()) {
                // Each copy is placed at the parent's position and rotation. It keeps the prefab's
                // name rather than Unity's "(Clone)" name, because saveSelectedCar looks the car
                // up by that name.
                cars[_counter] = Instantiate(_car, carsSelectionParent.position, carsSelectionParent.rotation) as GameObject;
                cars[_counter].name = _car.name;
                cars[_counter].AddComponent<CarsRotateInMenu>();
                cars[_counter].transform.parent = carsSelectionParent;
                cars[_counter].SetActive(false);
                _counter++;
            }
        }

        private void carsSelection() {
            if(isCarSelectionMenuEnabled == true) {
                if(cars.Length > 0) {
                    // While enabled, each frame activates and saves the car at carsIndex and
                    // deactivates every other car, so one car is visible; with 3 cars and
                    // carsIndex 1, cars 0 and 2 end up inactive.
                    for(int i = 0; i < cars.Length; i++) {
                        cars[carsIndex].SetActive(true);
                        currentlyChosenCar = cars[carsIndex];
                        saveSelectedCar();

                        if(i != carsIndex) {
                            cars[i].SetActive(false);
                        }
                    }
                }
            }else {
                // Disabling hides the car at carsIndex each frame; other cars keep whatever state
                // they had.
                if(cars.Length > 0) {
                    for(int i = 0; i < cars.Length; i++) {
                        cars[carsIndex].SetActive(false);
                    }
                }
            }
        }

        public void incrementCar() {
            byte _len = (byte)cars.Length;
            // The last valid index is Length - 1, so with 4 cars carsIndex stops rising at 3.
            byte _maxIndex = (byte)(_len - 1);
            if(carsIndex < _maxIndex) {
                carsIndex++;
            }
        }

        public void decrementCar() {
            byte _lessIndex = 0;
            if(carsIndex > _lessIndex) {
                carsIndex--;
            }
        }

        public void startCarSelectionMenu() {
            isCarSelectionMenuEnabled = true;
        }

        public void stopCarSelectionMenu() {
            isCarSelectionMenuEnabled = false;
        }

        /// <summary>
        /// Turns a car into a static display model: it disables the driving, statistics,
        /// race-tracking, camera-switch and player-input scripts, turns off gravity, and hides the
        /// weapon-system and rear-camera children. attachComponents reverses each step, and both
        /// expect every component to be present.
        /// </summary>
        private void detachComponents(GameObject _target) {
            _target.GetComponent<CarController>().enabled = false;
            _target.GetComponent<Statistics>().enabled = false;
            _target.GetComponent<RacingTracker>().enabled = false;
            _target.GetComponent<CarCameraSwitcher>().enabled = false;
            _target.GetComponent<PlayerController>().enabled = false;
            _target.GetComponent<Rigidbody>().useGravity = false;
            _target.transform.GetComponentInChildren<WeaponSystemController>().gameObject.SetActive(false);
            _target.transform.GetComponentInChildren<CarRearCamera>().gameObject.SetActive(false);
        }

        private void attachComponents(GameObject _target) {
            _target.GetComponent<CarController>().enabled = true;
            _target.GetComponent<Statistics>().enabled = true;
            _target.GetComponent<RacingTracker>().enabled = true;
            _target.GetComponent<CarCameraSwitcher>().enabled = true;
            _target.GetComponent<PlayerController>().enabled = true;
            _target.GetComponent<Rigidbody>().useGravity = true;
            _target.transform.GetComponentInChildren<WeaponSystemController>().gameObject.SetActive(true);
            _target.transform.GetComponentInChildren<CarRearCamera>().gameObject.SetActive(true);
        }

        public void saveSelectedCar() {
            GameObject _tempGameObj = currentlyChosenCar;
            CarController _tempCarController;
            string _tempCarName;
            // Trim removes any leading and trailing '_' and 'M' characters, so a menu car named
            // "Racer_M" becomes "Racer", the name passed to retrieveCarByName.
            _tempCarName = _tempGameObj.name.Trim(new char[] { '_', 'M' });
            _tempCarController = carsDataAsset.retrieveCarByName(_tempCarName);
            // The looked-up controller goes into the cars-data asset, and its game object into the
            // persistent-data asset.
            carsDataAsset.setPlayerCurrentCar(_tempCarController);

            persistentDataAsset.setPlayerCurrentCar(_tempCarController.gameObject);
        }

    }
}
