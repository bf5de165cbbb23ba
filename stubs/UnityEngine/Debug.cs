// Stand-in for UnityEngine.Debug, Gizmos and Random: one log line each on standard output (and EngineHost.LogHook).
using System;
using System.Diagnostics;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		internal static void Write(string line)
		{
			Console.Out.WriteLine(line);
			Action<string> hook = EngineHost.LogHook;
			if (hook != null)
				hook(line);
		}

		static string Text(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			return s;
		}

		public static void Log(object message)
		{
			Write(Text(message));
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Write("Error: " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Exception: ").Append(exception.GetType().Name).Append(": ").Append(exception.Message);
			StackTrace trace = new StackTrace(exception, false);
			int n = 0;
			foreach (StackFrame f in trace.GetFrames())
			{
				System.Reflection.MethodBase m = f.GetMethod();
				if (m == null || m.DeclaringType == null || m.Name.StartsWith("InvokeStub_") || (m.DeclaringType.Namespace ?? "").StartsWith("System"))
					continue;
				sb.Append(n == 0 ? " at " : " < ").Append(m.DeclaringType == null ? "" : m.DeclaringType.Name + ".").Append(m.Name);
				if (++n == 4)
					break;
			}
			Write(sb.ToString().Replace('\n', ' ').Replace('\r', ' '));
		}

		/// <summary>
		/// Draws nothing, as does Gizmos.DrawSphere; Unity draws both in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so runs repeat, while Unity seeds Random differently at each start.
		/// </summary>
		static System.Random s_Random = new System.Random(0);
		static int s_Seed;

		public static int seed
		{
			get { return s_Seed; }
			set
			{
				s_Seed = value;
				s_Random = new System.Random(value);
			}
		}

		public static int Range(int min, int max)
		{
			if (max <= min)
				return min;
			return s_Random.Next(min, max);
		}
	}
}
