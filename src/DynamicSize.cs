using UnityEngine;

public class DynamicSize : MonoBehaviour
{
    /// <summary>
    /// Scales the movers' speed. It stays 1 until something sets it.
    /// </summary>
    public static float multiplier = 1f;
}
