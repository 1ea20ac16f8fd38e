/*
 * Speeds up AI cars inside a trigger. While an AI-tagged collider stays in the zone and its car is
 * below maxCarSpeed, the zone clears braking, lifts the car's cap to maxCarSpeed and pushes it
 * with accelPower. When the car leaves, the cap recorded on first entry is restored and forgotten.
 */
using System.Collections.Generic;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;

namespace Assets.Source.Modules.Car {
    public class CarAccelZone : MonoBehaviour {

        public float accelPower;
        public float maxCarSpeed;

        /// <summary>
        /// Each AI car's pre-zone cap, sampled when the zone first raises it and given back when
        /// the car leaves; a car the zone never raised keeps its cap.
        /// </summary>
        Dictionary<CarAiController, float> originalMaxSpeeds = new Dictionary<CarAiController, float> ();
        
        /// <summary>
        /// The car is looked up on the collider's root object, so the AI tag can sit on a child
        /// collider. Braking is cleared on every tick, even at or above the limit.
        /// </summary>
        public void OnTriggerStay ( Collider other ) {
            if ( other.tag == "AI" ) {
                CarAiController _car = other.transform.root.GetComponent<CarAiController>();
                if ( _car.getCurrentSpeed () < maxCarSpeed) {
                    // Recording only once keeps later ticks from replacing the stored cap with the
                    // raised one.
                    if ( !originalMaxSpeeds.ContainsKey (_car) ) {
                        originalMaxSpeeds [_car] = _car.getMaxSpeed ();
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
                if ( originalMaxSpeeds.ContainsKey (_car) ) {
                    _car.setMaxSpeed (originalMaxSpeeds [_car]);
                    originalMaxSpeeds.Remove (_car);
                }
            }
        }
    }
}
