namespace Assets.Source.Modules.Car
{
    using Assets.Source.Core;
    using Assets.Source.Modules.AssetsHandling;
    using UnityEngine;

    /// <summary>
    /// The player's car. While controllable it drives from InputManager.inputInstance: vertical
    /// is throttle and reverse, horizontal steers, the handbrake stops it. It moves itself each
    /// physics step from its speed and heading.
    /// </summary>
    public class CarController : MonoBehaviour, IControlable
    {
        // Torque is turned into speeds by these factors: torque 100 gives a top speed of 20 and
        // an acceleration of 10 per second, brake torque 300 a braking of 30 per second.
        private const float SPEED_PER_TORQUE = 0.2f;
        private const float ACCEL_PER_TORQUE = 0.1f;
        private const float BRAKING_PER_TORQUE = 0.1f;
        // Each upgrade level adds a tenth of the base value, so level 10 doubles it.
        private const float UPGRADE_GROWTH = 0.1f;
        // Reverse reaches this share of the top speed.
        private const float REVERSE_SHARE = 0.3f;
        // Degrees per second at full lock and top speed; slower cars turn slower.
        private const float STEER_ANGLE = 120.0f;

        public CarData carData;

        public bool isControlable { get; set; }

        private float maxSpeed;
        private float acceleration;
        private float braking;
        private float currentSpeed;

        // the waypoint the car drives to; the one before it is the last it passed
        private int currentWaypoint;
        private WaypointPath path;

        public void Start()
        {
            path = RacingManager.instance.path;
            initSpecs();
        }

        public void FixedUpdate()
        {
            if (!isControlable)
            {
                return;
            }

            drive(InputManager.inputInstance.getVertical(), InputManager.inputInstance.getHorizontal(), InputManager.inputInstance.getHandbrake());

            if (path.isPassed(currentWaypoint, transform.position))
            {
                currentWaypoint = (currentWaypoint + 1) % path.getWaypointsCount();
            }
        }

        /// <summary>
        /// Top speed and acceleration come from the car torque, braking from the brake torque,
        /// each grown with this car's upgrade level.
        /// </summary>
        private void initSpecs()
        {
            CarsDataAssets carsData = Resources.Load("DataObjects/CarsDataAsset") as CarsDataAssets;

            for (int i = 0; i < carsData.carDataUpgrades.Count; i++)
            {
                if ((int)carsData.carDataUpgrades[i].car == (int)carData.car)
                {
                    maxSpeed = carsData.playerCarTorque * SPEED_PER_TORQUE * (1.0f + carsData.carDataUpgrades[i].getCarTopSpeedUpgrade() * UPGRADE_GROWTH);
                    acceleration = carsData.playerCarTorque * ACCEL_PER_TORQUE * (1.0f + carsData.carDataUpgrades[i].getCarAccelUpgrade() * UPGRADE_GROWTH);
                    braking = carsData.playerCarBreakTorque * BRAKING_PER_TORQUE * (1.0f + carsData.carDataUpgrades[i].getCarBrakingUpgrade() * UPGRADE_GROWTH);
                }
            }
        }

        private void drive(float _vertical, float _horizontal, bool _handbrake)
        {
            float targetSpeed = (_vertical > 0.0f) ? maxSpeed * _vertical : maxSpeed * REVERSE_SHARE * _vertical;
            // Pressing against the way the car rolls brakes it, as does the handbrake; otherwise
            // it speeds up to the target, or rolls to a stop at the acceleration rate.
            float rate = (_handbrake || currentSpeed * _vertical < 0.0f) ? braking : acceleration;

            if (_handbrake)
            {
                targetSpeed = 0.0f;
            }

            currentSpeed = Mathf.MoveTowards(currentSpeed, targetSpeed, rate * Time.fixedDeltaTime);

            transform.Rotate(0.0f, _horizontal * STEER_ANGLE * (currentSpeed / maxSpeed) * Time.fixedDeltaTime, 0.0f);
            transform.position += transform.forward * currentSpeed * Time.fixedDeltaTime;
        }

        /// <summary>
        /// Puts the car back on the last waypoint it passed, facing the next, at rest.
        /// </summary>
        public void respawn()
        {
            Transform lastWaypoint = path.getWaypoint(currentWaypoint - 1);
            Transform nextWaypoint = path.getWaypoint(currentWaypoint);

            transform.position = lastWaypoint.position;
            transform.rotation = Quaternion.LookRotation(nextWaypoint.position - lastWaypoint.position);
            currentSpeed = 0.0f;
        }

        public void disableCar()
        {
            currentSpeed = 0.0f;
            isControlable = false;
        }

        public float getCurrentSpeed()
        {
            return currentSpeed;
        }

        public int getCurrentWaypoint()
        {
            return currentWaypoint;
        }

        public GameObject getRacerCar()
        {
            return gameObject;
        }

        public void setMaxSpeed(int _val)
        {
            maxSpeed = _val;
        }

        public int getMaxSpeed()
        {
            return (int)maxSpeed;
        }
    }
}
