/*
 * A quantity dialog for buying one power-up type with coins. Create instantiates the prefab and
 * calls Initialise, which stores the type, looks up the unit price, spawns that power-up's icon
 * under IconSpawnPoint and shows its description. Plus and minus change the quantity, which never
 * goes below 1, and each change recomputes the total. Buying re-checks the total against the
 * player's coins, adds the quantity to the matching count, deducts the coins, sends ItemBought and
 * destroys the dialog. With too few coins, a message box opens instead.
 */
using UnityEngine;

#region Class Main
public partial class StoreItemBox : MonoBehaviour
{
	public Transform IconSpawnPoint;
	
	public QuadButton	btnMinus;
	public QuadButton	btnPlus;
	
	public QuadButton	btnBuy;
	public QuadButton	btnClose;
	
	public tk2dTextMesh	txtDesc;
	public tk2dTextMesh	txtCost;
	public tk2dTextMesh	txtAmount;
	
	
	/// <summary>
	/// The chosen quantity, starting at 1 and never set below 1.
	/// </summary>
	private int curAmount = 1;
	
	/// <summary>
	/// UpdatePrices sets both of these to the total; Initialise briefly sets price to the unit
	/// price.
	/// </summary>
	private int price 		= 0;
	private int curPrice	= 0;
	
	private PowerupsType type;
	
	private MessageBox objMessageBox;
}
#endregion

#region GameController
public partial class StoreItemBox : MonoBehaviour
{
	public static void Create(PowerupsType type)
	{
		// Initialise runs right after Instantiate, before this object's Start. Start's later reset
		// of amount and prices therefore overrides the values Initialise computed, although the
		// labels keep showing them.
		StoreItemBox obj = ((GameObject)Instantiate(MenuResources.StoreItemBox)).GetComponent<StoreItemBox>();
		obj.Initialise(type);
	}
}
#endregion

#region Monobehaviour
public partial class StoreItemBox : MonoBehaviour
{
	void Start()
	{
		curAmount 	= 1;
		price 		= 0;
		curPrice	= 0;
		
		btnMinus.SetListenerObject(gameObject);
		btnPlus.SetListenerObject(gameObject);
		btnBuy.SetListenerObject(gameObject);
		btnClose.SetListenerObject(gameObject);
		
		btnBuy.AddEventListener("onBuy");
		btnPlus.AddEventListener("onPlus");
		btnMinus.AddEventListener("onMinus");
		btnClose.AddEventListener("onClose");
	}
	
}
#endregion


#region Main
public partial class StoreItemBox : MonoBehaviour
{
	public void Initialise(PowerupsType type)
	{
		this.type = type;
		// candyPrices is indexed by the PowerupsType value, so its order must match that enum.
		price = CP_Utility.candyPrices[(int)type];
		
		print("Price per item : " + price);
		
		GameObject toSpawn = null;
		string strDesc = string.Empty;
		
		switch(type)
		{
			case PowerupsType.Bomb:
				strDesc = Localisation.instance.GetText("ID_Desc_Bomb");
				toSpawn = MenuResources.Icons[(int)IconType.Icon_Bomb];
				break;
				
			case PowerupsType.HorizontalClear:
				strDesc = Localisation.instance.GetText("ID_Desc_HorizontalClear");
				toSpawn = MenuResources.Icons[(int)IconType.Icon_HorizontalClear];
				break;
				
			case PowerupsType.MagicCandy:
				strDesc = Localisation.instance.GetText("ID_Desc_MagicCandy");
				toSpawn = MenuResources.Icons[(int)IconType.Icon_MagicCandy];
				break;
				
			case PowerupsType.MasterBomb:
				strDesc = Localisation.instance.GetText("ID_Desc_MasterBomb");
				toSpawn = MenuResources.Icons[(int)IconType.Icon_MasterBomb];
				break;
				
			case PowerupsType.VerticalClear:
				strDesc = Localisation.instance.GetText("ID_Desc_VerticalClear");
				toSpawn = MenuResources.Icons[(int)IconType.Icon_VerticalClear];
				break;
		}
		
		GameObject obj = (GameObject)Instantiate(toSpawn, IconSpawnPoint.position, Quaternion.identity);
		// Parenting the icon to the spawn point makes it move with that point.
		obj.transform.parent = IconSpawnPoint;
		
		
		txtDesc.text = strDesc;
		txtDesc.Commit();
		
		UpdatePrices();
	}
	
}
#endregion

#region EventListeners
public partial class StoreItemBox : MonoBehaviour
{
	void onBuy()
	{
		// Recomputed first because Start zeroes curPrice after Initialise. This way the check uses
		// quantity times unit price; for example, 3 at 50 needs 150 coins.
		UpdatePrices();
		
		if(PlayerProfile.Coins >= curPrice)
		{
			//Give amount of powerups
			switch(type)
			{
				case PowerupsType.Bomb:
					PlayerProfile.PowerupsBombsAmount 		+= curAmount;
					break;
					
				case PowerupsType.HorizontalClear:
					PlayerProfile.PowerupsHCAmount 			+= curAmount;
					break;
					
				case PowerupsType.MagicCandy:
					PlayerProfile.PowerupsMagicCandyAmount 	+= curAmount;
					break;
					
				case PowerupsType.MasterBomb:
					PlayerProfile.PowerupsMasterBombsAmount += curAmount;
					break;
					
				case PowerupsType.VerticalClear:
					PlayerProfile.PowerupsVCAmount 			+= curAmount;
					break;
			}
			
			PlayerProfile.Coins -= curPrice;
			
			
			//Update Values
			Messenger<bool>.Invoke("ItemBought", true);
			
			Destroy(gameObject);
		}
		else
		{
			ShowMessageBox();
		}
	}
	
	void onPlus()
	{
		curAmount++;
		UpdatePrices();
	}
	
	void onMinus()
	{	
		// Decrements, then clamps, so pressing minus at 1 leaves the quantity at 1.
		curAmount--;
		
		if(curAmount <= 1)
		{
			curAmount = 1;
		}
		
		UpdatePrices();
	}
	
	void onClose()
	{
		Destroy(gameObject);
	}
	
	void OnMessageBoxOKClicked()
	{
		objMessageBox.Hide();
	}
}
#endregion

#region Functions
public partial class StoreItemBox : MonoBehaviour
{
	void UpdatePrices()
	{
		// The total comes from the unit price table each time, not from the price field, which
		// this line overwrites with the total. For example, a unit price of 20 and an amount of 4
		// gives 80 in both fields.
		curPrice = price = CP_Utility.candyPrices[(int)type] * curAmount;
		
		print("curPrice : " + price);
		print("curAmount : " + curAmount);
		
		txtAmount.text = curAmount.ToString();
		txtCost.text = curPrice.ToString();
		
		txtAmount.Commit();
		txtCost.Commit();
	}
	
	private void ShowMessageBox()
	{
		objMessageBox = MessageBox.Create(this.gameObject, "Oops", Localisation.instance.GetText("ID_NotEnoughtCoins"), MessageBoxType.OK_CANCEL, 2).GetComponent<MessageBox>();
			
		objMessageBox.SetOKText(Localisation.instance.GetText("ID_Store"));
		objMessageBox.SetCancelText(Localisation.instance.GetText("ID_Thanks"));
	}
}
#endregion
