using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;

namespace Assets.Source.Modules.Car {
    /// <summary>
    /// Trigger zone that raises the speed cap of cars tagged "AI" and pushes them forward while
    /// they stay inside.
    /// </summary>
    public class CarAccelZone : MonoBehaviour {

        public float accelPower;
        public float maxCarSpeed;

        /// <summary>
        /// The pre-zone cap is sampled once per zone, from the first AI car below maxCarSpeed.
        /// Every car that leaves gets that value back, or 10 if no sample was ever taken.
        /// </summary>
        bool isMaxSpeedSampled;
        float originalMaxSpeed = 10;
        
        public void OnTriggerStay ( Collider other ) {
            if ( other.tag == "AI" ) {
                // Looks for the controller on the collider's root object. A car tagged "AI"
                // without one would throw here.
                CarAiController _car = other.transform.root.GetComponent<CarAiController>();
                if ( _car.getCurrentSpeed () < maxCarSpeed) {
                    if ( !isMaxSpeedSampled ) {
                        isMaxSpeedSampled = true;
                        originalMaxSpeed = _car.getMaxSpeed();
                    }
                    _car.setIsBraking (false);
                    _car.setMaxSpeed (maxCarSpeed);
                    _car.applyExternalAcceleration (accelPower);
                } else {
                    _car.setIsBraking (false);
                }
            }
        }
        public void OnTriggerExit ( Collider other ) {
            if ( other.tag == "AI" ) {
                CarAiController _car = other.transform.root.GetComponent<CarAiController> ();
                _car.setIsBraking (false);
                _car.setMaxSpeed (originalMaxSpeed);
            }
        }
    }
}
