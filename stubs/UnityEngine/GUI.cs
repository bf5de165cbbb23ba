// Stand-in for Unity's IMGUI (GUI, GUILayout, GUISkin): nothing is drawn; each frame records what OnGUI drew,
// buttons return true for a click the host asked for, text fields return the text the host typed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Entries are collected from BeginFrame to EndFrame and then copied into
	/// EngineHost.GUIRecords; layout calls take no space, and layout options carry no size.
	/// </summary>
	public class GUIRecord
	{
		public string Kind { get; set; }
		public string Text { get; set; }

		public GUIRecord(string kind, string text)
		{
			Kind = kind;
			Text = text;
		}

		public override string ToString()
		{
			return Kind + ": " + Text;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GUISkin : ScriptableObject
	{
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static readonly List<string> s_PendingClicks = new List<string>();
		internal static readonly Dictionary<int, string> s_PendingTexts = new Dictionary<int, string>();
		static readonly List<GUIRecord> s_Frame = new List<GUIRecord>();
		static int s_TextIndex;

		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; set; }

		#region Recording
		internal static void BeginFrame()
		{
			s_Frame.Clear();
			s_TextIndex = 0;
		}

		internal static void EndFrame()
		{
			EngineHost.GUIRecords.Clear();
			EngineHost.GUIRecords.AddRange(s_Frame);
		}

		internal static void Clear()
		{
			s_PendingClicks.Clear();
			s_PendingTexts.Clear();
			s_Frame.Clear();
			s_TextIndex = 0;
		}

		internal static void Record(string kind, string text)
		{
			s_Frame.Add(new GUIRecord(kind, text ?? ""));
		}

		internal static bool DoButton(string text)
		{
			Record("Button", text);
			if (text != null && s_PendingClicks.Remove(text))
				return true;
			return false;
		}

		internal static string DoText(string kind, string text)
		{
			int index = s_TextIndex++;
			string typed;
			if (s_PendingTexts.TryGetValue(index, out typed))
			{
				s_PendingTexts.Remove(index);
				text = typed;
			}
			Record(kind, text);
			return text;
		}

		internal static void DoTexture(Texture image)
		{
			Record("Texture", IsNull(image) ? "" : image.name);
		}

		static bool IsNull(Object o)
		{
			return Object.IsNull(o);
		}
		#endregion

		public static void DragWindow()
		{
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("Label", text);
		}

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
			GUI.DoTexture(image);
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUI.Record("Box", text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.DoButton(text);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return GUI.DoText("TextField", text);
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			return GUI.DoText("TextArea", text);
		}

		public static void Space(float pixels)
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void BeginArea(Rect screenRect)
		{
		}

		public static void EndArea()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void EndVertical()
		{
		}

		/// <summary>
		/// This returns the position it was given, so scrolling never changes it, while Unity
		/// returns the position after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		/// <summary>
		/// The rect comes back unchanged and DragWindow does nothing, so a window never moves or
		/// resizes as it would in Unity.
		/// </summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
		{
			GUI.Record("Window", text);
			func(id);
			return screenRect;
		}
	}
}
