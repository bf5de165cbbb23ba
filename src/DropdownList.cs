/*
 * Holds the screen rectangle of an immediate-mode GUI element and animates it, with the shared
 * UnityGUIManager supplying colour, skin and screen fades. The two-rect Initialise tweens
 * txtFieldPos from startPos to endPos with iTween.ValueTo, whose onupdate passes each interpolated
 * Rect to MoveTextField. The single-rect overload places the rect at once and asks the manager to
 * fade the GUI in. Destroy plays the exit matching the stored transType.
 */
using UnityEngine;
using System.Collections;

public class DropdownList : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;

    public Rect rectStartPos;
    public Rect rectEndPos;

    Rect txtFieldPos;
    public string Text = string.Empty;
    public float transitionTime;
    public float delay;
    public iTween.EaseType easeType;
    public bool bFinishedInit = false;
    public TransitionType transType;

    void Start()
    {
        bFinishedInit = false;
    }

    void OnGUI()
    {
        // GUI.color and GUI.skin are global GUI state, so each pass re-applies the manager's
        // current values.
        GUI.color = UnityGUIManager.instance.guiColor;
        GUI.skin = UnityGUIManager.instance.thisMetalGUISkin;
    }
    
    public void Initialise(TransitionType transType, Rect startPos, Rect endPos, string text, iTween.EaseType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        this.Text = text;
        this.transType = transType;
        rectStartPos = startPos;
        rectEndPos = endPos;
        txtFieldPos = startPos;
        this.transitionTime = transitionTime;
        this.delay = delay;
        this.easeType = easeType;

		Hashtable transitionArgs = new Hashtable();
	    // This tweens a Rect value, not the transform; iTween interpolates between the two rects
	    // and hands each step to the "onupdate" method by name.
	    transitionArgs.Add("from", txtFieldPos);
	    transitionArgs.Add("to", endPos);
	    transitionArgs.Add("easetype",easeType);
	    transitionArgs.Add("time",transitionTime);
	    transitionArgs.Add("onupdate", "MoveTextField");
	    transitionArgs.Add("ignoretimescale", true);
	    iTween.ValueTo(this.gameObject, transitionArgs);
    }
    
    public void Initialise(TransitionType transType, Rect pos, string text, iTween.EaseType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        this.Text = text;
        txtFieldPos = pos;
        rectStartPos = pos;
        rectEndPos = pos;
        this.transitionTime = transitionTime;
        this.delay = delay;
        this.easeType = easeType;
	    this.transType = transType;
        UnityGUIManager.instance.SetGUIFadeTo(EFadeType.FadeToNormal);
    }
    
    public void Destroy()
    {
        if(transType == TransitionType.InOut)
        {
		    Hashtable transitionArgs = new Hashtable();
		    transitionArgs.Add("from", txtFieldPos);
		    // The tween starts from the current txtFieldPos, so an exit begun mid-entrance
		    // reverses from wherever the rect is, over the full transitionTime.
		    transitionArgs.Add("to", rectStartPos);
		    transitionArgs.Add("easetype",easeType);
		    transitionArgs.Add("time",transitionTime);
		    transitionArgs.Add("onupdate", "MoveTextField");
		    transitionArgs.Add("ignoretimescale", true);
		    iTween.ValueTo(this.gameObject, transitionArgs);
		}
		else
		{
		    UnityGUIManager.instance.SetGUIFadeTo(EFadeType.FadeToBlack);
		}
    }
    
    void MoveTextField(Rect newCoordinates)
    {
        txtFieldPos = newCoordinates;
    }
}
