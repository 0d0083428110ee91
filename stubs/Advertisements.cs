// Stand-in for the Unity Ads service (not the real service): an ad is always ready, and Show
// reports the result set in Advertisement.result (Finished unless set to Skipped or Failed).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Print("ad: " + (placementId ?? "default") + " " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
