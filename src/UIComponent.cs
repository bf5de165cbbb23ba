using UnityEngine;

/// <summary>
/// Base of the Quad UI display components (HealthBar).
/// </summary>
public class UIComponent : MonoBehaviour
{
}
