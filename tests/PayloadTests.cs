/*
 * Checks the payload helpers: CompressJson returns Base64 gzip data that UnZip reads back once its
 * first eight bytes are cut off, DecodeFrom64 decodes Base64 text, and getIntegratedAdNetworksList
 * splits network ids into a list and a JSON block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class PayloadTests
{
    [Fact]
    public void CompressedPayloadUnzipsWithoutItsFirstEightBytes()
    {
        string text = "{\"package\":\"com.example.game\"}";
        byte[] gzip = Convert.FromBase64String(CAAdnetworkUtils.CompressJson(text));

        Assert.Equal(new byte[] { 0x1f, 0x8b }, gzip.Take(2));
        Assert.Equal(text, CAAdnetworkUtils.UnZip(Convert.ToBase64String(gzip, 8, gzip.Length - 8)));
        Assert.Equal("sessionToken", CAAdnetworkUtils.DecodeFrom64("c2Vzc2lvblRva2Vu"));
    }

    [Fact]
    public void IntegratedNetworksSplitMissingHandlersFromPresentOnes()
    {
        ArrayList result = CAAdnetworkUtils.getIntegratedAdNetworksList(new List<int> { 8, 0, 8, 31 });

        // The duplicate 8 comes back once, and the ids come back as 0, 8 rather than in input
        // order.
        Assert.Equal(new List<int> { 0, 8 }, (List<int>)result[0]);
        Assert.Equal("{\"appAdnetwork\":[{\"adID\":31,\"isAdavailable\":1}]}", result[1].ToString());
    }
}
