using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the object named "Spawner". PowerUpDecider clears the list when its pickup goes.
/// </summary>
public class SpawnerPowerUps : MonoBehaviour
{
    public List<GameObject> spawnedPowerUps = new List<GameObject>();
}
