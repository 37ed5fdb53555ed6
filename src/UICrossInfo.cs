using UnityEngine;

/// <summary>
/// Marks the crosshair widget.
/// </summary>
public class UICrossInfo : MonoBehaviour
{
}
