/*
 * Contract exposing a car's read-write control flag, waypoint progress, float speed and an integer
 * maximum speed that can be read and set.
 */
using UnityEngine;

namespace Assets.Source.Modules.Car
{
    public interface IControlable
    {
        bool isControlable { get; set; }
        int getCurrentWaypoint();
        GameObject getRacerCar();
        void disableCar();
        float getCurrentSpeed();
        void setMaxSpeed( int val );
        int getMaxSpeed();
    }
}
