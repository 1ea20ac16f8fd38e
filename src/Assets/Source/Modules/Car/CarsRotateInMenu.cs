namespace Assets.Source.Modules.Car
{
    using UnityEngine;

    /// <summary>
    /// Turns a menu car about its vertical axis, so the garage shows it from every side.
    /// </summary>
    public class CarsRotateInMenu : MonoBehaviour
    {
        // degrees per second
        public float rotationSpeed = 20.0f;

        public void Update()
        {
            transform.Rotate(0.0f, rotationSpeed * Time.deltaTime, 0.0f);
        }
    }
}
