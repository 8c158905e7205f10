// Stand-in for the ad service: no ads are shown here; an interstitial request is recorded and logged.
using UnityEngine;

namespace CALBEVIK.Ads
{
    public class AISAdmanager
    {
        public static AISAdmanager Instance = new AISAdmanager();
        public int InterstitialsRequested;

        public void ShowInterstitial()
        {
            InterstitialsRequested++;
            Debug.Log("Ad service: interstitial requested");
        }
    }
}
