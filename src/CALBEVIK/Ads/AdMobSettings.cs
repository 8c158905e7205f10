/*
 * Serializable holder for per-platform banner and interstitial ad unit IDs and banner location
 * numbers, with the paths of its saved text file.
 */
using UnityEngine;

namespace CALBEVIK.Ads {
	[System.Serializable]
	public class AdMobSettings {
		public const string pathOfAdDataEditor = "Assets/PRIDALIN/_IMP_/Ads/Resources/AdMobSettings.txt";
        public const string pathOfAdData = "AdMobSettings";

		public string IOS_BannerID = "ca-app-pub-0000000000000000/0000000000";
		public string IOS_IntertitialID = "ca-app-pub-0000000000000000/0000000001";

		public string Android_BannerID = "ca-app-pub-0000000000000000/0000000002";
		public string Android_IntertitialID = "ca-app-pub-0000000000000000/0000000003";

		public int IOS_BannerLocation;
		public int Android_BannerLocation;
        
        /// <summary>
        /// Builds a new object with field defaults on every call; no file is read.
        /// </summary>
        public static AdMobSettings GetInstance() {
			return new AdMobSettings();
		}
	}
}
