// Stand-in for UnityEngine's Time: the player's clock. Each frame advances it by Player.FrameTime, so
// game time may pass faster than the wall clock; during FixedUpdate it reads the fixed step.
namespace UnityEngine
{
	public static class Time
	{
		static float mTime;
		static float mDelta;
		static float mReal;
		static float mFixedTime;
		static int mFrames;
		static bool inFixed;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		public static float time { get { return inFixed ? mFixedTime : mTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : mDelta; } }
		public static float fixedTime { get { return mFixedTime; } }
		public static float realtimeSinceStartup { get { return mReal; } }
		public static int frameCount { get { return mFrames; } }

		internal static void Advance(float step)
		{
			mFrames++;
			mDelta = step * timeScale;
			mTime += mDelta;
			mReal += step;
		}

		internal static void BeginFixed()
		{
			mFixedTime += fixedDeltaTime;
			inFixed = true;
		}

		internal static void EndFixed()
		{
			inFixed = false;
		}

		internal static void Reset()
		{
			mTime = mDelta = mReal = mFixedTime = 0f;
			mFrames = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
