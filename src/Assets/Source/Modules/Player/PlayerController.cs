namespace Assets.Source.Modules.Player
{
    using UnityEngine;

    /// <summary>
    /// Marks the player's car; CarsSystemMenu switches it off and on with the car's other race
    /// parts.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
    }
}
