using UnityEngine;

/// <summary>
/// Base menu: Initialise builds and animates in, Destroy animates out, Delete removes objects once
/// the animation ends.
/// </summary>
public abstract class Menu : MonoBehaviour 
{		
	// variable to check if the menu system is activated
	protected bool bActive;
	
	protected EMenu nextMenu;
	
	void Start () 
	{
		
	}

	public abstract void Initialise();
	
	public abstract void Destroy();
	
	public abstract void Delete();
	
	/// <summary>
	/// MenuSystem listens for this and initialises the next menu.
	/// </summary>
	protected void ChangeToNextMenu(EMenu type)
	{
		Messenger<EMenu>.Invoke("MenuDestroyed", type);
	}
}
