/*
 * Keeps references to the four driveable car prefabs and their menu counterparts, plus a per-car
 * upgrade list (carDataUpgrades) that is persisted to "CarsData.dat" under
 * Application.persistentDataPath. initData leads to loadData, which reads that file into the
 * list's entries in place; if anything throws, createSaveFile builds a CarsDataContainer from each
 * prefab's CarData defaults, writes it and reads it back. Purchase events raised through
 * EventManager change one entry in the list, and the whole list is then written out again. Between
 * the list and the file, cars are matched by enum value, never by list position.
 */
using Assets.Source.Modules.Car;
using Assets.Source.Modules.DataHandling;
using Assets.Source.Modules.HUD;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Modules.AssetsHandling
{
	/// <summary>
	/// As a ScriptableObject asset, its field values (including carDataUpgrades) live on the asset
	/// itself, and the handlers below are tied to the asset's enable/disable lifecycle rather than
	/// to a scene object.
	/// </summary>
	public class CarsDataAssets : ScriptableObject, 
		Source.Core.IData, ISave
	{
		/// <summary>
		/// These four prefabs feed getAllCars, which returns them in the order jeep, van, pickUp,
		/// racer; the default-building methods read each one's CarController.carData.
		/// </summary>
		[Header ("ALL CARS")]
		public GameObject jeep;
		public GameObject van;
		public GameObject racer;
		public GameObject pickUp;
		/// <summary>
		/// Same four cars as used in menus; getMenuCars returns them in the matching jeep, van,
		/// pickUp, racer order.
		/// </summary>
		[Header ("MENU CARS")]
		public GameObject jeepMenu;
		public GameObject vanMenu;
		public GameObject pickUpMenu;
		public GameObject racerMenu;
		[Header ("PLAYER CURRENT CAR")]
		public CarController playerCurrentCar;
		[ShowOnlyAttribute] public CarData.CAR carType;
		[Space(5)]
		[Header ("INITIAL PLAYER CAR STATS")]
		public int playerCarTorque = 100;
		public int playerCarBreakTorque = 300;
		[SerializeField]
		[Space(5)]
		public List<CarsDataUpgrades> carDataUpgrades = new List<CarsDataUpgrades>();
		
		/// <summary>
		/// Every subscription here is undone in OnDisable, so disabling and re-enabling the asset
		/// does not leave a handler attached twice and a purchase is handled once.
		/// </summary>
		public void OnEnable ()
		{
			Source.Core.EventManager.onPurchasedStatsEvent += updateCarSpecification;
			Source.Core.EventManager.onPurchasedCarEvent += unlockCar;
		}
    
		public void OnDisable ()
		{
			Source.Core.EventManager.onPurchasedStatsEvent -= updateCarSpecification;
			Source.Core.EventManager.onPurchasedCarEvent -= unlockCar;
		}
		
		/// <summary>
		/// Entry point for whoever initialises data; it only delegates to loadData, so after it
		/// returns carDataUpgrades reflects either the saved file or freshly written defaults.
		/// </summary>
		public void initData ()
		{
			loadData ();
		}
    
		public void setPlayerCurrentCar (CarController _car)
		{
			this.playerCurrentCar = _car;
		}
    
		/// <summary>
		/// Reads through playerCurrentCar, so a car must have been assigned first.
		/// </summary>
		public GameObject getPlayerCurrentCar ()
		{
			return this.playerCurrentCar.gameObject;
		}
    
		/// <summary>
		/// Walks the four cars from getAllCars (rebuilt on each check) and compares GameObject
		/// names exactly; the first match's CarController is returned, and null comes back when no
		/// name matches.
		/// </summary>
		public CarController retrieveCarByName (string _name)
		{
			for (int i = 0; i < getAllCars ().Length; i++)
			{
				GameObject c = getAllCars () [i].gameObject;
				if (c.name == _name)
					return c.GetComponent<CarController> ();
			}
			return null;
		}
		
		public GameObject[] getAllCars ()
		{
			// A new array is built on every call, so callers may modify the returned array without
			// touching the asset fields.
			GameObject[] cars = new GameObject[]{
				jeep, 
				van, 
				pickUp, 
				racer
			};
			return cars;
		}
    
		public GameObject[] getMenuCars ()
		{
			GameObject[] cars = new GameObject[]{
				jeepMenu,
				vanMenu, 
				pickUpMenu,
				racerMenu
			};
			return cars;
		}

		/// <summary>
		/// Builds a container from the prefabs' default CarData values rather than from
		/// carDataUpgrades, so any purchased upgrades held in memory are not part of what it
		/// writes.
		/// </summary>
		public void saveToFileDefaultUpgrades ()
		{
			CarsDataContainer data = new CarsDataContainer();
       
			//load all cars and get their data and pass into container class
			CarController[] cars = new CarController[4];
			for (int i = 0; i < getAllCars().Length; i++) {
				cars [i] = getAllCars () [i].GetComponent<CarController> ();
			}
			// One pass per car type: each loop picks the prefab whose CarData.CAR matches and
			// copies its unlock state and four default upgrade levels into that car's fields in
			// the container.
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.RACER) {
					data.Racer_isUnlocked = cars [i].carData.getUnlockState ();
					data.Racer_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Racer_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Racer_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Racer_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.VAN) {
					data.Van_isUnlocked = cars [i].carData.getUnlockState ();
					data.Van_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Van_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Van_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Van_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.PICKUP) {
					data.Pickup_isUnlocked = cars [i].carData.getUnlockState ();
					data.Pickup_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Pickup_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Pickup_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Pickup_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.JEEP) {
					data.Jeep_isUnlocked = cars [i].carData.getUnlockState ();
					data.Jeep_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Jeep_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Jeep_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Jeep_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
       
			// fileName already starts with a slash, so Format simply appends it; for a
			// persistentDataPath of "P" the result is "P/CarsData.dat". The read and the other
			// writes build the same path.
			string fileName = "/CarsData.dat";
			string filePath = Application.persistentDataPath;
			string combinedPath = string.Format("{0}{1}", filePath, fileName);
			DataSerializer.WriteToBinaryFile<CarsDataContainer> (combinedPath, data, allowOverWrite: false);

			Debug.Log ("SAVED: Cars Data [default].");
		}
		
		/// <summary>
		/// Copies prefab defaults into the asset's own list instead of a file. Pairing is by index:
		/// entry i is updated only when the prefab at getAllCars index i has the same numeric car
		/// value, so with list order jeep, van, pickUp, racer all four match, and any entry out of
		/// that order is left untouched.
		/// </summary>
		public void storeStartingUpgradesInAsset ()
		{
			//load all cars and get their data and pass into container class
			CarController[] cars = new CarController[4];
			for (int i = 0; i < getAllCars().Length; i++) {
				cars [i] = getAllCars () [i].GetComponent<CarController> ();
			}

			for (int i = 0; i < cars.Length; i++) {
				// CarData.CAR and CarsDataUpgrades.CAR are separate enums, so they are compared
				// through their integer values; this needs both enums to number the cars the same
				// way.
				if ((int)cars [i].carData.car == (int)this.carDataUpgrades [i].car) {
					carDataUpgrades [i].isUnlocked = cars [i].carData.getUnlockState ();
					carDataUpgrades [i].carArmorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					carDataUpgrades [i].carTopSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					carDataUpgrades [i].carAccelerationUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					carDataUpgrades [i].carBrakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
		}
		
		/// <summary>
		/// For the entire car upgrades, apply the saved data on file as upgrades.
		/// </summary>
		public void readUpgradesFromFileAndApply (List<CarsDataUpgrades> _sourceCarsDataUpgrades)
		{
			string fileName = "/CarsData.dat";
			string filePath = Application.persistentDataPath;
			string combinedPath = string.Format("{0}{1}", filePath, fileName);
			// Whatever ReadFromBinaryFile throws (for example when the file cannot be read)
			// propagates to the caller; loadData relies on this to decide when to create the file.
			CarsDataContainer data = DataSerializer.ReadFromBinaryFile<CarsDataContainer> (combinedPath);
       
			//modify _sourceCarsDataUpgrades (for each car) so it has the preexisting upgrades... link existing data from data.car to _targetCarDataUpg.car so it has accurage data
			for (int i = 0; i < _sourceCarsDataUpgrades.Count; i++) {
				//for each car, check if matching data
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.JEEP) {
					_sourceCarsDataUpgrades [i].setIsUnlocked (data.Jeep_isUnlocked);
					_sourceCarsDataUpgrades [i].setCarTopSpeedUpgrade (data.Jeep_topSpeedUpgrade);
					_sourceCarsDataUpgrades [i].setCarAccelUpgrade (data.Jeep_accelUpgrade);
					_sourceCarsDataUpgrades [i].setCarArmorUpgrade (data.Jeep_armorUpgrade);
					_sourceCarsDataUpgrades [i].setCarBrakingUpgrade (data.Jeep_brakingUpgrade);
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.VAN) {
					_sourceCarsDataUpgrades [i].setIsUnlocked (data.Van_isUnlocked);
					_sourceCarsDataUpgrades [i].setCarTopSpeedUpgrade (data.Van_topSpeedUpgrade);
					_sourceCarsDataUpgrades [i].setCarAccelUpgrade (data.Van_accelUpgrade);
					_sourceCarsDataUpgrades [i].setCarArmorUpgrade (data.Van_armorUpgrade);
					_sourceCarsDataUpgrades [i].setCarBrakingUpgrade (data.Van_brakingUpgrade);
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.PICKUP) {
					_sourceCarsDataUpgrades [i].setIsUnlocked (data.Pickup_isUnlocked);
					_sourceCarsDataUpgrades [i].setCarTopSpeedUpgrade (data.Pickup_topSpeedUpgrade);
					_sourceCarsDataUpgrades [i].setCarAccelUpgrade (data.Pickup_accelUpgrade);
					_sourceCarsDataUpgrades [i].setCarArmorUpgrade (data.Pickup_armorUpgrade);
					_sourceCarsDataUpgrades [i].setCarBrakingUpgrade (data.Pickup_brakingUpgrade);
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.RACER) {
					_sourceCarsDataUpgrades [i].setIsUnlocked (data.Racer_isUnlocked);
					_sourceCarsDataUpgrades [i].setCarTopSpeedUpgrade (data.Racer_topSpeedUpgrade);
					_sourceCarsDataUpgrades [i].setCarAccelUpgrade (data.Racer_accelUpgrade);
					_sourceCarsDataUpgrades [i].setCarArmorUpgrade (data.Racer_armorUpgrade);
					_sourceCarsDataUpgrades [i].setCarBrakingUpgrade (data.Racer_brakingUpgrade);
				}
			}
		}
		
		/// <summary>
		/// For the entire car upgrades, save the current upgrades to the data file.
		/// </summary>
		public void saveChangedUpgradesInDataFile (List<CarsDataUpgrades> _sourceCarsDataUpgrades)
		{
			// Starts from a fresh container, so a car type with no entry in the list is written
			// with whatever values CarsDataContainer holds when newly created, not with its
			// previously saved values.
			CarsDataContainer data = new CarsDataContainer();

			// For each car the last matching entry wins; for example, two JEEP entries leave the
			// second one's values in the Jeep fields.
			for (int i = 0; i < _sourceCarsDataUpgrades.Count; i++)
			{
				//for each car, check if matching data
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.JEEP)
				{
					data.Jeep_isUnlocked = _sourceCarsDataUpgrades [i].getIsUnlocked ();
					data.Jeep_topSpeedUpgrade = _sourceCarsDataUpgrades [i].getCarTopSpeedUpgrade ();
					data.Jeep_armorUpgrade = _sourceCarsDataUpgrades [i].getCarArmorUpgrade ();
					data.Jeep_accelUpgrade = _sourceCarsDataUpgrades [i].getCarAccelUpgrade ();
					data.Jeep_brakingUpgrade = _sourceCarsDataUpgrades [i].getCarBrakingUpgrade ();
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.VAN)
				{
					data.Van_isUnlocked = _sourceCarsDataUpgrades [i].getIsUnlocked ();
					data.Van_topSpeedUpgrade = _sourceCarsDataUpgrades [i].getCarTopSpeedUpgrade ();
					data.Van_armorUpgrade = _sourceCarsDataUpgrades [i].getCarArmorUpgrade ();
					data.Van_accelUpgrade = _sourceCarsDataUpgrades [i].getCarAccelUpgrade ();
					data.Van_brakingUpgrade = _sourceCarsDataUpgrades [i].getCarBrakingUpgrade ();
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.PICKUP)
				{
					data.Pickup_isUnlocked = _sourceCarsDataUpgrades [i].getIsUnlocked ();
					data.Pickup_topSpeedUpgrade = _sourceCarsDataUpgrades [i].getCarTopSpeedUpgrade ();
					data.Pickup_armorUpgrade = _sourceCarsDataUpgrades [i].getCarArmorUpgrade ();
					data.Pickup_accelUpgrade = _sourceCarsDataUpgrades [i].getCarAccelUpgrade ();
					data.Pickup_brakingUpgrade = _sourceCarsDataUpgrades [i].getCarBrakingUpgrade ();
				}
           
				if (_sourceCarsDataUpgrades [i].car == CarsDataUpgrades.CAR.RACER)
				{
					data.Racer_isUnlocked = _sourceCarsDataUpgrades [i].getIsUnlocked ();
					data.Racer_topSpeedUpgrade = _sourceCarsDataUpgrades [i].getCarTopSpeedUpgrade ();
					data.Racer_armorUpgrade = _sourceCarsDataUpgrades [i].getCarArmorUpgrade ();
					data.Racer_accelUpgrade = _sourceCarsDataUpgrades [i].getCarAccelUpgrade ();
					data.Racer_brakingUpgrade = _sourceCarsDataUpgrades [i].getCarBrakingUpgrade ();
				}
			}
       
			string fileName = "/CarsData.dat";
			string filePath = Application.persistentDataPath;
			string combinedPath = string.Format("{0}{1}", filePath, fileName);
			DataSerializer.WriteToBinaryFile<CarsDataContainer> (combinedPath, data, allowOverWrite: false);

			Debug.Log ("SAVED: Cars Data.");
		}
		
		/// <summary>
		/// Handler for the car-purchase event: it marks every entry with the same numeric car value
		/// as unlocked, then rewrites the whole list to the file, even when no entry matched.
		/// </summary>
		public void unlockCar (CarData.CAR _car)
		{
			for (int i = 0; i < carDataUpgrades.Count; i++) {
				if ((int)carDataUpgrades [i].car == (int)_car) {
					carDataUpgrades [i].setIsUnlocked (_val: true);
					Debug.Log ("Cars Asset: unlock updated... car: " + carDataUpgrades [i].car);
				}
			}
			this.saveChangedUpgradesInDataFile (carDataUpgrades);
		}
		
		/// <summary>
		/// Handler for the stat-purchase event: for the matching car it calls the add method for
		/// the one purchased stat, and a stat type outside these four cases changes nothing.
		/// Afterwards the full list is saved so the file stays in step with memory.
		/// </summary>
		public void updateCarSpecification (CarData.CAR _carType, PurchaseCarUpgradeButton.CAR_STATS_TYPE carStatsType)
		{
			for (int i = 0; i < carDataUpgrades.Count; i++) {
				if ((int)carDataUpgrades [i].car == (int)_carType) {
					switch (carStatsType) {
					case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE:
						carDataUpgrades [i].addCarArmorUpgrade ();
						break;
					case PurchaseCarUpgradeButton.CAR_STATS_TYPE.TOP_SPEED_UPGRADE:
						carDataUpgrades [i].addCarTopSpeedUpgrade ();
						break;
					case PurchaseCarUpgradeButton.CAR_STATS_TYPE.ACCEL_UPGRADE:
						carDataUpgrades [i].addCarAccelUpgrade ();
						break;
					case PurchaseCarUpgradeButton.CAR_STATS_TYPE.BRAKING_UPGRADE:
						carDataUpgrades [i].addCarBrakingUpgrade ();
						break;
					}
				}
			}
			this.saveChangedUpgradesInDataFile (carDataUpgrades);
		}
		
		/// <summary>
		/// Runs when loading fails: writes prefab defaults to the file, calls
		/// saveToFileDefaultUpgrades (which builds and writes the same defaults again), then reads
		/// the file back into carDataUpgrades so the in-memory list matches what was stored.
		/// </summary>
		public void createSaveFile ()
		{
			CarsDataContainer data = new CarsDataContainer();
       
			//load all cars and get their data and pass into container class
			CarController[] cars = new CarController[4];
			for (int i = 0; i < getAllCars().Length; i++) {
				cars [i] = getAllCars () [i].GetComponent<CarController> ();
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.RACER) {
					data.Racer_isUnlocked = cars [i].carData.getUnlockState ();
					data.Racer_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Racer_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Racer_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Racer_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.VAN) {
					data.Van_isUnlocked = cars [i].carData.getUnlockState ();
					data.Van_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Van_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Van_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Van_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.PICKUP) {
					data.Pickup_isUnlocked = cars [i].carData.getUnlockState ();
					data.Pickup_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Pickup_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Pickup_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Pickup_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
			for (int i = 0; i < cars.Length; i++) {
				if (cars [i].carData.car == CarData.CAR.JEEP) {
					data.Jeep_isUnlocked = cars [i].carData.getUnlockState ();
					data.Jeep_topSpeedUpgrade = cars [i].carData.getDefaultTopSpeedUpgrade ();
					data.Jeep_armorUpgrade = cars [i].carData.getDefaultArmorUpgrade ();
					data.Jeep_accelUpgrade = cars [i].carData.getDefaultAccelUpgrade ();
					data.Jeep_brakingUpgrade = cars [i].carData.getDefaultBrakingUpgrade ();
				}
			}
       
			string fileName = "/CarsData.dat";
			string filePath = Application.persistentDataPath;
			string combinedPath = string.Format("{0}{1}", filePath, fileName);
			DataSerializer.WriteToBinaryFile<CarsDataContainer> (combinedPath, data, allowOverWrite: false);

			saveToFileDefaultUpgrades ();
			// Reading back through the same path as loadData means a second failure here
			// propagates to loadData's catch block, which does not catch it.
			readUpgradesFromFileAndApply (carDataUpgrades);
		}
		
		public void loadData ()
		{
			// A successful read logs LOADED; any exception from reading or applying is caught
			// without inspecting it and treated as a missing save, so a present but unreadable
			// file also leads to createSaveFile.
			try {
				readUpgradesFromFileAndApply (carDataUpgrades);
				Debug.Log ("LOADED: Cars Data.");

			} catch (Exception) {
				createSaveFile ();
				Debug.Log ("CREATED: Cars Data.");
			}
		}
		
		/// <summary>
		/// Writes the current in-memory list; the purchase handlers already save after each change,
		/// so this covers changes made elsewhere to carDataUpgrades.
		/// </summary>
		public void saveData ()
		{
			this.saveChangedUpgradesInDataFile (carDataUpgrades);
		}
	}
}
