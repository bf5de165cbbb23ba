/*
 * Singleton base for spawners that take objects from the "ObjectPool" pool. Subclasses override
 * Initialise and ObjectUpdate and fill objectsList, and ObjectUpdate runs only while the game is
 * not paused. GetRandomObject picks one prefab from objectsList at random, while GetChocolate and
 * GetJelly always spawn fixed prefabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectsSpawner : MonoBehaviour {

	#region Public Singleton 
	protected static ObjectsSpawner s_Instance = null;
	public static ObjectsSpawner instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(ObjectsSpawner)) as ObjectsSpawner;
				if (s_Instance == null) 
					Debug.Log("Could not locate an ObjectsSpawner object. \n You have to have exactly one ObjectsSpawner in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	#endregion
	
	protected List<Transform> objectsList;
	protected int numTypes = 5;
	
	public virtual void Initialise(int numTypes = 5){}

	// Use this for initialization
	void Start () {
		objectsList = new List<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GlobalVariables.bGamePaused)
			return;
		
		ObjectUpdate();
	}
	
	protected virtual void ObjectUpdate(){}
	
	public Transform GetRandomObject(Vector3 pos){
		
		// An empty list returns null, so callers must handle getting no object. The list is
		// created in Start, so this must not be called before Start has run.
		if(objectsList.Count <= 0)
			return null;
		
		// The integer Random.Range excludes its maximum, so with 5 prefabs the index is 0 to 4.
		int index = UnityEngine.Random.Range(0,objectsList.Count);
		Transform newObj = objectsList[index];
		Transform spawnedObj = PoolManager.Pools["ObjectPool"].Spawn(newObj,pos,Quaternion.identity);
		return spawnedObj;
	}
	
	public Transform GetChocolate(Vector3 pos){
		
		Transform newObj = GameResources.Block_Chocolate.transform;
		Transform spawnedObj = PoolManager.Pools["ObjectPool"].Spawn(newObj,pos,Quaternion.identity);
		return spawnedObj;
	}
	
	public Transform GetJelly(Vector3 pos){
		
		Transform newObj = GameResources.Block_Jelly.transform;
		Transform spawnedObj = PoolManager.Pools["ObjectPool"].Spawn(newObj,pos,Quaternion.identity);
		return spawnedObj;
	}
	
}
