/*
 * Sets up and runs one race scene. Awake loads the persistent and level data assets. Start reads
 * the player car, waypoint path and spawn container, applies the lap count, start rank and racer
 * count from LevelsManager, spawns the cars and cameras, collects each racer's control interface
 * and tracker, and starts a countdown coroutine that finally hands control to the cars. A
 * RacingInfo component on the same object receives the trackers once and is then updated every
 * frame, while a pause flag is written to Time.timeScale each frame.
 */
namespace Assets.Source.Core
{
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using Assets.Source.Modules.RacingSystem;
    using Assets.Source.Modules.Spawning;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class RacingManager : MonoBehaviour
    {       
        // Singleton
        public static RacingManager instance;

        [Header("Race event")]
        public bool isRace;
        [HideInInspector]
        public int racersAmount;

        [Header("Race settings")]
        public int playerSpawnRank = 1;
        public byte lapsAmount = 2;

        [Header("Player")]
        public GameObject playerCar;

        [Header("AI")]
        [Space(5)]
        public GameObject[] aiCars;

        [Header("Spawning")]
        [Space(5)]
        public SpawnContianer spawnContainer;

        [Header("Waypoints")]
        [Space(5)]
        public WaypointPath path;
        [Space(5)]

        // car controlers for start countdown
        private List<IControlable> controlableRacers;

        // instaces of playerCar and playerCamera, so we can destroy it at the end of the race
        [HideInInspector]
        public GameObject playerCarInstance;
        [HideInInspector]
        public GameObject playerCameraInstance;
        private GameObject miniMapCameraInstance;

        // game controls
        private GameObject[] racersCarsObjects;
        /// <summary>
        /// Parallel to controlableRacers: index i holds the RacingTracker of racer i's car; null
        /// when no racers were found.
        /// </summary>
        private RacingTracker[] carTrackers;

        /// <summary>
        /// Toggled by setPaused and applied to Time.timeScale on the next Update.
        /// </summary>
        private bool isPaused;

        // name given to the spawned player car
        public string playerCarName = "Bigallo";

        private PersistentDataAssets persistentData;
        private LevelsDataAsset levelsData;

        // ------------------------------

        // Awake stuff

        // ------------------------------

        public void Awake()
        {
            instance = this;
            // Assets are loaded in Awake so that initObjects can read the player car from
            // persistentData when Start runs.
            intAssets();
        }

        // ------------------------------

        // Start stuff

        // ------------------------------

        public void Start()
        {
            // Order matters here. initObjects must fill playerCar, path and spawnContainer before
            // startRace spawns from them, and createRacerInfoObject needs the carTrackers that
            // startRace gathers. Path and spawns are built in the Awake of WaypointsManager and
            // SpawnsManager, and Unity runs every scene Awake before any Start.
            initObjects();
            startRace();
            createRacerInfoObject();
        }

        public void Update()
        {
            // Pause is re-applied every frame, so a setPaused call takes effect within one frame;
            // Update still runs at timeScale 0, which lets the game unpause.
            updatePauseRace();
            // Relies on the RacingInfo component that Start adds.
            updateRacingInfo();
        }
        
        private void initObjects()
        {
            playerCar = getPlayerCarFromAsset();

            path = getPathFromManager();

            spawnContainer = getSpawnsFromManager();

            // Only logs; an empty aiCars array does not stop the race setup.
            if (aiCars.Length < 1)
            {
                Debug.Log("AI Cars are not assigned");
            }
        }

        private void intAssets()
        {
            persistentData = Resources.Load("DataObjects/PersistentData") as PersistentDataAssets;
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset;

        }

        private void startRace()
        {
            // set data for race
            setLapsAmount(LevelsManager.instance.getLapsCount());
            setPlayerStartRank(LevelsManager.instance.getPlayerStartRank());

            // we set Race / Practice here
            setIsRace(true);

            // Must run before spawnCars: it activates the first N spawn points, and spawnCars
            // skips inactive ones.
            setAmountOfRacers(LevelsManager.instance.getRacersCount());

            spawnCars(spawnContainer);

            // Needs playerCarInstance from spawnCars as the follow target.
            spawnPlayerCamera();
            spawnMiniMapCamera();

            // Collected after spawning so the object searches see the new cars; carTrackers is
            // built from this list, so these two calls keep this order.
            controlableRacers = getAllRacers();
            carTrackers = getCarTrackers();

            StartCoroutine(startCountdown(3, 2));
        }

        /// <summary>
        /// Drives the start sequence over several frames: a welcome message for _preCount seconds,
        /// a HUD fade of about one second, then a per-second countdown, after which the cars become
        /// controllable. With (3, 2): wait 2 s, fade, show 3, then sound and 2, 1, 0 at one-second
        /// steps, so roughly 6 s pass before control. WaitForSeconds and Time.deltaTime both follow
        /// Time.timeScale, so pausing halts the sequence.
        /// </summary>
        private IEnumerator startCountdown(int _count, int _preCount)
        {
            int countVal = _count;
            int preCountVal = _preCount;
            float fadeVal = 1.0f;
            // zero out countdown msg
            HUDManager.instance.displayCountdown(0, false);          
            // display welcome msg        
            HUDManager.instance.displayWelcomeMsg(true);

            // wait for preCount seconds
            while (preCountVal > 0)
            {
                yield return new WaitForSeconds(1);
                preCountVal--;
            }

            // remove welcome msg
            HUDManager.instance.displayWelcomeMsg(false);

            // next after precount we fade in the HUD colors frame by frame
            while (fadeVal > 0)
            {
                // fadeVal starts at 1, so the fade lasts about one second of scaled time whatever
                // the frame rate; the last value passed may be slightly below 0.
                fadeVal -= Time.deltaTime;
                HUDManager.instance.fadeIn(fadeVal);
                yield return null;
            }

            // start coundown animation
            HUDManager.instance.displayCountdown(countVal, true);
            
            while (countVal > 0)
            {
                // The sound plays once per remaining second, three times for a count of 3, each
                // before the shown number drops.
                AudioManager.instance.spawnCountdownSoundRace();
                yield return new WaitForSeconds(1);
                countVal--;
                HUDManager.instance.displayCountdown(countVal, true);               
            }

            // enable car controllers for all racers
            provideControlToCars(controlableRacers);

            // hide count down
            HUDManager.instance.displayCountdown(0, false);
        }

        /// <summary>
        /// Walks spawn points by index, and only active points get a car. Index playerSpawnRank - 1
        /// gets the player car (rank is 1-based, so rank 3 gives index 2); every other active point
        /// gets a randomly chosen AI prefab named after its index. If the rank is above the racer
        /// count, that point is inactive and no player car is created.
        /// </summary>
        private void spawnCars(SpawnContianer _spawnContainer)
        {
            for (int i = 0; i < _spawnContainer.spawnPoints.Count; i++)
            {
                Transform spawnPoint = _spawnContainer.spawnPoints[i];

                if (spawnPoint.gameObject.activeSelf)
                {
                    if (i == playerSpawnRank - 1)
                    {
                        this.playerCarInstance = Instantiate(this.playerCar, spawnPoint.position, spawnPoint.rotation) as GameObject;
                        this.playerCarInstance.name = this.playerCarName;
                    }
                    else
                    {
                        // The int overload of Random.Range excludes the upper bound, so indices 0
                        // to Length - 1 can be picked, with repeats allowed.
                        int aiCarIndex = UnityEngine.Random.Range(0, aiCars.Length);
                        GameObject aiCar = Instantiate(aiCars[aiCarIndex], spawnPoint.position, spawnPoint.rotation) as GameObject;
                        aiCar.name = "aiCar_" + i.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the racer list in two passes: first unique car GameObjects (AI controllers, then
        /// the one CarController Unity finds), then each object's IControlable component, again
        /// without duplicates. The object check keeps a car carrying both controller types from
        /// counting twice. FindObjectsOfType returns only active objects.
        /// </summary>
        private List<IControlable> getAllRacers()
        {
            CarAiController[] aiCars = (CarAiController[])FindObjectsOfType(typeof(CarAiController));
            CarController playerCar = (CarController)FindObjectOfType(typeof(CarController));

            List<GameObject> carsObjectsList = new List<GameObject>();

            for (int i = 0; i < aiCars.Length; i++)
            {
                if (!carsObjectsList.Contains(aiCars[i].gameObject))
                {
                    carsObjectsList.Add(aiCars[i].gameObject);
                }
            }

            if (playerCar != null)
            {
                if (!carsObjectsList.Contains(playerCar.gameObject))
                {
                    carsObjectsList.Add(playerCar.gameObject);
                }
            }

            List<IControlable> racersIcontrolableInterfaces = new List<IControlable>();
                
            foreach (GameObject racer in carsObjectsList)
            {
                // GetComponent(Type) returns a Component, and Unity's implicit bool conversion
                // makes this a null check.
                if (racer.GetComponent(typeof(IControlable)))
                {
                    if (!racersIcontrolableInterfaces.Contains((IControlable)racer.GetComponent(typeof(IControlable))))
                    {
                        racersIcontrolableInterfaces.Add((IControlable)racer.GetComponent(typeof(IControlable)));
                    }                    
                }                     
            }

            return racersIcontrolableInterfaces;
        }

        private void provideControlToCars(List<IControlable> _targetCars)
        {
            // Sets isControlable on every collected racer; its only call is at the end of
            // startCountdown.
            foreach (var racer in _targetCars)
            {
                (racer).isControlable = true;
            }
        }

        private void debugStuff()
        {
            foreach (var racer in controlableRacers)
            {
                Debug.Log(racer.isControlable);
            }
        }

        // INIT Race settings from UI

        private void setAmountOfRacers(int _amount)
        {
            // Activates the first _amount spawn points and deactivates the rest; for example, 6
            // points and _amount 4 leave indices 0-3 active. An _amount above the point count
            // activates them all.
            for (int i = 0; i < spawnContainer.spawnPoints.Count; i++)
            {
                if (i < _amount)
                {                    
                    spawnContainer.spawnPoints[i].gameObject.SetActive(true);
                }
                else
                {                    
                    spawnContainer.spawnPoints[i].gameObject.SetActive(false);
                }
            }
        }

        private void setLapsAmount(int _amount)
        {
            // The unchecked int-to-byte cast keeps only the low 8 bits, so 256 would become 0.
            lapsAmount = (byte)_amount;
        }

        private void setPlayerStartRank(int _amount)
        {
            playerSpawnRank = _amount;
        }

        private void createRacerInfoObject()
        {
            // RacingInfo is added only if missing, so a component already on the object is reused;
            // it then gets the tracker array and its length.
            if (!this.gameObject.GetComponent<RacingInfo>())
            {
                this.gameObject.AddComponent(typeof(RacingInfo));
            }

            this.GetComponent<RacingInfo>().initRacingInfo(carTrackers, carTrackers.Count());
            
        }

        private void updateRacingInfo()
        {
            this.GetComponent<RacingInfo>().updateRacingInfo();
        }

        /// <summary>
        /// Maps each racer, in controlableRacers order, to the RacingTracker on the car returned by
        /// getRacerCar; GetComponent yields null for a car without one. Returns null when no racers
        /// were found.
        /// </summary>
        private RacingTracker[] getCarTrackers()
        {
            if (controlableRacers.Count > 0)
            {
                GameObject[] targetRacers = new GameObject[controlableRacers.Count];
                RacingTracker[] targetTrackers = new RacingTracker[controlableRacers.Count];

                for (int i = 0; i < controlableRacers.Count; i++)
                {
                    targetRacers[i] = controlableRacers[i].getRacerCar();
                    targetTrackers[i] = targetRacers[i].GetComponent<RacingTracker>();
                }

                return targetTrackers;
            }

            return null;           
        }

        public void updatePauseRace()
        {
            // Written every frame rather than only on toggle, so any other change to timeScale is
            // overridden while this manager runs.
            Time.timeScale = (isPaused == true) ? 0.0f : 1.0f;
        }      

        public void setPaused()
        {
            isPaused = !isPaused;
        }

        public bool getPaused()
        {
            return isPaused;
        }

        /// <summary>
        /// Builds the chase camera in code: a Camera with SmoothFollow tracking the spawned player
        /// car, a 0.1-185 clip range, a looping AudioSource and the AudioListener. It must run
        /// after spawnCars, since it reads playerCarInstance.transform.
        /// </summary>
        public void spawnPlayerCamera()
        {
            playerCameraInstance = new GameObject("PlayerCamera");
            playerCameraInstance.AddComponent(typeof(Camera));
            playerCameraInstance.AddComponent(typeof(UnityStandardAssets.Utility.SmoothFollow));
            playerCameraInstance.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().setTarget(playerCarInstance.transform);
            playerCameraInstance.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().setValues(2.1f, 0.8f, 4.0f, 4.0f);
            playerCameraInstance.GetComponent<Camera>().farClipPlane = 185.0f;
            playerCameraInstance.GetComponent<Camera>().nearClipPlane = 0.1f;
            playerCameraInstance.AddComponent(typeof(AudioSource));
            playerCameraInstance.GetComponent<AudioSource>().loop = true;
            playerCameraInstance.AddComponent(typeof(AudioListener));            
        }

        /// <summary>
        /// Adds an orthographic top-down minimap camera. Placed at height 110 and pitched 90
        /// degrees to look straight down, it renders only layer 14 (1 &lt;&lt; 14) and clears depth
        /// only, so it draws over the main view. orthographicSize 100 is the half height, so it
        /// covers 200 units vertically, and the far plane of 200 reaches down to y = -90. Its
        /// viewport starts 57% across and 56% up the screen.
        /// </summary>
        public void spawnMiniMapCamera()
        {
            miniMapCameraInstance = new GameObject("MiniMapCamera");
            Camera cameraOrtho = miniMapCameraInstance.AddComponent<Camera>();
            cameraOrtho.orthographic = true;
            cameraOrtho.transform.position = new Vector3(0.0f, 110.0f, 0.0f);
            cameraOrtho.transform.rotation = Quaternion.Euler(new Vector3(90.0f, 90.0f, 0.0f));
            cameraOrtho.clearFlags = CameraClearFlags.Depth;
            cameraOrtho.cullingMask = 1 << 14;
            cameraOrtho.orthographicSize = 100.0f;
            cameraOrtho.nearClipPlane = 1.0f;
            cameraOrtho.farClipPlane = 200.0f;
            cameraOrtho.rect = new Rect(0.57f, 0.56f, 1.0f, 0.35f);
        }

        public void destroyPlayer()
        {
            if (Input.GetKeyDown(KeyCode.O))
            {
            }
        }

        public bool getIsRace()
        {
            return isRace;
        }

        public void setIsRace(bool _val)
        {
            isRace = _val;
        }

        public GameObject getPlayerCarFromAsset()
        {
            return persistentData.getPlayerCurrentCar();
        }

        public WaypointPath getPathFromManager()
        {
            // Returns the path WaypointsManager instantiated in its own Awake.
            return WaypointsManager.instance.getCurrentPath();
        }

        public SpawnContianer getSpawnsFromManager()
        {
            return SpawnsManager.instance.getCurrentSpawns();
        }
    }
}
