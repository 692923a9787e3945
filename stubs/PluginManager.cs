// Stand-in for the ads plugin's PluginManager: a service that is not rebuilt here. It keeps the
// fields AdsManager reads (set in the scene) and prints each thing it is asked to show.
using System;
using UnityEngine;

public class PluginManager : MonoBehaviour
{
    public static PluginManager instance;
    public string iosRateusAppId;
    public bool isOnValvivanAccount, isOnSolroniaGallanexAccount, isOnRenberelAccount;
    public string valvivanGalnonoUrl, solroniaGallanexUrl, renberelEvnenoUrl, androidMoreGamesUrl;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowAds(int sceneID) => Console.WriteLine("ad shown: id " + sceneID);

    public void ShowRewardVideo() => Console.WriteLine("ad shown: rewarded video");

    public void HideBanner() => Console.WriteLine("ad: banner hidden");

    public void DestroyBanner() => Console.WriteLine("ad: banner destroyed");
}
