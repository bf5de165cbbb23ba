using UnityEngine;

/// <summary>
/// A Unity GUI password field of the Quad UI kit, placed like TextBox.
/// </summary>
public class PasswordField : TextBox
{
}
