/// <summary>
/// Receives the outcome of an RTBNetworkManager request.
/// </summary>
public interface RTBNetworkResponseInterface
{
    void OnRequestFailed(RequestedAdType requestedAdType, int sceneIndex, bool initializing);
    void OnRequestSucceedWithScene(RequestedAdType requestedAdType, int sceneIndex, CAScene scene, bool initializing);
}
