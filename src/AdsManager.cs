/*
 * Keeps one persistent ad and store-link helper alive across scenes and forwards its requests to
 * PluginManager.instance. Awake claims the static instance, sets the "showAds" preference to 1 on
 * first run and destroys any later copy. ShowThisSceneAds checks that preference before each ad,
 * while the banner, rewarded-video, rate and more-games calls go straight through to
 * PluginManager.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; later copies destroy themselves, so GamePlayUi and Main_Menu
    /// reach this first object through it.
    /// </summary>
    public static AdsManager instance = null;

    private string rateUs;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
            // Only a missing key is set; a stored 0 is left as it is, so ads stay off once the
            // flag has been set to 0.
            if (!PlayerPrefs.HasKey("showAds"))
            {
                PlayerPrefs.SetInt("showAds", 1);
            }

            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void ShowThisSceneAds(int sceneID)
    {
        // Any stored value other than 1 skips the ad. sceneID is passed on unchanged, for example
        // 3 from the pause button.
        if (PlayerPrefs.GetInt("showAds") == 1)
        {
            PluginManager.instance.ShowAds(sceneID);
        }
        else
        {
            Debug.Log("**Ad Calling Failed Due To Personal Reasons**");
        }
    }
    public void ShowRewardedVideo()
    {
        PluginManager.instance.ShowRewardVideo();
    }
    public void HideBanner()
    {
        PluginManager.instance.HideBanner();
    }

    public void DestroyBanner()
    {
        PluginManager.instance.DestroyBanner();
    }

    public void RateUs()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            rateUs = "https://itunes.apple.com/us/app/id" + PluginManager.instance.iosRateusAppId;
        }
        else
        {
            rateUs = "https://play.google.com/store/apps/details?id=" + Application.identifier;
        }

        Application.OpenURL(rateUs);
    }

    public void MoreGames()
    {
        // The iOS checks run in order, so if several account flags are true only the first
        // matching link opens. On iOS with no flag set, and on any platform other than Android,
        // nothing opens.
        if(Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnValvivanAccount == true)
        {
            Application.OpenURL(PluginManager.instance.valvivanGalnonoUrl);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnSolroniaGallanexAccount == true)
        {
            Application.OpenURL(PluginManager.instance.solroniaGallanexUrl);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer && PluginManager.instance.isOnRenberelAccount == true)
        {
            Application.OpenURL(PluginManager.instance.renberelEvnenoUrl);
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(PluginManager.instance.androidMoreGamesUrl);
        }
    }
}
