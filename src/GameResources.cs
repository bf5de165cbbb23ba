/*
 * Loads shared prefabs from Resources into static fields, so other scripts read them without a
 * scene reference. Awake loads particle effects, then candies and blocks, then HUD stars, each
 * group from its own folder, and CheckObject reports every prefab that did not load. A field stays
 * null if its load failed or Awake has not run yet, so readers such as CandySpawner.Initialise
 * depend on this object waking first.
 */
using UnityEngine;

/// <summary>
/// Holds static references to the game prefabs loaded from the resources.
/// </summary>
public class GameResources : MonoBehaviour 
{
	#region Candies
	public static GameObject Particle_SmallExplosion;
	public static GameObject Particle_SmokeExplosion;
	public static GameObject Particle_FireWorkA;
	public static GameObject Particle_FireWorkB;
	public static GameObject Particle_EnergyRing;
	public static GameObject Particle_Coins;
	
	public static GameObject Candy_Apple;
	public static GameObject Candy_Blueberry;
	public static GameObject Candy_Grape;
	public static GameObject Candy_Mango;
	public static GameObject Candy_Pear;
	public static GameObject Candy_Orange;
	
	public static GameObject Block_Chocolate;
	public static GameObject Block_Jelly;
	
	public static GameObject Star_Empty;
	public static GameObject Star_Full;
	
	#endregion
	
	/// <summary>
	/// Loading in Awake sets the fields before any Start of objects in the same scene runs.
	/// </summary>
	public void Awake()
	{
		LoadParticleEffects();
		LoadCandies();
		LoadMisc();
	}
	
	void LoadCandies()
	{
		// Each name is appended to PATH, so the prefab must sit under a Resources folder at that
		// relative path; the cast to GameObject throws if the asset found there has another type.
		string PATH = "2DToolkitResources/GameObjects/";
		Candy_Apple = (GameObject)Resources.Load (PATH + "Candy_Apple");
		Candy_Blueberry = (GameObject)Resources.Load (PATH + "Candy_Blueberry");
		Candy_Grape = (GameObject)Resources.Load (PATH + "Candy_Grape");
		Candy_Mango = (GameObject)Resources.Load (PATH + "Candy_Mango");
		Candy_Pear = (GameObject)Resources.Load (PATH + "Candy_Pear");
		Candy_Orange = (GameObject)Resources.Load (PATH + "Candy_Orange");
		
		Block_Chocolate = (GameObject)Resources.Load (PATH + "Block_Chocolate");
		Block_Jelly = (GameObject)Resources.Load (PATH + "Block_Jelly");
		
		CheckObject(Candy_Apple, "Candy_Apple");
		CheckObject(Candy_Blueberry, "Candy_Blueberry");
		CheckObject(Candy_Grape, "Candy_Grape");
		CheckObject(Candy_Mango, "Candy_Mango");
		CheckObject(Candy_Pear, "Candy_Pear");
		CheckObject(Candy_Orange, "Candy_Orange");
		
		CheckObject(Block_Chocolate, "Block_Chocolate");
		CheckObject(Block_Jelly, "Block_Jelly");
	}
	
	// stars and other misc stuff
	void LoadMisc()
	{
		string PATH = "2DToolkitResources/HUDs/";
		Star_Empty = (GameObject)Resources.Load (PATH + "Star_Empty");
		Star_Full = (GameObject)Resources.Load (PATH + "Star_Full");
		
		CheckObject(Star_Empty, "Star_Empty");
		CheckObject(Star_Full, "Star_Full");
	}
	
	void LoadParticleEffects()
	{
		string PATH = "Prefabs/ParticleEffects/";
		Particle_SmallExplosion = (GameObject)Resources.Load (PATH + "Particle_SmallExplosion");
		Particle_SmokeExplosion = (GameObject)Resources.Load (PATH + "Particle_SmokeExplosion");
		Particle_FireWorkA = (GameObject)Resources.Load (PATH + "Particle_FireWorkA");
		Particle_FireWorkB = (GameObject)Resources.Load (PATH + "Particle_FireWorkB");
		Particle_EnergyRing = (GameObject)Resources.Load (PATH + "Particle_EnergyRing");
		Particle_Coins = (GameObject)Resources.Load (PATH + "Particle_Coins");
		
		CheckObject(Particle_SmallExplosion, "Particle_SmallExplosion");
		CheckObject(Particle_SmokeExplosion, "Particle_SmokeExplosion");
		CheckObject(Particle_FireWorkA, "Particle_FireWorkA");
		CheckObject(Particle_FireWorkB, "Particle_FireWorkB");
		CheckObject(Particle_EnergyRing, "Particle_EnergyRing");
		CheckObject(Particle_Coins, "Particle_Coins");
	}
	
	/// <summary>
	/// Unity's bool conversion treats null and destroyed objects as false, so a missing prefab only
	/// prints its name and loading carries on.
	/// </summary>
	static public void CheckObject(GameObject obj, string Name)
	{
		if (!obj)
			print (Name + " : Not Loaded");
	}
	
	/// <summary>
	/// Same check for GUISkin assets.
	/// </summary>
	static public void CheckGUISkins(GUISkin obj, string Name)
	{
		if (!obj)
			print (Name + " : Not Loaded");
	}
}
