/*
 * Keeps the row of power-up slots in step with the player's stored power-up counts and with which
 * power-up is currently picked. One scene instance is found lazily through a static accessor.
 * Selecting sets one flag and re-runs the visibility check. Each Use method queues an achievement
 * update if that achievement is still locked, decrements the matching count and calls Clear, which
 * deselects every slot, drops all flags and re-runs the check. The check scales a slot up when its
 * count is above zero and down otherwise, then refreshes every slot's amount label.
 */
using UnityEngine;

#region Class PowerupsBox

/// <summary>
/// Handles the Game objects.
/// </summary>
public partial class PowerupsBox : MonoBehaviour
{
	/// <summary>
	/// Slots are indexed by the integer value of PowerupsType in ShowPowerups and HidePowerups, so
	/// the array order must match that enum. Each element also needs a StoreItem component, which
	/// CheckPowerups reads.
	/// </summary>
	public Powerups[]	powerups;
}
#endregion

#region Class PowerupsBox

public partial class PowerupsBox : MonoBehaviour
{
	/// <summary>
	/// Filled on first access to instance and reused after that; the scene is searched again only
	/// while this is null.
	/// </summary>
	private static PowerupsBox s_Instance = null;
	public static PowerupsBox instance {
		get {
			if (s_Instance == null) {
				// If no PowerupsBox exists, a message is logged and null is returned, and the
				// search repeats on every later access until one is found.
				s_Instance = GameObject.FindObjectOfType(typeof(PowerupsBox)) as PowerupsBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an PowerupsBox object. \n You have to have exactly one PowerupsBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clearing the cache on quit means the static field no longer points at this object once the
	/// application ends.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}
}
#endregion

#region Class PowerupsBox

/// <summary>
/// Setters and Getters.
/// </summary>
public partial class PowerupsBox : MonoBehaviour
{
	/// <summary>
	/// Selection flags are set by SelectPowerups and reset together by Clear and DeselectPowerups.
	/// SelectPowerups does not reset the other flags, so more than one can be true at once.
	/// </summary>
	public bool bHorizontalClearSelected { get; set; }
	
	public bool bVerticalClearSelected { get; set; }

	public bool bBombSelected { get; set; }
	
	public bool bMasterBombSelected { get; set; }
	
	public bool bMagicCandySelected { get; set; }
}
#endregion

#region Class PowerupsBox

/// <summary>
/// Unity Calls.
/// </summary>
public partial class PowerupsBox : MonoBehaviour
{
	/// <summary>
	/// Clear runs first, so flags and slot selections start reset. Every slot is then set straight
	/// to a near-zero scale before CheckPowerups runs again, so owned slots tween up from nothing.
	/// </summary>
	void Start()
	{
		Clear();
		
		foreach(Powerups powerup in powerups)
		{
			powerup.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		}
		
		CheckPowerups();
		
		// Spawns the energy ring effect from the shared object pool at a fixed position and starts
		// its emitter.
		Transform fxEnergyRing = PoolManager.Pools["ObjectPool"].Spawn(GameResources.Particle_EnergyRing.transform, new Vector3(0, 0, 100), Quaternion.identity);
		fxEnergyRing.GetComponent<ParticleController>().StartEmitter(2);
	}
}
#endregion

#region Class PowerupsBox

/// <summary>
/// Handles all Events
/// </summary>
public partial class PowerupsBox : MonoBehaviour
{	
	/// <summary>
	/// Sets only the flag for the given type and leaves the others as they are. A type with no case
	/// changes no flag but still refreshes the slots.
	/// </summary>
	public void SelectPowerups(PowerupsType type)
	{
		switch(type)
		{
			case PowerupsType.HorizontalClear:
				bHorizontalClearSelected = true;
				break;
				
			case PowerupsType.VerticalClear:
				bVerticalClearSelected = true;
				break;
				
			case PowerupsType.Bomb:
				bBombSelected = true;
				break;
			
			case PowerupsType.MasterBomb:
				bMasterBombSelected = true;
				break;	
				
			case PowerupsType.MagicCandy:
				bMagicCandySelected = true;
				break;
		}
		
		CheckPowerups();
	}	
	
	/// <summary>
	/// Spending a power-up decrements its count and then calls Clear, whose CheckPowerups hides the
	/// slot once the count reaches zero. For example, a count of 1 becomes 0 and the slot shrinks.
	/// </summary>
	public void UseHorizontalClear()
	{
		// The achievement update is queued only while that achievement is still locked.
		if(!PlayerProfile.IsAchievementUnlocked(AchievementType.HorizontalClear))
		{
			AchievementsManager.instance.AchievementUpdateList.Add(new AchievementInfo(AchievementType.HorizontalClear));	
		}
		
		PlayerProfile.PowerupsHCAmount--;
		Clear();
	}
	
	/// <summary>
	/// Follows the same steps as UseHorizontalClear for its own count and achievement, as do the
	/// three methods after it.
	/// </summary>
	public void UseVerticalClear()
	{
		if(!PlayerProfile.IsAchievementUnlocked(AchievementType.VerticalClear))
		{
			AchievementsManager.instance.AchievementUpdateList.Add(new AchievementInfo(AchievementType.VerticalClear));	
		}
		
		PlayerProfile.PowerupsVCAmount--;
		Clear();
	}
	
	public void UseBomb()
	{
		if(!PlayerProfile.IsAchievementUnlocked(AchievementType.Bomber))
		{
			AchievementsManager.instance.AchievementUpdateList.Add(new AchievementInfo(AchievementType.Bomber));	
		}
		
		PlayerProfile.PowerupsBombsAmount--;
		Clear();
	}
	
	public void UseMasterBomb()
	{
		if(!PlayerProfile.IsAchievementUnlocked(AchievementType.Masterybomber))
		{
			AchievementsManager.instance.AchievementUpdateList.Add(new AchievementInfo(AchievementType.Masterybomber));	
		}
		
		PlayerProfile.PowerupsMasterBombsAmount--;
		Clear();
	}
	
	public void UseMagicCandy()
	{
		if(!PlayerProfile.IsAchievementUnlocked(AchievementType.Magician))
		{
			AchievementsManager.instance.AchievementUpdateList.Add(new AchievementInfo(AchievementType.Magician));	
		}
		
		PlayerProfile.PowerupsMagicCandyAmount--;
		Clear();
	}
}
#endregion

#region Class PowerupsBox

/// <summary>
/// Business Logic.
/// </summary>
public partial class PowerupsBox : MonoBehaviour
{
	/// <summary>
	/// Unlike DeselectPowerups, this also tells each slot to deselect itself and then refreshes
	/// slot visibility and labels.
	/// </summary>
	public void Clear()
	{
		foreach(Powerups powerup in powerups)
		{
			powerup.DeSelectPowerups();
		}
		
		bHorizontalClearSelected 	= false;
		bVerticalClearSelected		= false;
		bBombSelected				= false;
		bMagicCandySelected 		= false;
		bMasterBombSelected 		= false;
		
		CheckPowerups();
	}
	
	/// <summary>
	/// Resets only the five flags; slot visuals, counts and labels are left untouched.
	/// </summary>
	public void DeselectPowerups()
	{
		bHorizontalClearSelected 	= false;
		bVerticalClearSelected		= false;
		bBombSelected				= false;
		bMagicCandySelected 		= false;
		bMasterBombSelected 		= false;
	}
	
	/// <summary>
	/// The choice for each type rests only on its stored count. For example, PowerupsBombsAmount 3
	/// scales the Bomb slot to 0.65, and 0 shrinks it to 0.001.
	/// </summary>
	public void CheckPowerups(bool bShowParticle = false)
	{	
		//Horizontal
		if(PlayerProfile.PowerupsHCAmount > 0)
		{
			ShowPowerups(PowerupsType.HorizontalClear, bShowParticle);
		}
		else
		{
			HidePowerups(PowerupsType.HorizontalClear);
		}	
		
		//Vertical
		if(PlayerProfile.PowerupsVCAmount > 0)
		{
			ShowPowerups(PowerupsType.VerticalClear, bShowParticle);
		}
		else
		{
			HidePowerups(PowerupsType.VerticalClear);
		}	
		
		//Bomb
		if(PlayerProfile.PowerupsBombsAmount > 0)
		{
			ShowPowerups(PowerupsType.Bomb, bShowParticle);
		}
		else
		{
			HidePowerups(PowerupsType.Bomb);
		}
		
		//Master Bomb
		if(PlayerProfile.PowerupsMasterBombsAmount > 0)
		{
			ShowPowerups(PowerupsType.MasterBomb, bShowParticle);
		}
		else
		{
			HidePowerups(PowerupsType.MasterBomb);
		}
		
		//Magic Candy
		if(PlayerProfile.PowerupsMagicCandyAmount > 0)
		{
			ShowPowerups(PowerupsType.MagicCandy, bShowParticle);
		}
		else
		{
			HidePowerups(PowerupsType.MagicCandy);
		}	
		
		// Labels are refreshed on every slot, whether it was just shown or hidden.
		foreach(Powerups powerup in powerups)
		{
			powerup.GetComponent<StoreItem>().UpdateAmount();
		}
	}
	
	/// <summary>
	/// Shrinks every slot with the same tween HidePowerups uses; counts and flags are not touched.
	/// </summary>
	public void HideAllPowerups()
	{
		foreach(Powerups powerup in powerups)
		{
			iTweenUtility.ScaleObjectTo(powerup.gameObject, new Vector3(0.001f, 0.001f, 0.001f), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, (0f));
		}
	}
	
	/// <summary>
	/// Tweens over GlobalVariables.transitionTime with no delay, to the same near-zero scale Start
	/// sets directly.
	/// </summary>
	public void HidePowerups(PowerupsType type)
	{
		iTweenUtility.ScaleObjectTo(powerups[(int)type].gameObject, new Vector3(0.001f, 0.001f, 0.001f), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, (0f));
	}
	
	public void ShowPowerups(PowerupsType type, bool bShowParticle)
	{
		iTweenUtility.ScaleObjectTo(powerups[(int)type].gameObject, new Vector3(0.65f, 0.65f, 0.65f), iTween.EaseType.spring, GlobalVariables.transitionTime, (0f));
	}
}
#endregion
