using UnityEngine;

/// <summary>
/// Kills the player who runs into it.
/// </summary>
public class RobloxDeathCollider : MonoBehaviour
{
}
