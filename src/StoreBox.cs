/*
 * Runs the store screen. Each power-up button opens a quantity dialog, the life and ad-removal
 * buttons spend coins directly, and the coin pack buttons start a purchase by product ID. Button
 * handlers are wired by method name in Start, so renaming a handler breaks its button. After any
 * coin change, UpdateCoins refreshes the coin label and the amount labels, including when a
 * quantity dialog reports a purchase through the ItemBought message. When coins run short, a
 * message box opens.
 */
using UnityEngine;

#region Class StoreBox

/// <summary>
/// MEMBER VARIABLES
/// </summary>
public partial class StoreBox : MonoBehaviour
{
	public QuadButton btnBomb;
	public QuadButton btnHorizontalClear;
	public QuadButton btnVerticalClear;
	public QuadButton btnMasterBomb;
	public QuadButton btnMagicCandy;
	
	public QuadButton btnSmallCoinsPack;
	public QuadButton btnMediumCoinsPack;
	public QuadButton btnLargeCoinsPack;
	
	public QuadButton btnBuyLife;
	public QuadButton btnRemoveAds;
	
	public tk2dTextMesh txtCoins;
	
	/// <summary>
	/// The pack handlers read entries 0, 1 and 2 by position, so these must stay in small, medium,
	/// large order.
	/// </summary>
	static string[] productsIDs = new string[]{"cp_coins_small_pack", "cp_coins_medium_pack","cp_coins_large_pack","android.test.purchased", "android.test.item_unavailable"};
	
	/// <summary>
	/// Holds the last box opened by ShowMessageBox so OnMessageBoxOKClicked can hide it.
	/// </summary>
	private MessageBox objMessageBox = null;
}
#endregion

#region Class StoreBox

/// <summary>
/// CORE FUNCTIONS
/// </summary>
public partial class StoreBox : MonoBehaviour
{
	void Start()
	{
		btnBomb.SetListenerObject(gameObject);
		btnHorizontalClear.SetListenerObject(gameObject);
		btnVerticalClear.SetListenerObject(gameObject);
		btnMasterBomb.SetListenerObject(gameObject);
		btnMagicCandy.SetListenerObject(gameObject);
		
		btnBuyLife.SetListenerObject(gameObject);
		btnRemoveAds.SetListenerObject(gameObject);
		
		
		btnSmallCoinsPack.SetListenerObject(gameObject);
		btnMediumCoinsPack.SetListenerObject(gameObject);
		btnLargeCoinsPack.SetListenerObject(gameObject);
		
		btnBomb.AddEventListener("OnBomb");
		btnHorizontalClear.AddEventListener("OnHorizontalClear");
		btnVerticalClear.AddEventListener("OnVerticalClear");
		btnMasterBomb.AddEventListener("OnMasterBomb");
		btnMagicCandy.AddEventListener("OnMagicCandy");
		
		btnBuyLife.AddEventListener("onBuyLife");
		btnRemoveAds.AddEventListener("onRemoveAds");
		
		btnSmallCoinsPack.AddEventListener("OnSmallCoinsPack");
		btnMediumCoinsPack.AddEventListener("OnMediumCoinsPack");
		btnLargeCoinsPack.AddEventListener("OnLargeCoinsPack");
		
		// Hides the player info panel while the store is shown.
		PlayerInfoBox.instance.Hide();
		
		UpdateCoins();
		
		// Buttons for things that can't be bought right now start deactivated: ads already hidden,
		// or lives already at the maximum.
		if(PlayerProfile.HideAds)
		{
			btnRemoveAds.Deactivate();
		}
		
		if(PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
		{
			btnBuyLife.Deactivate();
		}
	}
	
	/// <summary>
	/// Refreshes the coin total and the amount label on each power-up button and the life button;
	/// the coin pack and remove-ads buttons have no amount label updated here.
	/// </summary>
	private void UpdateCoins()
	{
		txtCoins.text = PlayerProfile.Coins.ToString();
		txtCoins.Commit();
		
		
		btnBomb.GetComponent<StoreItem>().UpdateAmount();
		btnHorizontalClear.GetComponent<StoreItem>().UpdateAmount();
		btnVerticalClear.GetComponent<StoreItem>().UpdateAmount();
		btnMasterBomb.GetComponent<StoreItem>().UpdateAmount();
		btnMagicCandy.GetComponent<StoreItem>().UpdateAmount();
		
		btnBuyLife.GetComponent<StoreItem>().UpdateAmount();
		
		
	}
}
#endregion

#region Class StoreBox

/// <summary>
/// BUSINESS FUNCTIONS
/// </summary>
public partial class StoreBox : MonoBehaviour
{
	/// <summary>
	/// Each power-up handler only opens the quantity dialog; coins are spent inside that dialog.
	/// </summary>
	void OnHorizontalClear()
	{
		StoreItemBox.Create(PowerupsType.HorizontalClear);		
	}
	
	void OnVerticalClear()
	{
		StoreItemBox.Create(PowerupsType.VerticalClear);
	}
	
	void OnMasterBomb()
	{
		StoreItemBox.Create(PowerupsType.MasterBomb);
	}
	
	void OnBomb()
	{
		StoreItemBox.Create(PowerupsType.Bomb);
	}
	
	void OnMagicCandy()
	{
		StoreItemBox.Create(PowerupsType.MagicCandy);
	}
	
	/// <summary>
	/// Gives one life for buyLifePrice coins; for example, 3 of 5 lives with enough coins becomes
	/// 4. The final check runs after either branch, so the button turns off as soon as the cap is
	/// reached.
	/// </summary>
	void onBuyLife()
	{
		if(PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
		{
			return;
		}
		
		if(PlayerProfile.Coins >= CP_Utility.buyLifePrice)
		{	
			ShowParticleEffect(btnMagicCandy.transform.position);
			
			PlayerProfile.Lifes++;
			PlayerProfile.Coins -= CP_Utility.buyLifePrice;
			
			UpdateCoins();
			PlayerInfoBox.instance.UpdateCoins();
			PlayerInfoBox.instance.UpdateLife();
		}
		else
		{
			ShowMessageBox();
		}
		
		if(PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
		{
			btnBuyLife.Deactivate();
		}
	}
	
	/// <summary>
	/// A one-time purchase: once HideAds is set, the early return and the deactivated button stop
	/// it from being charged again.
	/// </summary>
	void onRemoveAds()
	{
		if(PlayerProfile.HideAds)
		{
			return;
		}
		
		if(PlayerProfile.Coins >= CP_Utility.removeAdsPrice)
		{
			ShowParticleEffect(btnMagicCandy.transform.position);
			
			PlayerProfile.HideAds = true;
			PlayerProfile.Coins -= CP_Utility.removeAdsPrice;
			PlayerInfoBox.instance.UpdateCoins();
			UpdateCoins();
			btnRemoveAds.Deactivate();
		}
		else
		{
			ShowMessageBox();
		}
	}
	
	/// <summary>
	/// Offsets the effect by -500 on z from the given position. Callers run UpdateCoins again after
	/// changing coins, because this call happens before the deduction.
	/// </summary>
	private void ShowParticleEffect(Vector3 pos)
	{
		Vector3 particlePos = pos + new Vector3(0f, 0f, -500f);
			
		Transform fxStarExplosion = PoolManager.Pools["ObjectPool"].Spawn(GameResources.Particle_FireWorkA.transform, particlePos, Quaternion.identity);
		fxStarExplosion.GetComponent<ShurikenParticleController>().StartEmitter(1);
		
		UpdateCoins();
	}
	
	private void ShowMessageBox()
	{
		// Uses OK and cancel buttons, with the OK label set to the store text and the cancel label
		// set to the thanks text.
		objMessageBox = MessageBox.Create(this.gameObject, "Oops", Localisation.instance.GetText("ID_NotEnoughtCoins"), MessageBoxType.OK_CANCEL, 2).GetComponent<MessageBox>();
			
		objMessageBox.SetOKText(Localisation.instance.GetText("ID_Store"));
		objMessageBox.SetCancelText(Localisation.instance.GetText("ID_Thanks"));
	}
	
	void OnMessageBoxOKClicked()
	{
		objMessageBox.Hide();
	}
	
	
}
#endregion

#region Class StoreBox

/// <summary>
/// DELEGATES
/// </summary>
public partial class StoreBox : MonoBehaviour
{
	/// <summary>
	/// Listens only while enabled and stops in OnDisable, so a disabled store gets no ItemBought
	/// calls; the bool payload is ignored.
	/// </summary>
	void OnEnable() {
		Messenger<bool>.AddListener("ItemBought", OnItemBought); 
	}
	
	void OnDisable() {
		Messenger<bool>.RemoveListener("ItemBought",OnItemBought);
	}
	
	void OnItemBought(bool val)
	{
		UpdateCoins();
	}
}
#endregion

#region Class StoreBox

/// <summary>
/// BILLING FUNCTIONS
/// </summary>
public partial class StoreBox : MonoBehaviour
{
	/// <summary>
	/// The pack type is stored in a global before the busy indicator shows and the purchase call
	/// starts; the shown handlers do not add coins themselves.
	/// </summary>
	void OnSmallCoinsPack()
	{
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsSmallPack;
		
		BusyIndicatorBox.instance.Show();
		NorlaNo.PlayRivals.PurchaseItem(productsIDs[0]);
	}
	
	void OnMediumCoinsPack()
	{
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsMediumPack;
		
		BusyIndicatorBox.instance.Show();
		NorlaNo.PlayRivals.PurchaseItem(productsIDs[1]);
	}
	
	void OnLargeCoinsPack()
	{
		GlobalVariables.lastPurchaseType = PurchaseType.CoinsLargePack;
		
		BusyIndicatorBox.instance.Show();
		NorlaNo.PlayRivals.PurchaseItem(productsIDs[2]);
	}
}
#endregion
