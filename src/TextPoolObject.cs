/*
 * Floating score text from the pool. Spawn sets the number, schedules the despawn and fades alpha
 * from 1 to 0 over 1.5 s with iTween, while every frame recolours the text with that alpha and
 * moves it up at speed units per second.
 */
using UnityEngine;
using System.Collections;

public class TextPoolObject : PoolObject {

	public tk2dTextMesh textMesh;
	
	/// <summary>
	/// Alpha starts at 0, so the text is invisible until the fade tween in Spawn first sets it.
	/// </summary>
	private float alpha = 0;
	private float speed = 100;
	// Use this for initialization
	protected override void Initialise () {
	}
	
	public void Spawn(int score,Vector3 pos,float despawnTime){
		textMesh.text = score.ToString();
		textMesh.Commit();
		
		Invoke("DeSpawn",despawnTime);
		
		//Animate Alpha
		Hashtable args = new Hashtable();
		args.Add("from",1f);
		args.Add("to",0f);
		args.Add("time",1.5f);
		// iTween calls OnAlphaUpdate by name. If despawnTime is under 1.5 s, the text despawns
		// before the fade ends.
		args.Add("onUpdate","OnAlphaUpdate");
		
		iTween.ValueTo(gameObject,args);
		
	}
	
	protected override void ObjectUpdate(){
		textMesh.color = new Color(0.8f,1,0,alpha);
		textMesh.Commit();
		
		transform.Translate(new Vector3(0,speed*Time.deltaTime,0));
	}
	
	void OnAlphaUpdate(float value){
		alpha = value;
	}
}
