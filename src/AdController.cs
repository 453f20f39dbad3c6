/*
 * Wraps Google Mobile Ads interstitial and rewarded video behind timed show requests.
 * ShowRewardVideo and ShowInterstitial only arm a countdown, 30 s for video and 20 s for an
 * interstitial. Update polls each frame and shows the ad once it is loaded; for video it opens a
 * failure dialog if the countdown runs out first. The rewarded event sets video_is_completed and
 * runs _onComplete. On close, CheckIfCompleted runs a moment later and opens a dialog if no reward
 * came. busy keeps a second rewarded load from starting while one is outstanding.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdController : MonoBehaviour
{
    /// <summary>
    /// Static access point, set to the last instance that ran Awake.
    /// </summary>
    public static AdController me;
    public string AppId = "ca-app-pub-0000000000000000~0000000000";
    public string InterstitialId = "ca-app-pub-0000000000000000/0000000000";
    public string RewordVideoId = "ca-app-pub-0000000000000000/0000000000";

    //Interstitial Ad
    private InterstitialAd interstitial;
    //Reword Video
    private RewardBasedVideoAd rewardBasedVideo;

    private bool busy;
    private bool video_is_completed;
    private float intercial_timer;
    private float video_timer;

    public delegate void OnLoad();
    public OnLoad _onComplete;

    private void Awake()
    {
        me = this;
        MobileAds.Initialize(AppId);
        interstitial = new InterstitialAd(InterstitialId);

        // Instance is shared across the app, so the handlers added below are removed again in
        // OnDestroy.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        RequestRewardBasedVideo();
    }


    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Clearing busy lets a later request start a new load.
        busy = false;
        // A load failure ends the wait early only while a show request is pending.
        if (video_timer > 0f)
        {
            video_timer = 0f;
            Dialog.Close();
            Dialog.Open("OnFailedVideo");
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Dialog.Close();
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Deferred 0.1 s so that a reward event arriving just after the close still sets
        // video_is_completed before the check.
        Invoke("CheckIfCompleted", 0.1f);
        busy = false;
        // Preloads the next video.
        RequestRewardBasedVideo();
    }

    void CheckIfCompleted()
    {
        if (video_is_completed)
        {
            // Reset so the next video starts out not completed.
            video_is_completed = false;
            return;
        }
        Dialog.Open("OnTerminateVideo");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        video_is_completed = true;
        if (_onComplete != null)
        {
            _onComplete();
        }
    }

    void RequestRewardBasedVideo()
    {
        // busy blocks a second LoadAd. It is cleared on load failure or on close.
        if (!busy)
        {
            busy = true;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, RewordVideoId);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // While the primary pointer is held, both timers pause and no ad opens.
        if (Input.GetMouseButton(0))
        {
            return;
        }

        if (intercial_timer > 0f)
        {
            intercial_timer -= Time.deltaTime;
            // The interstitial is polled until it is shown or its 20 s run out; after that the
            // request lapses silently.
            if (interstitial.IsLoaded())
            {
                intercial_timer = 0f;
                interstitial.Show();
            }
        }

        if (video_timer > 0f)
        {
            // The back key abandons a pending video wait without opening a dialog.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                video_timer = 0f;
                return;
            }
            video_timer -= Time.deltaTime;
            if (rewardBasedVideo.IsLoaded())
            {
                video_timer = 0f;
                rewardBasedVideo.Show();
            }
            else
            {
                // Time is up with nothing loaded, so the loading dialog is replaced by the failure
                // dialog.
                if(video_timer <= 0f)
                {
                    Dialog.Close();
                    Dialog.Open("OnFailedVideo");
                }
            }
        }
    }

    //Show Video Call member variable onComplete only if user get reward after completing the video
    public void ShowRewardVideo(OnLoad onComplete)
    {
        // Only a fresh request opens the loading dialog. Calling again while waiting restarts the
        // 30 s window and replaces the callback.
        if (video_timer <= 0f)
        {
            if(!rewardBasedVideo.IsLoaded())
            {
                RequestRewardBasedVideo();
            }
            Dialog.Open("OnLoadVideo");
        }
        video_timer = 30f; //try for 30 seconds maximum
        // Only the latest callback runs; earlier ones are dropped.
        _onComplete = onComplete;
    }

    public void ShowInterstitial()
    {
        // The interstitial is loaded on demand, and Update shows it once it is ready.
        if (!interstitial.IsLoaded())
        {
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }
        intercial_timer = 20f;
    }
    public void ShowInterstitialLater(float time = 2f)
    {
        // Invoke looks up the method by name, so ShowInterstitial must keep that name.
        Invoke("ShowInterstitial", time);
    }


    //Destroy
    void OnDestroy()
    {
        interstitial.Destroy();
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
    }

    public void Cancel()
    {
        // Zeroing the timer stops Update from showing the video or reporting a failure.
        video_timer = 0f;
    }

}
