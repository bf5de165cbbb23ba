/*
 * Spawns the icon prefab held in MenuResources.Icons at the enum's integer index, parented under
 * SpawnPoint or under this object when none is set; an empty slot only logs and returns.
 */
using UnityEngine;

public class BtnGraphicSelector : MyMonoBehaviors {

	// Declare Variables
	public Transform SpawnPoint;			// Using an empty transform to set the spawning position
	
	// Declare Objects
	private GameObject iconObj;
	
	protected override void Initialise ()
	{
	}
	
	// Spawn the prefab with the placed enum
	public void ActivateIcon(IconType type) {
		
		if(MenuResources.Icons[(int)type]== null){
			print ("Icon Null");
			return;
		}
		Vector3 pos = transform.position + new Vector3(0,0,-2);
		if(SpawnPoint != null){
			pos = SpawnPoint.position + new Vector3(0,0,-2);
			iconObj = (GameObject)Instantiate(MenuResources.Icons[(int)type], pos, Quaternion.identity);
			iconObj.transform.parent = SpawnPoint;
			// Resetting localPosition drops the spawn's z offset of -2, so the icon sits exactly
			// on SpawnPoint.
			iconObj.transform.localPosition = Vector3.zero;
			Debug.Log(SpawnPoint.position + " : " + pos);
		} else {
			iconObj = (GameObject)Instantiate(MenuResources.Icons[(int)type], pos , Quaternion.identity);		
			iconObj.transform.parent = transform;
		}
		
		// Applied after parenting in both branches, giving the icon unit local scale.
		iconObj.transform.localScale = new Vector3(1,1,1);
	}
	
	private void DeActivateIcons() {
		iconObj.renderer.enabled = false;
	}

}
