namespace Assets.Source.Modules.Weapons.Components
{
    using UnityEngine;

    /// <summary>
    /// Turns a menu weapon about its vertical axis, so the shop shows it from every side.
    /// </summary>
    public class WeaponRotateInMenu : MonoBehaviour
    {
        // degrees per second
        public float rotationSpeed = 20.0f;

        public void Update()
        {
            transform.Rotate(0.0f, rotationSpeed * Time.deltaTime, 0.0f);
        }
    }
}
