namespace Assets.Source.Modules.Car
{
    using UnityEngine;

    /// <summary>
    /// Marks the car's rear camera child; CarsSystemMenu deactivates and activates its object with
    /// the car's other race parts.
    /// </summary>
    public class CarRearCamera : MonoBehaviour
    {
    }
}
