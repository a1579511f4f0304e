// Stand-in for Unity Ads (UnityEngine.Advertisements) as the game calls it. A placement is always
// ready, and a shown video ends Finished (watched) in a later frame (through EngineLoop.Post).
// Showing writes a line through Debug.Log, as the device would show the ad.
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
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Ad: video " + placementId + " shown");
			EngineLoop.Post(() => {
				if (showOptions != null && showOptions.resultCallback != null)
				{
					showOptions.resultCallback(ShowResult.Finished);
				}
			});
		}
	}
}
