// Stand-in for Unity's attributes and its art, animation, particle and audio types: they keep state only, nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Attributes
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
	#endregion

	#region Rendering
	public class Texture : Object
	{
		internal int m_Width = 2;
		internal int m_Height = 2;

		public virtual int width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public virtual int height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material()
		{
			color = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach (KeyValuePair<string, Texture> kv in source.m_Textures)
				m_Textures[kv.Key] = kv.Value;
		}

		public Color color { get; set; }

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_Textures[propertyName] = texture;
		}
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal Material m_SharedMaterial;
		[NonSerialized]
		internal Material m_InstanceMaterial;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// The renderer's own copy of its material, made on first use (as Unity).
		public Material material
		{
			get
			{
				if (m_InstanceMaterial == null)
				{
					m_InstanceMaterial = m_SharedMaterial == null ? new Material() : new Material(m_SharedMaterial);
					m_SharedMaterial = m_InstanceMaterial;
				}
				return m_InstanceMaterial;
			}
			set
			{
				m_SharedMaterial = m_InstanceMaterial = value;
			}
		}

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set
			{
				m_SharedMaterial = value;
				m_InstanceMaterial = null;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class Mesh : Object
	{
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
		public Vector2[] uv { get; set; } = new Vector2[0];
	}

	public sealed class MeshFilter : Component
	{
		internal Mesh m_Mesh;

		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
					m_Mesh = new Mesh();
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public sealed class TextMesh : Component
	{
		internal string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}
	}

	public sealed class GUITexture : Behaviour
	{
		/// <summary>
		/// Always false here, unlike Unity, which tests the point against the texture's screen
		/// rectangle.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return false;
		}
	}
	#endregion

	#region Assets
	public class TextAsset : Object
	{
		internal string m_Text = "";

		public string text
		{
			get { return m_Text; }
		}

		public override string ToString()
		{
			return m_Text;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }

		/// <summary>
		/// Always false, as Play does nothing here; in Unity it is true while a clip plays.
		/// </summary>
		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}
	}
	#endregion

	#region Animation
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public sealed class AnimationState
	{
		internal AnimationState(string name)
		{
			this.name = name;
		}

		public string name { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	// Keeps the clip names it was given (prefab "clips") and the clip playing.
	public sealed class Animation : Behaviour
	{
		internal string[] clips = new string[0];
		[NonSerialized]
		Dictionary<string, AnimationState> m_States;
		[NonSerialized]
		AnimationState m_Current;

		AnimationState State(string name)
		{
			if (m_States == null)
				m_States = new Dictionary<string, AnimationState>();
			AnimationState s;
			if (!m_States.TryGetValue(name, out s))
			{
				if (Array.IndexOf(clips, name) < 0)
					return null;
				s = new AnimationState(name);
				m_States[name] = s;
			}
			return s;
		}

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			m_Current = s;
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Stop()
		{
			m_Current = null;
		}

		public void Stop(string name)
		{
			if (m_Current != null && m_Current.name == name)
				m_Current = null;
		}
	}
	#endregion

	#region Particles
	public sealed class ParticleEmitter : Component
	{
		public void Emit()
		{
		}
	}

	public sealed class ParticleSystem : Component
	{
		public void Emit(int count)
		{
		}

		/// <summary>
		/// Always false here, unlike Unity, which reports true while particles are alive or still
		/// being emitted.
		/// </summary>
		public bool IsAlive(bool withChildren)
		{
			return false;
		}
	}
	#endregion

	#region Android
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;

		internal AndroidJavaObject(string className)
		{
			m_ClassName = className;
		}

		internal void Log(string method, object[] args)
		{
			string[] parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++)
				parts[i] = args[i] == null ? "null" : args[i].ToString();
			Debug.Log("AndroidJava: " + m_ClassName + "." + method + "(" + string.Join(", ", parts) + ")");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		/// <summary>
		/// Only logs and gives default(T) here, unlike Unity, which reads the Java static field.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			Log(fieldName, null);
			return default(T);
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			return "AndroidJavaObject(" + m_ClassName + ")";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
	#endregion
}

namespace UnityEngine.EventSystems
{
	// Placeholder so that `using UnityEngine.EventSystems;` compiles.
	public interface IEventSystemHandler
	{
	}
}
