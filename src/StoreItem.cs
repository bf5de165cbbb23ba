/*
 * Shows the stored count for one power-up, or for lives, on a text label. The label is set on
 * Start and whenever another component calls UpdateAmount.
 */
using UnityEngine;

/// <summary>
/// UpdateAmount matches these values by name rather than number, so this order need not match
/// PowerupsType.
/// </summary>
public enum StoreItemType
{
	HorizontalClear = 0,
	VerticalClear,
	MasterBomb,
	Bomb,
	MagicCandy,
	Life
}

public class StoreItem : MonoBehaviour
{
	public StoreItemType type;
	public tk2dTextMesh txtAmount;
	
	void Start()
	{
		UpdateAmount();
	}
	
	public void UpdateAmount()
	{
		switch(type)
		{
			case StoreItemType.Bomb:
				txtAmount.text = PlayerProfile.PowerupsBombsAmount.ToString();
				break;
				
			case StoreItemType.HorizontalClear:
				txtAmount.text = PlayerProfile.PowerupsHCAmount.ToString();
				break;
				
			case StoreItemType.MagicCandy:
				txtAmount.text = PlayerProfile.PowerupsMagicCandyAmount.ToString();
				break;
				
			case StoreItemType.MasterBomb:
				txtAmount.text = PlayerProfile.PowerupsMasterBombsAmount.ToString();
				break;
				
			case StoreItemType.VerticalClear:
				txtAmount.text = PlayerProfile.PowerupsVCAmount.ToString();
				break;
				
			case StoreItemType.Life:
				txtAmount.text = PlayerProfile.Lifes.ToString();
				break;
		}	
		
		// A type with no case leaves the text unchanged but still commits it.
		if(txtAmount != null)
		{
			txtAmount.Commit();
		}
	}
}
