/*
 * Loads the shop's UI and sale-item prefabs from Resources into static fields during Awake, so any
 * code can read them afterwards without holding this component. Awake runs three loaders, buttons
 * then icons then HUD; each builds paths from a fixed folder prefix plus the field's own name and
 * hands every result to CheckObject, which only logs a missing prefab. A field whose asset is
 * absent stays null, and the failure surfaces wherever it is later instantiated. A second instance
 * would reload and overwrite the same static fields.
 */
using UnityEngine;

public class ShopMenuResources : MonoBehaviour  {

	// Used to Store Actual Object - Set by script during Awake()
	public static GameObject Comingsoon;
	/// <summary>
	/// Set by LoadButtons from the ShopButtons prefab folder.
	/// </summary>
	public static GameObject btnSubMenu;
	
	/// <summary>
	/// Seven bundle prefabs, one per tank; LoadIcons loads each from the SaleItems folder under the
	/// identical name.
	/// </summary>
	public static GameObject Bundle_MedievalHeavyTank;
	public static GameObject Bundle_MedievalMediumTank;
	public static GameObject Bundle_WoodenTank;
	public static GameObject Bundle_ScifiLightTank;
	public static GameObject Bundle_ScifiMediumTank;
	public static GameObject Bundle_ScifiHeavyTank;	
	public static GameObject Bundle_PirateTank;
	
	/// <summary>
	/// Seven body prefabs from the same folder; the pirate entry below belongs to this group too.
	/// </summary>
	public static GameObject Body_MedievalHeavyTank;
	public static GameObject Body_MedievalMediumTank;
	public static GameObject Body_ScifiHeavyTank;	
	public static GameObject Body_ScifiLightTank;
	public static GameObject Body_ScifiMediumTank;
	public static GameObject Body_WoodenTank;

	public static GameObject Body_PirateTank;

	/// <summary>
	/// Seven turret prefabs, loaded by name from SaleItems like the bundles.
	/// </summary>
	public static GameObject Turret_MedievalHeavyTank;
	public static GameObject Turret_MedievalMediumTank;
	public static GameObject Turret_ScifiHeavyTank;	
	public static GameObject Turret_ScifiMediumTank;
	public static GameObject Turret_ScifiLightTank;
	public static GameObject Turret_WoodenTank;
	public static GameObject Turret_PirateTank;	

	/// <summary>
	/// Seven mortar prefabs for the same tanks, again named exactly as their asset files.
	/// </summary>
	public static GameObject Mortar_MedievalHeavyTank;
	public static GameObject Mortar_MedievalMediumTank;
	public static GameObject Mortar_ScifiHeavyTank;	
	public static GameObject Mortar_ScifiMediumTank;
	public static GameObject Mortar_ScifiLightTank;
	public static GameObject Mortar_WoodenTank;
	public static GameObject Mortar_PirateTank;
	
	/// <summary>
	/// Three special-attack prefabs, loaded with the rest of the sale items.
	/// </summary>
	public static GameObject Special_Armageddon;
	public static GameObject Special_Nuclear;	
	public static GameObject Special_PlaneStrike;
	
	/// <summary>
	/// Seven further sale-item prefabs, same folder and naming rule.
	/// </summary>
	public static GameObject Others_ClanLicense;
	public static GameObject Others_NameChange;
	public static GameObject Others_BulletPack;
	public static GameObject Others_MortarPack;
	public static GameObject Others_MeteorPack;
	public static GameObject Others_NuclearPack;	
	public static GameObject Others_PlaneStrikePack;				
	
	public void Awake() {
		// Order only affects log output, since each loader writes its own fields and none reads
		// another's.
		LoadButtons();
		LoadIcons();
		LoadHUD();
	}
	
	void LoadHUD(){
		// Resources.Load takes a path relative to a Resources folder, without extension; the
		// prefix ends in a slash so names append directly.
		string path = "QuadUIResources/ShopHUD/Prefabs/";
		// The cast passes a null through but throws if the asset at that path is not a GameObject.
		Comingsoon = (GameObject)Resources.Load(path + "Comingsoon");
		CheckObject (Comingsoon, "Comingsoon");
	}
	
	void LoadButtons(){
		string path = "QuadUIResources/ShopButtons/Prefabs/";
		btnSubMenu = (GameObject)Resources.Load(path + "btnSubMenu");

		// Each loader checks its own fields right after loading, so the log groups failures by
		// folder.
		CheckObject (btnSubMenu, "btnSubMenu");
	}
	
	void LoadIcons(){
		string path = "QuadUIResources/SaleItems/Prefabs/";
		// All 38 sale-item loads share one prefix, so moving the folder means changing only this
		// path.
		Bundle_MedievalHeavyTank = (GameObject)Resources.Load(path + "Bundle_MedievalHeavyTank");
		Bundle_MedievalMediumTank = (GameObject)Resources.Load(path + "Bundle_MedievalMediumTank");
		Bundle_WoodenTank = (GameObject)Resources.Load(path + "Bundle_WoodenTank");
		Bundle_ScifiLightTank = (GameObject)Resources.Load(path + "Bundle_ScifiLightTank");
		Bundle_ScifiMediumTank = (GameObject)Resources.Load(path + "Bundle_ScifiMediumTank");
		Bundle_ScifiHeavyTank = (GameObject)Resources.Load(path + "Bundle_ScifiHeavyTank");
		Bundle_PirateTank = (GameObject)Resources.Load(path + "Bundle_PirateTank");
				
		Body_MedievalHeavyTank = (GameObject)Resources.Load(path + "Body_MedievalHeavyTank");
		Body_MedievalMediumTank = (GameObject)Resources.Load(path + "Body_MedievalMediumTank");
		Body_ScifiHeavyTank = (GameObject)Resources.Load(path + "Body_ScifiHeavyTank");	
		Body_ScifiLightTank = (GameObject)Resources.Load(path + "Body_ScifiLightTank");
		Body_ScifiMediumTank = (GameObject)Resources.Load(path + "Body_ScifiMediumTank");
		Body_WoodenTank = (GameObject)Resources.Load(path + "Body_WoodenTank");
		Body_PirateTank = (GameObject)Resources.Load(path + "Body_PirateTank");
		
		Turret_MedievalHeavyTank = (GameObject)Resources.Load(path + "Turret_MedievalHeavyTank");
		Turret_MedievalMediumTank = (GameObject)Resources.Load(path + "Turret_MedievalMediumTank");
		Turret_ScifiHeavyTank = (GameObject)Resources.Load(path + "Turret_ScifiHeavyTank");	
		Turret_ScifiMediumTank = (GameObject)Resources.Load(path + "Turret_ScifiMediumTank");
		Turret_ScifiLightTank = (GameObject)Resources.Load(path + "Turret_ScifiLightTank");
		Turret_WoodenTank = (GameObject)Resources.Load(path + "Turret_WoodenTank");
		Turret_PirateTank = (GameObject)Resources.Load(path + "Turret_PirateTank");
		
		// Mortar assets reuse the tank names of the body and turret entries, differing only by
		// prefix.
		Mortar_MedievalHeavyTank = (GameObject)Resources.Load(path + "Mortar_MedievalHeavyTank");
		Mortar_MedievalMediumTank = (GameObject)Resources.Load(path + "Mortar_MedievalMediumTank");
		Mortar_ScifiHeavyTank = (GameObject)Resources.Load(path + "Mortar_ScifiHeavyTank");	
		Mortar_ScifiMediumTank = (GameObject)Resources.Load(path + "Mortar_ScifiMediumTank");
		Mortar_ScifiLightTank = (GameObject)Resources.Load(path + "Mortar_ScifiLightTank");
		Mortar_WoodenTank = (GameObject)Resources.Load(path + "Mortar_WoodenTank");
		Mortar_PirateTank = (GameObject)Resources.Load(path + "Mortar_PirateTank");
		
		Special_Armageddon = (GameObject)Resources.Load(path + "Special_Armageddon");
		Special_Nuclear = (GameObject)Resources.Load(path + "Special_Nuclear");	
		Special_PlaneStrike = (GameObject)Resources.Load(path + "Special_PlaneStrike");
		
		Others_ClanLicense = (GameObject)Resources.Load(path + "Others_ClanLicense");
		Others_NameChange = (GameObject)Resources.Load(path + "Others_NameChange");
		Others_BulletPack = (GameObject)Resources.Load(path + "Others_BulletPack");
		Others_MortarPack = (GameObject)Resources.Load(path + "Others_MortarPack");
		Others_MeteorPack = (GameObject)Resources.Load(path + "Others_MeteorPack");
		Others_NuclearPack = (GameObject)Resources.Load(path + "Others_NuclearPack");	
		Others_PlaneStrikePack = (GameObject)Resources.Load(path + "Others_PlaneStrikePack");				


		// Checks run only after every load; a missing asset logs but stops neither the remaining
		// loads nor checks.
		CheckObject (Bundle_MedievalHeavyTank, "Bundle_MedievalHeavyTank");
		CheckObject (Bundle_MedievalMediumTank, "Bundle_MedievalMediumTank");			
		CheckObject (Bundle_ScifiHeavyTank, "Bundle_ScifiHeavyTank");		
		CheckObject (Bundle_ScifiLightTank, "Bundle_ScifiLightTank");			
		CheckObject (Bundle_ScifiMediumTank, "Bundle_ScifiMediumTank");			
		CheckObject (Bundle_WoodenTank, "Bundle_WoodenTank");			
		CheckObject (Bundle_PirateTank, "Bundle_PirateTank");			
		
		CheckObject (Body_MedievalHeavyTank, "Body_MedievalHeavyTank");
		CheckObject (Body_MedievalMediumTank, "Body_MedievalMediumTank");			
		CheckObject (Body_ScifiHeavyTank, "Body_ScifiHeavyTank");		
		CheckObject (Body_ScifiLightTank, "Body_ScifiLightTank");			
		CheckObject (Body_ScifiMediumTank, "Body_ScifiMediumTank");			
		CheckObject (Body_WoodenTank, "Body_WoodenTank");			
		CheckObject (Body_PirateTank, "Body_PirateTank");			

		
		CheckObject (Turret_MedievalHeavyTank, "Turret_MedievalHeavyTank");
		CheckObject (Turret_MedievalMediumTank, "Turret_MedievalMediumTank");			
		CheckObject (Turret_ScifiHeavyTank, "Turret_ScifiHeavyTank");		
		CheckObject (Turret_ScifiMediumTank, "Turret_ScifiMediumTank");			
		CheckObject (Turret_ScifiLightTank, "Turret_ScifiLightTank");			
		CheckObject (Turret_WoodenTank, "Turret_WoodenTank");			
		CheckObject (Turret_PirateTank, "Turret_PirateTank");			

		CheckObject (Mortar_MedievalHeavyTank, "Mortar_MedievalHeavyTank");
		CheckObject (Mortar_MedievalMediumTank, "Mortar_MedievalMediumTank");			
		CheckObject (Mortar_ScifiHeavyTank, "Mortar_ScifiHeavyTank");		
		CheckObject (Mortar_ScifiMediumTank, "Mortar_ScifiMediumTank");			
		CheckObject (Mortar_ScifiLightTank, "Mortar_ScifiLightTank");			
		CheckObject (Mortar_WoodenTank, "Mortar_WoodenTank");			
		CheckObject (Mortar_PirateTank, "Mortar_PirateTank");			

		CheckObject (Special_Armageddon, "Special_Armageddon");
		CheckObject (Special_Nuclear, "Special_Nuclear");			
		CheckObject (Special_PlaneStrike, "Special_PlaneStrike");			

		CheckObject (Others_ClanLicense, "Others_ClanLicense");
		CheckObject (Others_NameChange, "Others_NameChange");
		CheckObject (Others_BulletPack, "Others_BulletPack");
		CheckObject (Others_MortarPack, "Others_MortarPack");
		CheckObject (Others_MeteorPack, "Others_MeteorPack");
		CheckObject (Others_NuclearPack, "Others_NuclearPack");		
		CheckObject (Others_PlaneStrikePack, "Others_PlaneStrikePack");		
		
	}
	
	/// <summary>
	/// Public and static so other loaders can reuse it; it reports by field name but never throws,
	/// leaving the caller to handle a null prefab.
	/// </summary>
	public static void CheckObject(GameObject obj, string Name) {
		if(obj == null) {
			print(Name + " : Not Loaded");
		}
	}
	
}
