/*
 * Singleton that flies a coin or star effect toward coinTargetTransform. AddCoin spawns the effect
 * at the given position with a 0.6 s despawn time, then tweens it over 0.5 s to a target point
 * that Start records one unit past the target on z.
 */
using UnityEngine;
using System.Collections;

public class SpecialEffectsManager : MonoBehaviour {

	#region Public Singleton 
	protected static SpecialEffectsManager s_Instance = null;
	public static SpecialEffectsManager instance
	{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(SpecialEffectsManager)) as SpecialEffectsManager;
				if (s_Instance == null) {
					Debug.Log("Could not locate an SpecialEffectsManager object. \n You have to have exactly one SpecialEffectsManager in the scene.");
					return null;
				}	
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		// release reference on exit
		s_Instance = null; 
	}
	#endregion

	public Transform coinTargetTransform;
	
	private System.Collections.ArrayList coinList;
	
	private Vector3 tarPos;

	// Use this for initialization
	void Start () {
		coinList = new System.Collections.ArrayList();
		// tarPos is recorded once, so moving coinTargetTransform later does not change where coins
		// fly, and Start must run before AddCoin.
		tarPos =  coinTargetTransform.position + new Vector3(0,0,1); 
	}
	
	public void AddCoin(Vector3 pos,CoinType type){
		Transform coin = null;
		
		switch(type){
			case CoinType.Coin: coin = GameResources.Particle_Coins.transform; break;
			case CoinType.Star: coin = GameResources.Star_Full.transform; break;
			// Any type other than Coin uses the star.
			default : coin = GameResources.Star_Full.transform;break;
		}
		
		coin.gameObject.GetComponent<PoolObject>().Spawn(pos,0.6f);
		// The 0.5 s move finishes before the 0.6 s despawn time passed to Spawn above.
		iTweenUtility.MoveObjectTo(coin.gameObject,Utility.WorldToScreenPoint(tarPos),iTween.EaseType.easeOutSine,0.5f,0,true);
	}
}
