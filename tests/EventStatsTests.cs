/*
 * Checks the per-network, per-scene counters of requests, impressions and clicks:
 * getQueueEventStatsAll lists every entry, getQueueEventStats lists only idle networks from the
 * ConsoliAds adNetworkList, and resetQueueEventStats either clears everything or subtracts a given
 * report.
 */
using SimpleJSON;
using Xunit;

public class EventStatsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so clearing here starts every test from empty
    /// counters.
    /// </summary>
    public EventStatsTests()
    {
        CAAdnetworkUtils.resetQueueEventStats();
    }

    [Fact]
    public void EachCounterAddsOneToItsNetworkAndScene()
    {
        CAAdnetworkUtils.IncreaseRequestCount(AdNetworkType.UNITYADS, 2);
        CAAdnetworkUtils.IncreaseRequestCount(AdNetworkType.UNITYADS, 2);
        CAAdnetworkUtils.SaveQueueImpression(AdNetworkType.UNITYADS, 2);
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.UNITYADS, 2);

        Assert.Equal("{\"eventStats\":[{\"adID\":14,\"sceneID\":2,\"request\":2,\"impression\":1,\"click\":1}]}", CAAdnetworkUtils.getQueueEventStatsAll().ToString());
    }

    [Fact]
    public void StatsReportOnlyIdleNetworksTheAppHas()
    {
        // A pending entry in sceneIndexForLoadCallbackList makes this network busy, so
        // getQueueEventStats leaves it out of both the networks list and the stats.
        AdNetwork busy = new AdNetwork { type = AdNetworkType.ADCOLONY };
        busy.sceneIndexForLoadCallbackList.Add(0);
        Engine.Start().adNetworkList = new AdNetwork[] { new AdNetwork { type = AdNetworkType.TAPJOYADS }, busy, new AdNetwork { type = AdNetworkType.VUNGLEADS } };
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.TAPJOYADS, 1);
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.ADCOLONY, 1);
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.UNITYADS, 3);

        Assert.Equal("{\"networks\":[7,22],\"eventStats\":[{\"adID\":7,\"sceneID\":1,\"request\":0,\"impression\":0,\"click\":1}]}", CAAdnetworkUtils.getQueueEventStats().ToString());
        // UNITYADS is not in adNetworkList, yet the all-stats call still holds its click, which
        // makes three entries.
        Assert.Equal(3, CAAdnetworkUtils.getQueueEventStatsAll()["eventStats"].Count);
    }

    [Fact]
    public void ResetWithReportKeepsEventsCountedSince()
    {
        Engine.Start().adNetworkList = new AdNetwork[] { new AdNetwork { type = AdNetworkType.CHARTBOOST } };
        CAAdnetworkUtils.IncreaseRequestCount(AdNetworkType.CHARTBOOST, 0);
        CAAdnetworkUtils.SaveQueueImpression(AdNetworkType.CHARTBOOST, 0);
        JSONClass report = CAAdnetworkUtils.getQueueEventStats();
        CAAdnetworkUtils.IncreaseRequestCount(AdNetworkType.CHARTBOOST, 0);
        CAAdnetworkUtils.SaveQueueClick(AdNetworkType.CHARTBOOST, 0);

        // Subtracting the report leaves request 2 − 1 = 1, impression 1 − 1 = 0 and click 1 − 0 =
        // 1, which are the events counted after the report.
        CAAdnetworkUtils.resetQueueEventStats(report);
        Assert.Equal("[{\"adID\":0,\"sceneID\":0,\"request\":1,\"impression\":0,\"click\":1}]", CAAdnetworkUtils.getQueueEventStatsAll()["eventStats"].ToString());
        CAAdnetworkUtils.resetQueueEventStats();
        Assert.Equal(0, CAAdnetworkUtils.getQueueEventStatsAll()["eventStats"].Count);
    }
}
