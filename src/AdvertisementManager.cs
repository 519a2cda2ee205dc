/*
 * Shows Unity Ads placements by name. The popup is shown with no result handling. The two video
 * placements report a fully watched ad to the game through GTAdEvent.Send, passing the ad kind as
 * an int plus a number: 3 for the interstitial and 5 for the movie. Skipped or failed views send
 * nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

//広告
public class AdvertisementManager : MonoBehaviour
{
    public const string PopUpPlacement = "popup";
    public const string InterstitialPlacement = "video";
    public const string MoviePlacement = "rewardedVideo";

    //起動時のポップアップ広告
    public void PopUpText()
    {
        Advertisement.Show(PopUpPlacement);
    }

    //見終わったら3 (GTAdEvent)
    public void Interstitial()
    {
        Advertisement.Show(InterstitialPlacement, delegate (ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                GTAdEvent.Send((int)AdType.Interstitial, 3);
            }
        });
    }

    //見終わったら5 (GTAdEvent: ご褒美)
    public void UnityAds()
    {
        Advertisement.Show(MoviePlacement, delegate (ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                GTAdEvent.Send((int)AdType.Movie, 5);
            }
        });
    }
}
