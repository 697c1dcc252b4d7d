// Stand-in for the ad services (not rebuilt): each call logs its name and shows nothing; it clears no
// flag and grants nothing.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowInterstitial() { Debug.Log("ad: ShowInterstitial"); }
    public void HideBanner() { Debug.Log("ad: HideBanner"); }
    public void ShowApLovinRewardedVideo() { Debug.Log("ad: ShowApLovinRewardedVideo"); }
    public void ShowStartappSplash() { Debug.Log("ad: ShowStartappSplash"); }
    public void ShowUnityHeyzappStartapp() { Debug.Log("ad: ShowUnityHeyzappStartapp"); }
    public void ShowRewardedUnityStartappAdmob() { Debug.Log("ad: ShowRewardedUnityStartappAdmob"); }
    public void ShowHeyzappAmobStartapp() { Debug.Log("ad: ShowHeyzappAmobStartapp"); }
    public void ShowUnityAdmobStartapp() { Debug.Log("ad: ShowUnityAdmobStartapp"); }
}
