// Stand-in for Unity Ads (UnityEngine.Advertisements): no video is shown; Show hands the viewer's
// result, which the host may set, to the callback.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult viewerResult = ShowResult.Finished;
		public static bool isSupported => true;
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady(string zoneId) => isInitialized;
		public static void Show(string zoneId, ShowOptions options) => options.resultCallback(isInitialized ? viewerResult : ShowResult.Failed);
	}
}
