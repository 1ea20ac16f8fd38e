namespace Assets.Source.Modules.Spawning
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The starting grid of a track: spawn point 0 is rank 1, 1 is rank 2, and so on.
    /// </summary>
    public class SpawnContianer : MonoBehaviour
    {
        public List<Transform> spawnPoints = new List<Transform>();
    }
}
