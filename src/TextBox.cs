using UnityEngine;

/// <summary>
/// A Unity GUI text field of the Quad UI kit. It moves like DropdownList; the prefab gives its size.
/// </summary>
public class TextBox : DropdownList
{
	public float txtBoxWidth;
	public float txtBoxHeight;
}
