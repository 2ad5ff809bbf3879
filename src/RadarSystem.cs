using UnityEngine;

/// <summary>
/// The player's radar. RadarDisable switches it off and on through enabled.
/// </summary>
public class RadarSystem : MonoBehaviour
{
}
