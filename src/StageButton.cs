/*
 * Sets up one level button in the stage list, showing its number, a lock icon and up to three
 * stars. Clicking an unlocked button sends a StageSelected message with the level index.
 */
using UnityEngine;

#region Class StageButton

/// <summary>
/// Member variables.
/// </summary>
public partial class StageButton : MonoBehaviour
{
	public GameObject[]	StarsFull;
	public GameObject[]	StarsEmpty;
	public GameObject	Icon_Locked;
	
	private QuadButton button;
	
	private int curLevel;
	
	private bool	bLocked = true;
}
#endregion

#region Class StageButton

/// <summary>
/// Unity Calls.
/// </summary>
public partial class StageButton : MonoBehaviour
{
	void Awake()
	{
		button = GetComponent<QuadButton>();
		
		// The button calls onClicked on this object by name, so that method's name must match this
		// string.
		button.SetListenerObject(gameObject);
		button.AddEventListener("onClicked");
	}
}
#endregion

#region Class StageButton

/// <summary>
/// Business Logic.
/// </summary>
public partial class StageButton : MonoBehaviour
{
	public void Initialise(int curLevel)
	{		
		int playerLevelStars = PlayerProfile.GetLevelStars(curLevel);
		
		this.curLevel = curLevel;
		
		button.Text = (this.curLevel + 1).ToString();
		
		// curLevel is zero-based, so index 0 is labelled "1". A level is unlocked when the
		// profile's current level is at least this index; for example, CurLevel 4 unlocks indices
		// 0 to 4.
		if(PlayerProfile.CurLevel >= curLevel)
		{
			bLocked = false;
			Icon_Locked.renderer.enabled = false;
		}
		else
		{
			bLocked = true;
			Icon_Locked.renderer.enabled = true;
			
			button.Deactivate();
		}
		
		// Stars fill from the left: 2 stars shows full at 0 and 1 and empty at 2. StarsFull and
		// StarsEmpty each need at least three entries.
		for(int i = 0; i < 3; i++)
		{
			if(playerLevelStars > i)
			{
				StarsFull[i].renderer.enabled = true;
				StarsEmpty[i].renderer.enabled = false;
			}
			else
			{
				StarsFull[i].renderer.enabled = false;
				StarsEmpty[i].renderer.enabled = true;
			}
		}
	}
	
	void onClicked()
	{
		if(curLevel >= PlayerProfile.prefMaxLevel)
			return;
		
		if(bLocked == false)
		{
			Messenger<int>.Invoke("StageSelected", curLevel);
		}
	}
}
#endregion
