/*
 * On start, shows a Unity Ads video from a fixed placement if it is ready, otherwise falls back to
 * an AdColony video.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class FlurryInterstitial : MonoBehaviour
{

    public FlurryInterstitial(){
    }

    void Start(){
        Debug.Log("AdColony -> starting new video");
        if (Advertisement.IsReady("defaultVideoAndPictureZone"))
            Advertisement.Show("defaultVideoAndPictureZone");
        else
            AdColony.ShowVideoAd();
    }
}
