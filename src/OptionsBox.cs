/*
 * Builds and animates a small popup of round icon buttons and relays their clicks as messages.
 * Start spawns four buttons from a shared prefab at the spawn points, parents each under its
 * point, collects them in btnList, shrinks them to near zero and hides the backing corner, then
 * hooks each button to a handler by method name. Show and Hide run coroutines that spring the
 * corner and buttons in or out one after another, and bShowed records the state reached when a
 * coroutine ends. Each handler broadcasts a named bool message through Messenger.
 */
using UnityEngine;
using System.Collections;

public class OptionsBox : MonoBehaviour {

	public OptionsType type;
	/// <summary>
	/// Backing graphic behind the buttons; it starts at zero scale, is the first thing shown and
	/// the last thing hidden.
	/// </summary>
	public GameObject Back_Corner;
	
	public Transform[] spawnPoints;
	
	QuadButton btnHelp;
	QuadButton btnStore;
	QuadButton btnAchievement;
	QuadButton btnMusic;
	QuadButton btnResume;
	QuadButton btnRestart;
	QuadButton btnExit;
	
	/// <summary>
	/// Holds every button passed through AttachToParent, in creation order; Start walks it to set
	/// the listener and the initial scale.
	/// </summary>
	ArrayList btnList;
	
	/// <summary>
	/// Becomes true only when ShowOptions finishes and false only when HideOptions finishes; Show
	/// and Hide check it before starting their coroutine.
	/// </summary>
	bool bShowed;
	
	private static OptionsBox s_Instance = null;
	/// <summary>
	/// Finds the scene's OptionsBox on first access and caches it; if none exists it logs and
	/// returns null, and the search repeats on the next access.
	/// </summary>
	public static OptionsBox instance {
		get {
			if( s_Instance == null ) {
				s_Instance = FindObjectOfType( typeof(OptionsBox) ) as OptionsBox;
				if( s_Instance == null ) {
					Debug.Log( "Could not locate an OptionsBox object. \n You have to have exactly one OptionsBox in the scene."  );
				}
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Drops the cached reference at quit so the static does not keep pointing at a destroyed
	/// component.
	/// </summary>
	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	void Start()
	{
		btnList = new ArrayList();
		// spawnPoints indices 0 to 3 must exist or Start throws.
		bShowed = false;
		//Configure Quad buttons and attach to the parentTransform
		btnHelp = (Instantiate(MenuResources.btnCircle,spawnPoints[0].position,Quaternion.identity) as GameObject).GetComponent<QuadButton>();
		btnHelp.ActivateIcon(IconType.Icon_Help);
		AttachToParent(spawnPoints[0],btnHelp);

		btnStore = (Instantiate(MenuResources.btnCircle,spawnPoints[1].position,Quaternion.identity) as GameObject).GetComponent<QuadButton>();
		btnStore.ActivateIcon(IconType.Icon_Store);
		AttachToParent(spawnPoints[1],btnStore);

		btnAchievement = (Instantiate(MenuResources.btnCircle,spawnPoints[2].position,Quaternion.identity) as GameObject).GetComponent<QuadButton>();
		btnAchievement.ActivateIcon(IconType.Icon_Achievement);
		AttachToParent(spawnPoints[2],btnAchievement);
		
	
		btnMusic= (Instantiate(MenuResources.btnCircle,spawnPoints[3].position,Quaternion.identity) as GameObject).GetComponent<QuadButton>();
		btnMusic.ActivateIcon(IconType.Icon_Sound);
		AttachToParent(spawnPoints[3],btnMusic);
		
	
		// Runs after all four AttachToParent calls, so every created button gets this object as
		// its listener and a 0.01 scale, which ShowOptions later springs up to 1.
		foreach(QuadButton btn in btnList)
		{
			if(btn!= null)
			{
				btn.SetListenerObject(gameObject);
				btn.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			}
		}
		
		Back_Corner.transform.localScale = Vector3.zero;
		
		
		// Each string names a public handler on this component, the object set as listener above;
		// a null button field is skipped.
		if(btnHelp)
		{
			btnHelp.AddEventListener("onHelp");
		}
		if(btnStore)
		{	
			btnStore.AddEventListener("onStore");
		}
		if(btnAchievement)
		{
			btnAchievement.AddEventListener("onAchievement");
		}
		if(btnMusic)
		{
			btnMusic.AddEventListener("onMusic");
		}
		if(btnResume)
		{
			btnResume.AddEventListener("onResume");
		}
		if(btnRestart)
		{
			btnRestart.AddEventListener("onRestart");
		}
		if(btnExit)
		{
			btnExit.AddEventListener("onExit");
		}
		
	}
	
	/// <summary>
	/// The parameter shadows the component's own transform, so the button is parented under the
	/// given spawn point, not under this object.
	/// </summary>
	void AttachToParent(Transform transform,QuadButton button)
	{
		button.transform.parent = transform;
		btnList.Add(button);
	}
	
	
	
	public void Show()
	{
		// Starts the reveal only from the hidden state; Hide mirrors this and starts only from the
		// shown state.
		if(!bShowed)
		{
			StartCoroutine(ShowOptions());
		}
	}
	
	public void Hide()
	{
		if(bShowed)
		{
			StartCoroutine(HideOptions());
		}
	}
	
	IEnumerator ShowOptions()
	{										 
		// The corner springs to full size over 0.5 s and the buttons follow 0.2 s later, each with
		// a 0.3 s tween staggered by 0.05 s; with the four created buttons, bShowed becomes true
		// after 0.2 + 4 × 0.05 = 0.4 s.
		iTweenUtility.ScaleObjectTo(Back_Corner.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.5f,0.0f);
		yield return new WaitForSeconds(0.2f);
				
		if(btnHelp)
		{
			iTweenUtility.ScaleObjectTo(btnHelp.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.05f);
		}
		if(btnStore)
		{
			iTweenUtility.ScaleObjectTo(btnStore.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.05f);
		}	
		if(btnAchievement)
		{
			iTweenUtility.ScaleObjectTo(btnAchievement.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.05f);
		}
		
		if(btnMusic)
		{
			iTweenUtility.ScaleObjectTo(btnMusic.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.05f);
		}	
		if(btnRestart)
		{
			iTweenUtility.ScaleObjectTo(btnRestart.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.05f);
		}	
		if(btnResume)
		{
			iTweenUtility.ScaleObjectTo(btnResume.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
		
			yield return new WaitForSeconds(0.05f);
		}	
		if(btnExit)
		{
			iTweenUtility.ScaleObjectTo(btnExit.gameObject,new Vector3(1.0f,1.0f,1.0f),iTween.EaseType.spring,0.3f,0.0f);
			
			yield return new WaitForSeconds(0.05f);
		}
		bShowed = true;
	}
	
	IEnumerator HideOptions()
	{

		// Reverses the reveal: buttons shrink first, 0.1 s apart, then the corner; with four
		// buttons the flag clears after 4 × 0.1 + 0.4 = 0.8 s.
		if(btnHelp)
		{
			iTweenUtility.ScaleObjectTo(btnHelp.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.1f);
		}
		if(btnStore)
		{
			iTweenUtility.ScaleObjectTo(btnStore.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.1f);
		}	
		if(btnAchievement)
		{
			iTweenUtility.ScaleObjectTo(btnAchievement.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.1f);
		}
		
		if(btnMusic)
		{
			iTweenUtility.ScaleObjectTo(btnMusic.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.1f);
		}	
		if(btnRestart)
		{
			iTweenUtility.ScaleObjectTo(btnRestart.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			yield return new WaitForSeconds(0.1f);
		}	
		if(btnResume)
		{
			iTweenUtility.ScaleObjectTo(btnResume.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
		
			yield return new WaitForSeconds(0.1f);
		}	
		if(btnExit)
		{
			iTweenUtility.ScaleObjectTo(btnExit.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.3f,0.0f);
			
			yield return new WaitForSeconds(0.1f);
		}
		
		iTweenUtility.ScaleObjectTo(Back_Corner.gameObject,new Vector3(0.0f,0.0f,0.0f),iTween.EaseType.spring,0.5f,0.0f);
		yield return new WaitForSeconds(0.4f);
		bShowed = false;
		
		
		
	}
	
	
		
	public void OnEnable()
	{
		

	}
	void OnDisable()
	{
		
	}
	/// <summary>
	/// Each handler broadcasts its own message name with a true argument; other code subscribes to
	/// these names through Messenger.
	/// </summary>
	public void onHelp()
	{
		Messenger<bool>.Invoke("OptionsBox_Help_Clicked",true);
	}

	public void onStore()
	{
		Messenger<bool>.Invoke("OptionsBox_Store_Clicked",true);
	}
	public void onAchievement()
	{
		Messenger<bool>.Invoke("OptionsBox_Achievement_Clicked",true);
	}
	public void onMusic()
	{
		Messenger<bool>.Invoke("OptionsBox_Music_Clicked",true);
	}
	public void onResume()
	{
		Messenger<bool>.Invoke("OptionsBox_Resume_Clicked",true);
	}
	public void onRestart()
	{
		Messenger<bool>.Invoke("OptionsBox_Restart_Clicked",true);
	}
	public void onExit()
	{
		Messenger<bool>.Invoke("OptionsBox_Exit_Clicked",true);
	}
	
}
