using UnityEngine;

/// <summary>
/// Saves the player's position as the checkpoint when run into.
/// </summary>
public class RobloxCheckPoint : MonoBehaviour
{
}
