using UnityEngine;

public class PoolObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Initialise();
	}
	
	// Update is called once per frame
	void Update () {
		ObjectUpdate();
	}
	
	
	protected virtual void Initialise(){}
	protected virtual void ObjectUpdate(){}
	
	public virtual void DeSpawn(){
		// The transform must belong to the "ObjectPool" pool.
		PoolManager.Pools["ObjectPool"].Despawn(transform);
	}
	
	/// <summary>
	/// pos is unused here. DeSpawn is scheduled by name after despawnTime seconds.
	/// </summary>
	public virtual void Spawn(Vector3 pos,float despawnTime){
		Invoke("DeSpawn",despawnTime);
	}
	
}
