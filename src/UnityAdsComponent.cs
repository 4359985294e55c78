/*
 * Initializes Unity Ads at start, shows a rewarded video on request and turns each video result
 * into a dispatched event. OnStart logs and returns early when the game ID is empty, the platform
 * is unsupported or the SDK is already initialized. ShowRewardedVideo shows the rewardedVideo
 * placement and hands the outcome to _HandleShowResult, which dispatches the matching event with
 * an empty GameEvent.
 */
using Festi;
using Festi.Event;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsComponent : SceneComponent
{
    #region Event
    /// <summary>
    /// Event names passed to Dispatch, one for each video outcome.
    /// </summary>
    public const string EVENT_ON_ADS_FAILED = "onAdsFailed";
    public const string EVENT_ON_ADS_SKIPPED = "onAdsSkipped";
    public const string EVENT_ON_ADS_SUCCESS = "onAdsSuccess";


    #endregion

    #region Constants
    /// <summary>
    /// Placement ID passed to Advertisement.Show for every rewarded video.
    /// </summary>
    public const string ZONE_ID = "rewardedVideo";

    #endregion

    #region Data
    [SerializeField] private string _iosGameId;
    [SerializeField] private string _androidGameId;
    [SerializeField] private bool   _enableTestMode;


    #endregion

    #region Public methods
    public override void OnStart()
    {
        string gameId = null;
        gameId = _androidGameId;

        // A missing ID is reported as an error before platform support is checked.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
            return;
        }

        if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
            return;
        }

        // Returning here keeps a repeated OnStart from calling Initialize a second time.
        if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
            return;
        }

        Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, _enableTestMode
                                                                                                           ? "enabled"
                                                                                                           : "disabled"));

        Advertisement.Initialize(gameId, _enableTestMode);
    }

    public void ShowRewardedVideo()
    {
        // The callback is set on each call, so every show reports its own result.
        ShowOptions options = new ShowOptions
                              {
                                      resultCallback = _HandleShowResult
                              };
        Advertisement.Show(ZONE_ID, options);
    }


    #endregion

    #region Private methods
    private void _HandleShowResult(ShowResult result)
    {
        // Any result outside these three cases dispatches no event.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed.");
                Dispatch(EVENT_ON_ADS_SUCCESS, new GameEvent());
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                Dispatch(EVENT_ON_ADS_SKIPPED, new GameEvent());
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                Dispatch(EVENT_ON_ADS_FAILED, new GameEvent());
                break;
        }
    }


    #endregion
}
