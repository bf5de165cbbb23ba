using UnityEngine;

/// <summary>
/// Base for in-game menus: Initialise builds and animates in, Destroy animates out, Delete removes
/// the objects and hands over to nextMenu.
/// </summary>
public abstract class InGameMenu : MonoBehaviour
{
    #region Protected Member Variables
    protected bool bActive; //when it's true, the system can response to button clicks
    protected EMenu nextMenu; //Determine what's the next menu after the current one is destroyed
    #endregion

    #region Public Functions
    public abstract void Initialise();
    public abstract void Destroy();
    public abstract void Delete();
    #endregion

    #region Unity Functions
    void Start()
    {

    }
    #endregion

    #region Protected Functions
    /// <summary>
    /// The menu system listens for this message and builds the requested menu.
    /// </summary>
    protected void ChangeToNextMenu(EMenu type)
    {
        Messenger<EMenu>.Invoke("MenuDestroyed", type);
    }
    #endregion
}
