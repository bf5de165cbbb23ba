// Stand-in for UnityEngine.Time: a fixed step of 1/30 s per frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static float s_Time;
		internal static float s_DeltaTime;
		internal static float s_TimeScale = 1f;
		internal static int s_FrameCount;

		public static float time { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance()
		{
			s_FrameCount++;
			// deltaTime is a fixed 1/30 s times timeScale here, not Unity's measured frame time.
			s_DeltaTime = Step * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = s_DeltaTime = 0f;
			s_TimeScale = 1f;
			s_FrameCount = 0;
		}
	}
}
