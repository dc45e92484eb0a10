// Stand-in for the Appodeal ad service: a rewarded video is loaded unless a run sets loaded to
// false, and show counts the videos shown. No ad is fetched or played.
namespace AppodealAds.Unity.Api {
	public class Appodeal {
		public const int REWARDED_VIDEO = 128;
		public static bool loaded = true;
		public static int shown;

		public static bool isLoaded (int adTypes) => loaded;

		public static void show (int adTypes) {
			shown++;
		}
	}
}
