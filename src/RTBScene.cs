/*
 * Tracks the server-side network lookup for one scene, with a separate state for each ad type, and
 * relays the results through events. getRTBAdNetwork marks the type Requested and passes itself to
 * RTBNetworkManager as the response interface. The callbacks then set Completed or Failed and
 * raise the matching event. Each event is cleared after it fires, so subscribers must attach again
 * before every request.
 */
using SimpleJSON;

public class RTBScene : RTBNetworkResponseInterface
{
    public int sceneType;
    /// <summary>
    /// Both states start Idle. A request moves one to Requested, and its response moves it to
    /// Completed or Failed.
    /// </summary>
    RequestState interstitialLoadState = RequestState.Idle;
    RequestState rewardedLoadState = RequestState.Idle;

    #region RTB
    public event System.Action<RequestedAdType, int, CAScene, bool> onGetRTBInterstitialSuccess;
    public event System.Action<RequestedAdType, int, bool> onGetRTBInterstitialFail;

    public event System.Action<RequestedAdType, int, CAScene, bool> onGetRTBRewardedVideoSuccess;
    public event System.Action<RequestedAdType, int, bool> onGetRTBRewardedVideoFail;
    #endregion


    #region RTB
    public void getRTBAdNetwork(int sceneIndex, int sceneID, RequestedAdType requestedAdType, bool initializing, bool userConsent)
    {
        // Any other RequestedAdType neither changes state nor sends a request.
        switch (requestedAdType)
        {
            case RequestedAdType.InterstitialAd:
                interstitialLoadState = RequestState.Requested;
                RTBNetworkManager.SendPostRequest(RequestedAdType.InterstitialAd, sceneIndex, sceneID, this, initializing, userConsent);
                break;

            case RequestedAdType.RewardedVideoAd:
                rewardedLoadState = RequestState.Requested;
                RTBNetworkManager.SendPostRequest(RequestedAdType.RewardedVideoAd, sceneIndex, sceneID, this, initializing, userConsent);
                break;
        }
    }
    #endregion

    #region RTBResponseInterface
    /// <summary>
    /// Implemented explicitly, so it can be called only through the interface. A failure clears
    /// only the fail event, so the success handler stays attached for the next response of that
    /// type.
    /// </summary>
    void RTBNetworkResponseInterface.OnRequestFailed(RequestedAdType requestedAdType, int sceneIndex, bool initializing)
    {
        switch (requestedAdType)
        {
            case RequestedAdType.InterstitialAd:
                interstitialLoadState = RequestState.Failed;
                if (onGetRTBInterstitialFail != null)
                {
                    onGetRTBInterstitialFail(requestedAdType, sceneIndex, initializing);
                }
                // Assigning null inside the class removes every subscriber, which makes each
                // subscription one-shot.
                onGetRTBInterstitialFail = null;
                break;
            case RequestedAdType.RewardedVideoAd:
                rewardedLoadState = RequestState.Failed;
                if (onGetRTBRewardedVideoFail != null)
                {
                    onGetRTBRewardedVideoFail(requestedAdType, sceneIndex, initializing);
                }
                onGetRTBRewardedVideoFail = null;
                break;
        }
    }

    void RTBNetworkResponseInterface.OnRequestSucceedWithScene(RequestedAdType requestedAdType, int sceneIndex, CAScene scene, bool initializing)
    {
        switch (requestedAdType)
        {
            case RequestedAdType.InterstitialAd:
                interstitialLoadState = RequestState.Completed;
                if (onGetRTBInterstitialSuccess != null)
                {
                    onGetRTBInterstitialSuccess(requestedAdType, sceneIndex, scene, initializing);
                }
                onGetRTBInterstitialSuccess = null;
                break;
            case RequestedAdType.RewardedVideoAd:
                rewardedLoadState = RequestState.Completed;
                if (onGetRTBRewardedVideoSuccess != null)
                {
                    onGetRTBRewardedVideoSuccess(requestedAdType, sceneIndex, scene, initializing);
                }
                onGetRTBRewardedVideoSuccess = null;
                break;
        }
    }
    #endregion

    /// <summary>
    /// Any type other than InterstitialAd returns the rewarded state.
    /// </summary>
    public RequestState GetSceneState(RequestedAdType requestedAdType)
    {
        if (requestedAdType == RequestedAdType.InterstitialAd)
        {
            return interstitialLoadState;
        }
        else
        {
            return rewardedLoadState;
        }
    }

}
