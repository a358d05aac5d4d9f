// Stand-ins for the ad services: the game's ad layer AllAdsScript (it prints which ad was asked for,
// at which position; no ads, no network), the mobile-ads plug-in's AdPosition, and the engine's
// UnityEngine.Advertisements namespace, which the game only names.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

public class AllAdsScript : MonoBehaviour
{
    public static AllAdsScript Instance;

    // Set by the host; this machine is offline.
    public bool internetConnection;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAllAdsFunc(GoogleMobileAds.Api.AdPosition position, bool a, bool b, bool c, bool d, bool e, bool f)
    {
        Debug.Log("Ads: " + position + " " + string.Join(" ", a, b, c, d, e, f));
    }

    public bool IsInternetConnection()
    {
        return internetConnection;
    }
}
