// Stand-in for the iTween plug-in: each tween is an iTween component on its target, run by its own Update, removed when done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	#region Ease types
	/// <summary>
	/// The eases the game uses, in the library's order (so default(EaseType) is easeInQuad).
	/// </summary>
	public enum EaseType
	{
		/// <summary>
		/// Only the names follow iTween; the numbers do not, so an ease cast from an int picks
		/// another curve than in iTween, where 1 is easeOutQuad.
		/// </summary>
		easeInQuad,
		easeInQuart,
		easeOutQuart,
		easeOutSine,
		linear,
		spring,
		easeInBounce,
	}
	#endregion

	#region Tween state
	private string type;			// "value", "move", "scale" or "fade"
	private Hashtable args;			// lower-case keys
	private float time;
	private float delay;
	private float elapsed;
	private EaseType easeType;
	private bool ignoreTimeScale;
	private bool isLocal;
	private bool started;
	private bool stopped;
	private object from;
	private object to;
	#endregion

	#region Public Functions
	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "fade");
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Hashtable args = new Hashtable();
		args.Add("alpha", alpha);
		args.Add("time", time);
		Launch(target, args, "fade");
	}
	#endregion

	#region Private Functions
	static void Launch(GameObject target, Hashtable args, string type)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry entry in args)
			lower[entry.Key.ToString().ToLowerInvariant()] = entry.Value;

		// a new move/scale/fade replaces the running one of the same kind
		if (type != "value")
		{
			foreach (iTween old in target.GetComponents<iTween>())
			{
				if (old.type == type && !old.stopped)
				{
					old.stopped = true;
					Destroy(old);
				}
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = lower;
		tween.time = lower.Contains("time") ? ToFloat(lower["time"]) : 1f;
		tween.delay = lower.Contains("delay") ? ToFloat(lower["delay"]) : 0f;
		// no ease given: easeOutQuart, the used ease nearest to the library's default ease-out
		tween.easeType = EaseType.easeOutQuart;
		if (lower["easetype"] is EaseType)
			tween.easeType = (EaseType)lower["easetype"];
		else if (lower["easetype"] is string)
			tween.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)lower["easetype"], true);
		tween.ignoreTimeScale = lower.Contains("ignoretimescale") && (bool)lower["ignoretimescale"];
		tween.isLocal = lower.Contains("islocal") && (bool)lower["islocal"];
	}

	void Update()
	{
		if (stopped)
			return;

		float dt = Time.deltaTime;
		// iTween measures real time for this; the stub instead divides by timeScale and, when it
		// is 0, steps a fixed 1/30 s per frame.
		if (ignoreTimeScale)
			dt = Time.timeScale > 0 ? Time.deltaTime / Time.timeScale : 1f / 30f;

		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0)
				return;
		}

		if (!started)
		{
			Begin();
			started = true;
		}

		elapsed += dt;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t >= 1f ? 1f : Ease(easeType, t));

		if (t >= 1f)
		{
			stopped = true;
			if (args.Contains("oncomplete"))
				Target("oncompletetarget").SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}

	// start values are taken when the tween starts (after its delay)
	void Begin()
	{
		switch (type)
		{
		case "value":
			// Color and Vector2 values, which iTween tweens, are not handled here and reach
			// Convert.ToSingle, which throws for them.
			from = args["from"] is Rect || args["from"] is Vector3 ? args["from"] : ToFloat(args["from"]);
			to = args["to"] is Rect || args["to"] is Vector3 ? args["to"] : ToFloat(args["to"]);
			break;
		case "move":
			from = isLocal ? transform.localPosition : transform.position;
			to = TargetVector((Vector3)from, "position");
			break;
		case "scale":
			from = transform.localScale;
			to = TargetVector((Vector3)from, "scale");
			break;
		case "fade":
			from = renderer != null ? renderer.material.color.a : 0f;
			to = ToFloat(args["alpha"]);
			break;
		}
	}

	Vector3 TargetVector(Vector3 current, string key)
	{
		Vector3 v = current;
		if (args[key] is Vector3)
			v = (Vector3)args[key];
		if (args.Contains("x"))
			v.x = ToFloat(args["x"]);
		if (args.Contains("y"))
			v.y = ToFloat(args["y"]);
		if (args.Contains("z"))
			v.z = ToFloat(args["z"]);
		return v;
	}

	void Apply(float e)
	{
		switch (type)
		{
		case "value":
			object value;
			if (from is Rect)
			{
				Rect a = (Rect)from, b = (Rect)to;
				value = new Rect(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.width, b.width, e), Lerp(a.height, b.height, e));
			}
			else if (from is Vector3)
			{
				value = LerpVector((Vector3)from, (Vector3)to, e);
			}
			else
			{
				value = Lerp((float)from, (float)to, e);
			}
			// onupdate is sent only by value tweens here, while iTween sends it for every tween
			// type.
			if (args.Contains("onupdate"))
				Target("onupdatetarget").SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
			break;
		case "move":
			if (isLocal)
				transform.localPosition = LerpVector((Vector3)from, (Vector3)to, e);
			else
				transform.position = LerpVector((Vector3)from, (Vector3)to, e);
			break;
		case "scale":
			transform.localScale = LerpVector((Vector3)from, (Vector3)to, e);
			break;
		// Only this object's renderer fades; iTween's FadeTo also fades children by default.
		case "fade":
			if (renderer != null)
			{
				Color c = renderer.material.color;
				c.a = Lerp((float)from, (float)to, e);
				renderer.material.color = c;
			}
			break;
		}
	}

	GameObject Target(string key)
	{
		return args[key] is GameObject ? (GameObject)args[key] : gameObject;
	}

	static float ToFloat(object o)
	{
		return Convert.ToSingle(o);
	}

	// unclamped, so spring can overshoot
	static float Lerp(float a, float b, float e)
	{
		if (e == 1f)
			return b;
		return a + (b - a) * e;
	}

	static Vector3 LerpVector(Vector3 a, Vector3 b, float e)
	{
		return new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
	}

	/// <summary>
	/// Maps the time fraction t (0..1) to the progress fraction; every ease gives 0 at 0 and 1 at 1.
	/// </summary>
	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeInQuart:
			return t * t * t * t;
		case EaseType.easeOutQuart:
			float u = 1f - t;
			return 1f - u * u * u * u;
		case EaseType.easeOutSine:
			return Mathf.Sin(t * Mathf.PI * 0.5f);
		case EaseType.spring:
			// a damped swing around the end value
			return 1f - Mathf.Cos(t * Mathf.PI * 2.5f) * Mathf.Pow(1f - t, 3f);
		case EaseType.easeInBounce:
			return 1f - OutBounce(1f - t);
		default:
			return t;
		}
	}

	static float OutBounce(float t)
	{
		const float k = 7.5625f;
		if (t < 1f / 2.75f)
			return k * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return k * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return k * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return k * t * t + 0.984375f;
	}
	#endregion
}
