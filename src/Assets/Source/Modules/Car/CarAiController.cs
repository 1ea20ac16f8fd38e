namespace Assets.Source.Modules.Car
{
    using Assets.Source.Core;
    using UnityEngine;

    /// <summary>
    /// An AI car. While controllable it drives along the race path from waypoint to waypoint,
    /// lap after lap, speeding up to its max speed, or slowing down while braking. It moves
    /// itself each physics step from its speed and heading.
    /// </summary>
    public class CarAiController : MonoBehaviour, IControlable
    {
        public float maxSpeed = 18.0f;
        // speed gained and lost per second
        public float acceleration = 8.0f;
        public float braking = 20.0f;
        // degrees per second it turns toward its waypoint
        public float turnSpeed = 180.0f;

        public bool isControlable { get; set; }

        private float currentSpeed;
        private bool isBraking;

        private int currentWaypoint;
        private WaypointPath path;

        public void Start()
        {
            path = RacingManager.instance.path;
        }

        public void FixedUpdate()
        {
            if (!isControlable)
            {
                return;
            }

            if (path.isPassed(currentWaypoint, transform.position))
            {
                currentWaypoint = (currentWaypoint + 1) % path.getWaypointsCount();
            }

            Vector3 direction = path.getWaypoint(currentWaypoint).position - transform.position;
            direction.y = 0.0f;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(direction), turnSpeed * Time.fixedDeltaTime);

            // Above the max speed (after an acceleration zone) it falls back at the acceleration
            // rate.
            if (isBraking)
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, 0.0f, braking * Time.fixedDeltaTime);
            }
            else
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, maxSpeed, acceleration * Time.fixedDeltaTime);
            }

            transform.position += transform.forward * currentSpeed * Time.fixedDeltaTime;
        }

        public void setIsBraking(bool _val)
        {
            isBraking = _val;
        }

        /// <summary>
        /// A push along the car, given each physics step by an acceleration zone, up to the max
        /// speed.
        /// </summary>
        public void applyExternalAcceleration(float _power)
        {
            currentSpeed = Mathf.Min(currentSpeed + _power * Time.fixedDeltaTime, maxSpeed);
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

        public void setMaxSpeed(float _val)
        {
            maxSpeed = _val;
        }

        public int getMaxSpeed()
        {
            return (int)maxSpeed;
        }
    }
}
