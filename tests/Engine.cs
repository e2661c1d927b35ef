using UnityEngine;
using Xunit;

// PlayerPrefs and the engine's objects are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine's part, as the example does it: one GameObject with the plug-in's components.
/// </summary>
static class Engine
{
    public static ConsoliAds Start()
    {
        if (ConsoliAds.Instance == null)
        {
            GameObject gameObject = new GameObject("ConsoliAds");
            gameObject.AddComponent<ConsoliAds>();
            gameObject.AddComponent<NetworkLayer>();
        }
        return ConsoliAds.Instance;
    }
}
