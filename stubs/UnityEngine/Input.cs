// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode; fed by EngineHost (pointer = mouse button 0 and one touch).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Host events wait in a queue until Apply folds them into the frame's state, so every query
	/// between two Apply calls sees the same values; Clear resets all of that state.
	/// </summary>
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public static class Input
	{
		// Mouse X / Mouse Y axes: the pointer's movement this frame in pixels times this factor.
		internal const float MouseAxisScale = 0.1f;

		enum EventKind { Down, Move, Up, Key }

		struct HostEvent
		{
			public EventKind kind;
			public Vector2 pos;
			public KeyCode key;
		}

		static readonly List<HostEvent> s_Queue = new List<HostEvent>();
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		static Vector3 s_MousePosition;
		static Vector2 s_Delta;
		static bool s_Held;
		static bool s_DownThisFrame;
		static bool s_UpThisFrame;
		static Touch[] s_Touches = new Touch[0];

		#region Host feeding
		internal static void Queue(int kind, Vector2 pos, KeyCode key)
		{
			s_Queue.Add(new HostEvent { kind = (EventKind)kind, pos = pos, key = key });
		}

		internal static void Clear()
		{
			s_Queue.Clear();
			s_KeysDown.Clear();
			s_KeysHeld.Clear();
			s_MousePosition = Vector3.zero;
			s_Delta = Vector2.zero;
			s_Held = s_DownThisFrame = s_UpThisFrame = false;
			s_Touches = new Touch[0];
		}

		// Called at the start of each frame.
		internal static void Apply()
		{
			// Held keys are cleared every frame, so GetKey is true only in the frame its Key event
			// arrived, unlike Unity, where it stays true while the key is down.
			s_KeysHeld.Clear();
			s_KeysDown.Clear();
			Vector2 previous = s_MousePosition;
			s_DownThisFrame = s_UpThisFrame = false;
			foreach (HostEvent e in s_Queue)
			{
				switch (e.kind)
				{
					case EventKind.Key:
						s_KeysDown.Add(e.key);
						s_KeysHeld.Add(e.key);
						break;
					case EventKind.Down:
						s_MousePosition = e.pos;
						if (!s_Held)
						{
							s_Held = true;
							s_DownThisFrame = true;
							previous = e.pos;
						}
						break;
					case EventKind.Move:
						s_MousePosition = e.pos;
						break;
					case EventKind.Up:
						s_MousePosition = e.pos;
						if (s_Held)
						{
							s_Held = false;
							s_UpThisFrame = true;
						}
						break;
				}
			}
			s_Queue.Clear();
			s_Delta = (Vector2)s_MousePosition - previous;
			// A touch is built from the mouse pointer here, while in Unity a mouse gives no
			// touches.
			if (s_Held || s_UpThisFrame)
			{
				Touch t = new Touch();
				t.m_Position = s_MousePosition;
				if (s_DownThisFrame)
					t.m_Phase = TouchPhase.Began;
				else if (s_UpThisFrame)
					t.m_Phase = TouchPhase.Ended;
				else if (s_Delta != Vector2.zero)
					t.m_Phase = TouchPhase.Moved;
				else
					t.m_Phase = TouchPhase.Stationary;
				s_Touches = new Touch[] { t };
			}
			else
				s_Touches = new Touch[0];
		}
		#endregion

		#region Keys
		public static bool GetKey(KeyCode key)
		{
			return s_KeysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}
		#endregion

		#region Mouse
		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			// Only button 0 ever reports input, while Unity also reports buttons 1 and 2.
			return button == 0 && s_Held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_DownThisFrame;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_UpThisFrame;
		}

		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X")
				return s_Delta.x * MouseAxisScale;
			if (axisName == "Mouse Y")
				return s_Delta.y * MouseAxisScale;
			return 0f;
		}
		#endregion

		#region Touch
		public static int touchCount
		{
			get { return s_Touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}
		#endregion
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Clear = 12,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Exclaim = 33,
		DoubleQuote = 34,
		Hash = 35,
		Dollar = 36,
		Ampersand = 38,
		Quote = 39,
		LeftParen = 40,
		RightParen = 41,
		Asterisk = 42,
		Plus = 43,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		Colon = 58,
		Semicolon = 59,
		Less = 60,
		Equals = 61,
		Greater = 62,
		Question = 63,
		At = 64,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		Caret = 94,
		Underscore = 95,
		BackQuote = 96,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		Keypad0 = 256,
		Keypad1 = 257,
		Keypad2 = 258,
		Keypad3 = 259,
		Keypad4 = 260,
		Keypad5 = 261,
		Keypad6 = 262,
		Keypad7 = 263,
		Keypad8 = 264,
		Keypad9 = 265,
		KeypadPeriod = 266,
		KeypadDivide = 267,
		KeypadMultiply = 268,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		KeypadEquals = 272,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Insert = 277,
		Home = 278,
		End = 279,
		PageUp = 280,
		PageDown = 281,
		F1 = 282,
		F2 = 283,
		F3 = 284,
		F4 = 285,
		F5 = 286,
		F6 = 287,
		F7 = 288,
		F8 = 289,
		F9 = 290,
		F10 = 291,
		F11 = 292,
		F12 = 293,
		F13 = 294,
		F14 = 295,
		F15 = 296,
		Numlock = 300,
		CapsLock = 301,
		ScrollLock = 302,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Help = 315,
		Print = 316,
		SysReq = 317,
		Break = 318,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}
}
