/*
 * Animates a world-space label in and out with iTween. Each Initialise overload stores its
 * settings and starts an entrance tween: the two-position overload moves the object from its
 * current position to endPos, and the single-position one fades its material alpha up from 0.
 * Destroy reads the stored transType, startPos, timing and easing to play the matching exit, so an
 * Initialise call must come first.
 */
using UnityEngine;
using System.Collections;

public class DialogueLabel : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;

    public Rect rectStartPos;
    public Rect rectEndPos;

    public string Text = string.Empty;
    public float transitionTime;
    public float delay;
    public iTween.EaseType easeType;
    public bool bFinishedInit = false;
    public TransitionType transType;

    public void Initialise(TransitionType type, Vector3 startPos, Vector3 endPos, string text, iTween.EaseType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
	    this.startPos = startPos;
	    this.endPos = endPos;
	    this.Text = text;
	    this.transitionTime = transitionTime;
	    this.delay = delay;
	    this.easeType = easeType;
	    this.transType = type;

		// The keys are iTween option names; "oncomplete" makes iTween call OnTweenFinished by name
		// on this object when the tween ends, and "ignoretimescale" keeps it running while
		// Time.timeScale is 0.
		Hashtable transitionArgs = new Hashtable();
	    transitionArgs.Add("x",endPos.x);
	    transitionArgs.Add("y",endPos.y);
	    transitionArgs.Add("z",endPos.z);
	    transitionArgs.Add("time",transitionTime);
	    transitionArgs.Add("delay",delay);
	    transitionArgs.Add("easetype",easeType);
	    transitionArgs.Add("oncomplete", "OnTweenFinished");
	    transitionArgs.Add("ignoretimescale", true);
	    iTween.MoveTo(this.gameObject, transitionArgs);
    }
    
    public void Initialise(TransitionType type, Vector3 pos, string text, iTween.EaseType easeType, float transitionTime = 1.0f, float delay = 0.0f)
    {
        // Alpha is cleared first, and the tint reset to white, so the FadeTo below starts from
        // invisible.
        this.gameObject.renderer.material.color = new Color(1,1, 1, 0);
        this.startPos = pos;
	    this.endPos = pos;
	    this.Text = text;
	    this.transitionTime = transitionTime;
	    this.delay = delay;
	    this.easeType = easeType;
	    this.transType = type;
	    
	    Hashtable transitionArgs = new Hashtable();
		transitionArgs.Add("alpha",1.0f);
	    transitionArgs.Add("time",transitionTime);
	    transitionArgs.Add("delay",delay);
	    transitionArgs.Add("easetype",easeType);
	    transitionArgs.Add("oncomplete", "OnTweenFinished");
	    transitionArgs.Add("ignoretimescale", true);
	    
	    iTween.FadeTo(this.gameObject, transitionArgs);
    }
    
    public void Destroy()
    {
    	// Only InOut slides back to startPos; any other type fades out. With the single-position
    	// overload startPos equals endPos, so an InOut exit has no distance to move.
    	if(transType == TransitionType.InOut)
    	{
		    Hashtable transitionArgs = new Hashtable();
		    transitionArgs.Add("x",startPos.x);
		    transitionArgs.Add("y",startPos.y);
		    transitionArgs.Add("z",startPos.z);
		    // Exits take half the entrance time, e.g. 1.0 s in gives 0.5 s out; the entrance delay
		    // is reused.
		    transitionArgs.Add("time",transitionTime * 0.5f);
		    transitionArgs.Add("delay",this.delay);
		    transitionArgs.Add("easetype",easeType);
		    transitionArgs.Add("oncomplete", "OnDestroyed");
		    transitionArgs.Add("ignoretimescale", true);
		    iTween.MoveTo(this.gameObject, transitionArgs);
    	}
    	else
    	{
		    Hashtable transitionArgs = new Hashtable();
			transitionArgs.Add("alpha",0.0f);
		    transitionArgs.Add("time",transitionTime * 0.5f);
		    transitionArgs.Add("delay",this.delay);
		    transitionArgs.Add("easetype",easeType);
		    transitionArgs.Add("oncomplete", "OnDestroyed");
		    transitionArgs.Add("ignoretimescale", true);
		    iTween.FadeTo(this.gameObject, transitionArgs);
    	}
    }
    
	/// <summary>
	/// Empty targets of the "oncomplete" strings above; renaming either method breaks the
	/// name-based callback.
	/// </summary>
	void OnTweenFinished()
	{
	}
	
	void OnDestroyed()
	{
	}
}
