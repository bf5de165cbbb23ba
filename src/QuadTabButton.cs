using UnityEngine;

/// <summary>
/// A tab of a Quad UI tab bar: a QuadButton placed on the tab prefab.
/// </summary>
public class QuadTabButton : QuadButton
{
}
