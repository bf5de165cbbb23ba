// Stand-in for the Unity player loop: the host API (scenes, frames, input feeding, IMGUI records) and the object registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		#region Settings and records
		public static Action<string> SceneBuilder;
		public static string[] SceneList;
		public static bool QuitRequested;
		public static List<string> OpenedURLs = new List<string>();
		public static Action<string> LogHook;
		public static List<GUIRecord> GUIRecords = new List<GUIRecord>();

		static string s_ResourcesPath;
		static string s_HostMap;
		static bool s_HostMapSet;

		public static string ResourcesPath
		{
			get
			{
				if (s_ResourcesPath != null)
					return s_ResourcesPath;
				string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(env))
					return env;
				s_ResourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory) ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
				return s_ResourcesPath;
			}
			set
			{
				s_ResourcesPath = value;
				Resources.ClearCache();
			}
		}

		static string FindResources(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string p = Path.Combine(d.FullName, "Assets", "Resources");
				if (Directory.Exists(p))
					return p;
			}
			return null;
		}

		public static string HostMap
		{
			get
			{
				if (!s_HostMapSet)
				{
					s_HostMap = Environment.GetEnvironmentVariable("GAME_HOST_MAP");
					s_HostMapSet = true;
				}
				return s_HostMap;
			}
			set
			{
				s_HostMap = value;
				s_HostMapSet = true;
			}
		}
		#endregion

		#region Registry
		internal static bool s_CreatingAsset;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static string s_LoadedLevelName = "";
		internal static string s_PendingScene;

		struct PendingDestroy
		{
			public Object obj;
			public float time;
		}

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public float due;
			public float rate;
			public bool done;
		}

		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				s_Behaviours.Add(mb);
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed)
					list.Add(go);
			return list;
		}

		internal static IEnumerable<Object> FindLive(Type type)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					yield return go;
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						yield return c;
			}
		}
		#endregion

		#region Activation
		internal static void RefreshActivation(GameObject go)
		{
			if (go == null || go.m_IsAsset || go.m_Destroyed)
				return;
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
					RefreshComponent(c);
			}
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children)
				Collect(t.m_GameObject, list);
		}

		internal static void RefreshComponent(Component c)
		{
			GameObject go = c.m_GameObject;
			if (c.m_Destroyed || go == null || go.m_IsAsset)
				return;
			if (go.activeInHierarchy)
			{
				if (!c.m_Awoken)
				{
					c.m_Awoken = true;
					Messages.Call(c, "Awake");
					if (c.m_Destroyed || !go.activeInHierarchy)
						return;
				}
				if (!c.m_EnableCalled && c.IsEnabledForMessages)
				{
					c.m_EnableCalled = true;
					Messages.Call(c, "OnEnable");
				}
				else if (c.m_EnableCalled && !c.IsEnabledForMessages)
				{
					c.m_EnableCalled = false;
					Messages.Call(c, "OnDisable");
				}
			}
			else
			{
				if (c.m_EnableCalled)
				{
					c.m_EnableCalled = false;
					Messages.Call(c, "OnDisable");
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					StopCoroutines(mb, null);
			}
		}
		#endregion

		#region Destroy
		internal static void ScheduleDestroy(Object obj, float time)
		{
			s_PendingDestroys.Add(new PendingDestroy { obj = obj, time = time });
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject)
				DestroyGameObject((GameObject)obj, true);
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component)
				DestroyComponent((Component)obj, true);
			else
				obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go, bool messages)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(go, all);
			if (messages && !go.m_IsAsset)
			{
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c.m_EnableCalled && !c.m_Destroyed)
						{
							c.m_EnableCalled = false;
							Messages.Call(c, "OnDisable");
						}
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c.m_Awoken && !c.m_Destroyed)
							Messages.Call(c, "OnDestroy");
			}
			if (go.m_Transform.m_Parent != null && !go.m_Transform.m_Parent.m_Destroyed)
				go.m_Transform.SetParentRaw(null);
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
					MarkDestroyed(c);
				s_Objects.Remove(g);
			}
		}

		static void DestroyComponent(Component c, bool messages)
		{
			if (messages && c.m_EnableCalled)
			{
				c.m_EnableCalled = false;
				Messages.Call(c, "OnDisable");
			}
			if (messages && c.m_Awoken)
				Messages.Call(c, "OnDestroy");
			if (c.m_GameObject != null)
				c.m_GameObject.m_Components.Remove(c);
			MarkDestroyed(c);
		}

		static void MarkDestroyed(Component c)
		{
			c.m_Destroyed = true;
			c.m_EnableCalled = false;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				s_Behaviours.Remove(mb);
				StopCoroutines(mb, null);
				CancelInvokes(mb, null);
			}
		}

		static void ProcessDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = 0; i < s_PendingDestroys.Count; i++)
				{
					if (s_PendingDestroys[i].time <= Time.time + 1e-4f)
					{
						due.Add(s_PendingDestroys[i].obj);
						s_PendingDestroys.RemoveAt(i);
						i--;
					}
				}
				if (due.Count == 0)
					return;
				foreach (Object o in due)
					DestroyNow(o);
			}
		}
		#endregion

		#region Invoke
		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			s_Invokes.Add(new InvokeEntry { owner = mb, name = name, due = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (e.owner == (object)mb && (name == null || e.name == name))
					e.done = true;
			s_Invokes.RemoveAll(e => e.done);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.done)
					continue;
				if (e.owner.m_Destroyed)
				{
					e.done = true;
					continue;
				}
				if (Time.time + 1e-4f < e.due)
					continue;
				if (e.rate > 0f)
					e.due += e.rate;
				else
					e.done = true;
				System.Reflection.MethodInfo m = Messages.Pick(e.owner.GetType(), e.name, null, false);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
				else
					Messages.Invoke(e.owner, m, null);
			}
			s_Invokes.RemoveAll(e => e.done);
		}
		#endregion

		#region Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			co.m_LastStepFrame = Time.frameCount;
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (co.m_Owner != (object)mb)
					continue;
				if (methodName == null)
					co.m_Done = true;
				else if (methodName != null && co.m_MethodName == methodName)
					co.m_Done = true;
			}
		}

		static void Step(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0)
				{
					co.m_Done = true;
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done)
					return;
				if (!moved)
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				co.m_Wait = y;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null)
					co.m_ResumeAt = Time.time + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co)
		{
			if (Time.frameCount <= co.m_LastStepFrame)
				return false;
			object w = co.m_Wait;
			if (w is WaitForSeconds)
				return Time.time + 1e-4f >= co.m_ResumeAt;
			if (w is Coroutine)
				return ((Coroutine)w).m_Done;
			if (w is WWW)
				return ((WWW)w).isDone;
			// Any other yield value, WaitForEndOfFrame and WaitForFixedUpdate included, resumes on
			// the next frame; in Unity those resume at the end of the same frame or after the next
			// physics step.
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
					continue;
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					co.m_Done = true;
					continue;
				}
				if (!Ready(co))
					continue;
				co.m_LastStepFrame = Time.frameCount;
				Step(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
		#endregion

		#region Frame
		static readonly Dictionary<Type, int> s_Flags = new Dictionary<Type, int>();
		const int HasUpdate = 1, HasLateUpdate = 2, HasOnGUI = 4;

		static int Flags(Type t)
		{
			int f;
			if (!s_Flags.TryGetValue(t, out f))
			{
				f = (Messages.Has(t, "Update") ? HasUpdate : 0) | (Messages.Has(t, "LateUpdate") ? HasLateUpdate : 0) | (Messages.Has(t, "OnGUI") ? HasOnGUI : 0);
				s_Flags[t] = f;
			}
			return f;
		}

		static void CallAll(string message, int flag)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if ((Flags(mb.GetType()) & flag) != 0 && mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
					Messages.Call(mb, message);
		}

		/// <summary>
		/// A frame here has no FixedUpdate, physics or rendering step, unlike Unity's player loop,
		/// and OnGUI runs once per frame where Unity calls it once per GUI event, usually several
		/// times.
		/// </summary>
		public static void Frame()
		{
			WWW.WaitPending();
			Time.Advance();
			Input.Apply();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.isActiveAndEnabled)
					continue;
				mb.m_Started = true;
				IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
				if (routine != null && !mb.m_Destroyed)
					StartCoroutine(mb, routine, null);
			}
			CallAll("Update", HasUpdate);
			RunCoroutines();
			RunInvokes();
			CallAll("LateUpdate", HasLateUpdate);
			GUI.BeginFrame();
			CallAll("OnGUI", HasOnGUI);
			GUI.EndFrame();
			ProcessDestroys();
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				DoLoadScene(name);
			}
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / Time.Step - 1e-4);
			for (int i = 0; i < n; i++)
				Frame();
		}

		internal static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.m_Awoken)
					Messages.Call(mb, message);
		}
		#endregion

		#region Scenes
		public static void LoadScene(string name)
		{
			s_PendingScene = null;
			DoLoadScene(name);
		}

		static void DoLoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyGameObject(go, true);
			s_LoadedLevelName = name;
			Debug.Log("Scene loaded: " + name);
			// No OnLevelWasLoaded message follows the load, unlike Unity, which sends it to the
			// behaviours after a level loads.
			if (SceneBuilder != null)
				SceneBuilder(name);
		}

		public static void Reset()
		{
			// Every object goes as at a scene change (OnDisable, OnDestroy), so static listeners are dropped.
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && !go.m_IsAsset && go.m_Transform.m_Parent == null)
					DestroyGameObject(go, true);
			foreach (GameObject go in s_Objects.ToArray())
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
					c.m_EnableCalled = false;
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroys.Clear();
			s_PendingScene = null;
			s_LoadedLevelName = "";
			Time.Reset();
			Input.Clear();
			GUI.Clear();
			GUIRecords.Clear();
			PlayerPrefs.ClearMemory();
			Random.seed = 0;
			Resources.ClearCache();
			QuitRequested = false;
			OpenedURLs.Clear();
		}
		#endregion

		#region Input feeding
		public static void PointerDown(Vector2 px)
		{
			Input.Queue(0, px, KeyCode.None);
		}

		public static void PointerMove(Vector2 px)
		{
			Input.Queue(1, px, KeyCode.None);
		}

		public static void PointerUp(Vector2 px)
		{
			Input.Queue(2, px, KeyCode.None);
		}

		public static void Key(KeyCode key)
		{
			Input.Queue(3, Vector2.zero, key);
		}

		public static void Tap(Vector2 px)
		{
			PointerDown(px);
			Frame();
			PointerUp(px);
			Frame();
		}
		#endregion

		#region IMGUI
		public static void ClickButton(string caption)
		{
			GUI.s_PendingClicks.Add(caption);
		}

		public static void TypeText(int index, string text)
		{
			GUI.s_PendingTexts[index] = text;
		}
		#endregion
	}
}
