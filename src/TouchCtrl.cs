using UnityEngine;

/// <summary>
/// The player's touch control. ManagerStartScript only enables and disables it.
/// </summary>
public class TouchCtrl : MonoBehaviour
{
}
