/*
 * Acts as the scene's single entry point for building UI widgets. Each Create method converts its
 * screen-space positions with Utility.ScreenToWorldPoint, instantiates the given prefab (usually
 * at the start point), fetches or adds the widget component, and calls its Initialise with the
 * transition settings. The transition type decides which positions are passed: SLIDE sends both
 * start and end, while other types mostly send one. Callers reach the manager through the static
 * instance property, which caches the first UIManager found in the scene until the application
 * quits.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{

	public GUISkin guiSkin;

	/// <summary>
	/// Cached result of the scene search in the instance getter; it stays null until a lookup
	/// succeeds.
	/// </summary>
	private static UIManager s_Instance = null;

	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				// The search only runs while nothing is cached, so the scene is scanned once. If
				// no UIManager exists, the message is logged and null is returned, and every later
				// access repeats the search.
				s_Instance = FindObjectOfType(typeof(UIManager)) as UIManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an UIManager object. \n You have to have exactly one UIManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		// Dropping the cached reference at quit means any later call to instance does a fresh
		// scene search instead of returning the stored object.
		s_Instance = null;
	}

	// Use this for initialization
	void Start () 
	{
		// Adds a UGUI UIManager to scene
		gameObject.AddComponent<UnityGUIManager>();
	}

	void OnGUI()
	{
	}

	/// <summary>
	/// Builds a plain QuadBase with no receiver and empty text. For SLIDE both world positions are
	/// passed; every other type uses the Initialise overload without an end position, so endPos is
	/// converted but not used. A new QuadBase is added with AddComponent rather than looked up on
	/// the prefab.
	/// </summary>
	public QuadBase CreateBaseObject(TransitionType type, GameObject spriteObj, Vector3 startPos, Vector3 endPos, iTween.EaseType easeType, float transitionTime = 1, float delay = 0)
	{

		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();

		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);
		
		GameObject tmpObj;
		QuadBase tmpBase;

		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (spriteObj, desPosA, Quaternion.identity) as GameObject;
			tmpBase = tmpObj.AddComponent<QuadBase>();
			tmpBase.Initialise(null,type, desPosA, desPosB, string.Empty, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			tmpObj = Instantiate (spriteObj, desPosA, Quaternion.identity) as GameObject;
			tmpBase = tmpObj.AddComponent<QuadBase>();
			tmpBase.Initialise(null, type, desPosA, string.Empty, easeType, transitionTime, delay);
			break;
		}
		return tmpBase;
	}

	/// <summary>
	/// Expects the prefab to carry a QuadButton already. If it does not, a warning is logged and
	/// one is added so the call still returns a button.
	/// </summary>
	public QuadButton CreateButton(GameObject receiver, TransitionType type, GameObject btnObj, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime = 1, float delay = 0 )
	{

		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);

		GameObject tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
		QuadButton tmpButton = tmpObj.GetComponent<QuadButton>();

		if(tmpButton == null)
		{
			Debug.LogWarning("No QuadButton Component found in this button");
			tmpButton = tmpObj.AddComponent<QuadButton>();
		}

		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpButton.Initialise(receiver, type, desPosA, desPosB, text, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			// Non-SLIDE types pass the start world position as both start and end.
			tmpButton.Initialise(receiver, type, desPosA, desPosA, text, easeType, transitionTime, delay);
			break;
		}

		// The receiver is handed to Initialise and is set again here after initialisation.
		tmpButton.SetListenerObject(receiver);

		return tmpButton;
	}

	/// <summary>
	/// Works on scale instead of position. One screen position is converted for placement, and
	/// startScale and endScale go to QuadButton's scale overload of Initialise. The transition type
	/// is passed straight through without a switch.
	/// </summary>
	public QuadButton CreateScaleButton(GameObject receiver, TransitionType type, GameObject btnObj, Vector3 pos, float startScale, float endScale, string text, iTween.EaseType easeType, float transitionTime = 1, float delay = 0 )
	{
		Vector3 desPosA = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(pos);
		

		GameObject tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
		QuadButton tmpButton = tmpObj.GetComponent<QuadButton>();

		if(tmpButton == null)
		{
			Debug.LogWarning("No QuadButton Component found in this button");
			tmpButton = tmpObj.AddComponent<QuadButton>();
		}

		tmpButton.Initialise(receiver, type, desPosA, startScale, endScale, text, easeType, transitionTime, delay);

		tmpButton.SetListenerObject(receiver);
		
		return tmpButton;
	}

	public GameObject CreateToggleButton(TransitionType type, GameObject btnObj, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime = 1, float delay = 0 )
	{
		
		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);

		GameObject tmpObj;
		Toggle2D _toggleBase;

		// All three cases instantiate at the start point, add a Toggle2D and pass both positions,
		// so the type only matters inside Toggle2D.Initialise. The GameObject is returned rather
		// than the component, and no receiver is involved.
		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
			_toggleBase = tmpObj.AddComponent<Toggle2D>();
			_toggleBase.Initialise(type, desPosA, desPosB, text, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
			tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
			_toggleBase = tmpObj.AddComponent<Toggle2D>();
			_toggleBase.Initialise(type, desPosA, desPosB, text, easeType, transitionTime, delay);
			break;
			
		default:
			tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
			_toggleBase = tmpObj.AddComponent<Toggle2D>();
			_toggleBase.Initialise(type, desPosA, desPosB, text, easeType, transitionTime, delay);
			break;
		}

		return tmpObj;
	}

	public GameObject CreateTabButton(GameObject receiver, TransitionType type, GameObject btnObj, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime = 1, float delay = 0 )
	{
		
		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);

		GameObject tmpObj;
		QuadTabButton tmpButton;

		// Unlike CreateButton, there is no fallback here. GetComponent<QuadTabButton> returns null
		// if the prefab lacks one, and the Initialise call that follows then throws.
		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
			tmpButton = tmpObj.GetComponent<QuadTabButton>();
			tmpButton.Initialise(receiver, type, desPosA, desPosB, text, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			tmpObj = Instantiate (btnObj, desPosA, Quaternion.identity) as GameObject;
			tmpButton = tmpObj.GetComponent<QuadTabButton>();
			// Non-SLIDE types get the fixed vector (0,0,-1) as the end position instead of a
			// converted point.
			tmpButton.Initialise(receiver, type, desPosA, new Vector3(0,0,-1), text, easeType, transitionTime, delay);
			break;
		}
		tmpButton.SetListenerObject(receiver);

		return tmpObj;
	}

	/// <summary>
	/// Mirrors CreateBaseObject but adds a Sprite component and returns the GameObject. Non-SLIDE
	/// types use the overload without an end position.
	/// </summary>
	public GameObject Create2DSprite(TransitionType type, GameObject spriteObj, Vector3 startPos, Vector3 endPos, iTween.EaseType easeType, float transitionTime = 1, float delay = 0)
	{
		
		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);
		
		GameObject tmpObj;
		Sprite tmpSprite;
		
		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (spriteObj, desPosA, Quaternion.identity) as GameObject;
			tmpSprite = tmpObj.AddComponent<Sprite>();
			tmpSprite.Initialise(type, desPosA, desPosB, string.Empty, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			tmpObj = Instantiate (spriteObj, desPosA, Quaternion.identity) as GameObject;
			tmpSprite = tmpObj.AddComponent<Sprite>();
			tmpSprite.Initialise(type, desPosA, string.Empty, easeType, transitionTime, delay);
			break;
		}
		return tmpObj;
	}


	public GameObject CreateUnityTextField(TransitionType type, GameObject textboxObj, Vector3 startPos, Vector3 endPos, iTween.EaseType easeType, float transitionTime = 1, float delay = 0)
	{
		
		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);
		
		GameObject tmpObj;
		TextBox txtBox;
		
		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (textboxObj, desPosA, Quaternion.identity) as GameObject;
			txtBox = tmpObj.GetComponent<TextBox>();
			// The Rects given to TextBox use the raw screen-space startPos and endPos, not the
			// converted world points, and take their size from the prefab's txtBoxWidth and
			// txtBoxHeight. For example, startPos (10, 20) with a 200 by 30 box gives Rect(10, 20,
			// 200, 30).
			txtBox.Initialise(type, new Rect(startPos.x, startPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), 
			                    new Rect(endPos.x, endPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), string.Empty, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			// Non-SLIDE types place the object at the converted end point and give Initialise only
			// the end Rect, so startPos is only used in the conversion above.
			tmpObj = Instantiate (textboxObj, desPosB, Quaternion.identity) as GameObject;
			txtBox = tmpObj.GetComponent<TextBox>();
			txtBox.Initialise(type, new Rect(endPos.x, endPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), string.Empty, easeType, transitionTime, delay);
			break;
		}
		return tmpObj;
	}

	/// <summary>
	/// Follows the same flow as CreateUnityTextField but fetches PasswordField. The prefab must
	/// carry that component, because its size fields are read with no null check.
	/// </summary>
	public GameObject CreateUnityPasswordField(TransitionType type, GameObject textboxObj, Vector3 startPos, Vector3 endPos, iTween.EaseType easeType, float transitionTime = 1, float delay = 0)
	{
		
		Vector3 desPosA = new Vector3();
		Vector3 desPosB = new Vector3();
		
		desPosA = Utility.ScreenToWorldPoint(startPos);
		desPosB = Utility.ScreenToWorldPoint(endPos);
		
		GameObject tmpObj;
		PasswordField txtBox;
		
		switch (type) 
		{
		case TransitionType.SLIDE:
			tmpObj = Instantiate (textboxObj, desPosA, Quaternion.identity) as GameObject;
			txtBox = tmpObj.GetComponent<PasswordField>();
			// As with the text field, the Rects are built from the unconverted screen coordinates,
			// while the instantiation point uses the world position.
			txtBox.Initialise(type, new Rect(startPos.x, startPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), 
			                  new Rect(endPos.x, endPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), string.Empty, easeType, transitionTime, delay);
			break;
		case TransitionType.NULL:
		default:
			tmpObj = Instantiate (textboxObj, desPosB, Quaternion.identity) as GameObject;
			txtBox = tmpObj.GetComponent<PasswordField>();
			txtBox.Initialise(type, new Rect(endPos.x, endPos.y, txtBox.txtBoxWidth, txtBox.txtBoxHeight), string.Empty, easeType, transitionTime, delay);
			break;
		}
		return tmpObj;
	}
}
