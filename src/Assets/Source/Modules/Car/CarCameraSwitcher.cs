namespace Assets.Source.Modules.Car
{
    using UnityEngine;

    /// <summary>
    /// Marks a car's camera switching; CarsSystemMenu switches it off and on with the car's other
    /// race parts.
    /// </summary>
    public class CarCameraSwitcher : MonoBehaviour
    {
    }
}
