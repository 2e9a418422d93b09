// Stand-in for the engine's ad service (UnityEngine.Advertisements). No ad is ever ready unless a
// test's own call sets Engine.AdResult, which also says how the ad ends; the example never does.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady() => IsReady("video");

		public static bool IsReady(string placementId) => Engine.AdResult != null;

		public static void Show() => Show("video", null);

		public static void Show(string placementId, ShowOptions options)
		{
			if (IsReady(placementId))
			{
				Engine.Print("Ad shown: " + placementId + ", " + Engine.AdResult);
				options?.resultCallback?.Invoke(Engine.AdResult.Value);
			}
		}
	}
}
