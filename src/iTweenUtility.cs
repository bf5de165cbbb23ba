using UnityEngine;
using System.Collections;

/// <summary>
/// Shorthands for the iTween calls the menus and the board make.
/// </summary>
public static class iTweenUtility
{
	/// <summary>
	/// With bScreenPos, pos is a normalised screen position, converted with Utility.ScreenToWorldPoint;
	/// otherwise it is a world position.
	/// </summary>
	public static void MoveObjectTo(GameObject obj, Vector3 pos, iTween.EaseType easeType, float time, float delay, bool bScreenPos = true)
	{
		if (bScreenPos)
			pos = Utility.ScreenToWorldPoint(pos);
		
		Hashtable args = new Hashtable();
		args.Add("position", pos);
		args.Add("easetype", easeType);
		args.Add("time", time);
		args.Add("delay", delay);
		iTween.MoveTo(obj, args);
	}
	
	public static void ScaleObjectTo(GameObject obj, Vector3 scale, iTween.EaseType easeType, float time, float delay = 0)
	{
		Hashtable args = new Hashtable();
		args.Add("scale", scale);
		args.Add("easetype", easeType);
		args.Add("time", time);
		args.Add("delay", delay);
		iTween.ScaleTo(obj, args);
	}
	
	/// <summary>
	/// Sends each step's value to OnValueUpdate(float) on the object.
	/// </summary>
	public static void ValueTo(GameObject obj, float from, float to, iTween.EaseType easeType, float time, float delay)
	{
		Hashtable args = new Hashtable();
		args.Add("from", from);
		args.Add("to", to);
		args.Add("easetype", easeType);
		args.Add("time", time);
		args.Add("delay", delay);
		args.Add("onupdate", "OnValueUpdate");
		iTween.ValueTo(obj, args);
	}
}
