using UnityEngine;

/// <summary>
/// Button for one powerup type that toggles its selection. A click first clears the shared
/// PowerupsBox selection unless this type is already selected there. Then, if the player owns at
/// least one of this powerup, the click selects it in PowerupsBox and toggles this button's
/// highlight. The first selection spawns an energy-ring particle, and the next one removes it
/// through DeSelectPowerups.
/// </summary>
public class Powerups : MonoBehaviour {

	public PowerupsType type;
	public QuadButton button;   // Injected in editor GUI
	
	private ParticleController particleSelection;
	
	private bool bSelected;
	
	// Use this for initialization
	void Start () {
		bSelected = false;
		button.SetListenerObject(gameObject);
		button.AddEventListener("OnClicked");
	}
	
	void OnClicked(){
		
	    switch(type){
			case PowerupsType.Bomb:
				if(!PowerupsBox.instance.bBombSelected){
					PowerupsBox.instance.Clear();
				}
				break;
			case PowerupsType.HorizontalClear:
				if(!PowerupsBox.instance.bHorizontalClearSelected){
					PowerupsBox.instance.Clear();
				}
				break;
			case PowerupsType.VerticalClear:
				if(!PowerupsBox.instance.bVerticalClearSelected){
					PowerupsBox.instance.Clear();
				}
				break;
			case PowerupsType.MasterBomb:
				if(!PowerupsBox.instance.bMasterBombSelected){
					PowerupsBox.instance.Clear();
				}
				break;	
			case PowerupsType.MagicCandy:
				if(!PowerupsBox.instance.bMagicCandySelected){
					PowerupsBox.instance.Clear();
				}
				break;
		}
		
		// If the player owns zero of this type, the click does nothing here, neither selecting nor
		// deselecting.
		switch(type){
			
			case PowerupsType.HorizontalClear:
				//Check is enough
				if(PlayerProfile.PowerupsHCAmount > 0){
					PowerupsBox.instance.SelectPowerups(PowerupsType.HorizontalClear);
					SelectPowerups();
				}
				break;
			case PowerupsType.VerticalClear:
				//Check is enough
				if(PlayerProfile.PowerupsVCAmount > 0){
					PowerupsBox.instance.SelectPowerups(PowerupsType.VerticalClear);
					SelectPowerups();
				}
				break;
			case PowerupsType.Bomb:
				//Check is enough
				if(PlayerProfile.PowerupsBombsAmount > 0){
					PowerupsBox.instance.SelectPowerups(PowerupsType.Bomb);
					SelectPowerups();
				}
				break;
			case PowerupsType.MasterBomb:
				//Check is enough
				if(PlayerProfile.PowerupsMasterBombsAmount > 0){
					PowerupsBox.instance.SelectPowerups(PowerupsType.MasterBomb);
					SelectPowerups();
				}
				break;
			case PowerupsType.MagicCandy:
				//Check is enough
				if(PlayerProfile.PowerupsMagicCandyAmount > 0){
					PowerupsBox.instance.SelectPowerups(PowerupsType.MagicCandy);
					SelectPowerups();
				}
				break;
		}
	}
	
	private void SelectPowerups(){
		
		if(!bSelected){
			
			print("Selecting powerups : "+type);
			
			// The particle is placed 50 units along negative z from the button.
			Vector3 spawnPos = transform.position+new Vector3(0,0,-50);
			Transform spawnedParticle = PoolManager.Pools["ObjectPool"].Spawn(GameResources.Particle_EnergyRing.transform,spawnPos,Quaternion.identity);
				
			spawnedParticle.GetComponent<ParticleController>().StartEmitter(0);
			particleSelection =  spawnedParticle.GetComponent<ParticleController>();
			bSelected = true;
			
		}else{			
			print("DeSelecting powerups : "+type);
			DeSelectPowerups();
		}
	}
	
	/// <summary>
	/// Stops and drops the particle if one exists, then clears the PowerupsBox selection and
	/// refreshes the amount shown by the StoreItem on this object.
	/// </summary>
	public void DeSelectPowerups(){
		
		bSelected = false;
		if(particleSelection){
			particleSelection.StopEmitter();
			
			particleSelection = null;
		}
		
		PowerupsBox.instance.DeselectPowerups();
		GetComponent<StoreItem>().UpdateAmount();
		
	}
}
