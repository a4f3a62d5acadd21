using UnityEngine;
using AdColony;

public class AdcolonyScript : MonoBehaviour
{
    public static AdcolonyScript Instance;
    // "videoLoaded" once a video is ready, "failed" when a request fails; while a request runs it
    // is neither.
    public static string videoString;

    VideoAd video;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        requestAD();
    }

    public void requestAD()
    {
        videoString = "requesting";
        VideoAd.Request("REWARDED_ZONE_ID", ad =>
        {
            video = ad;
            videoString = "videoLoaded";
        }, error =>
        {
            videoString = "failed";
        });
    }

    /// <summary>
    /// Shows the loaded video; when it grants its reward, "videoRewarded" is saved for the lobby or
    /// the game to pay out.
    /// </summary>
    public void showTheAd()
    {
        if (video == null)
            return;
        VideoAd shown = video;
        video = null;
        shown.Show(() =>
        {
            PlayerPrefs.SetInt("videoRewarded", 1);
        });
    }

    /// <summary>
    /// The reward was paid; a new video is requested for next time.
    /// </summary>
    public void rewarded()
    {
        requestAD();
    }
}
