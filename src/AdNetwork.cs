using System.Collections.Generic;

/// <summary>
/// One ad network the app carries.
/// </summary>
public class AdNetwork
{
    public AdNetworkType type;
    /// <summary>
    /// Scenes waiting for this network's load callback; while any wait, the network is busy.
    /// </summary>
    public List<int> sceneIndexForLoadCallbackList = new List<int>();
}
