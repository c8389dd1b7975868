/*
 * Checks two formats that the server calls rely on: path lookups in XMLParser's tree and the OAuth
 * signature from Twitter.API. Both are plain calls with fixed inputs and exact expected outputs.
 */
using System.Collections.Generic;
using Xunit;

// The formats the server calls rest on: XMLParser's tree and Twitter.API's OAuth signature.
public class ProtocolTests
{
    [Fact]
    public void XMLParser_ReadsAGetStatusReplyAndMissesAbsentPaths()
    {
        var node = new XMLParser().Parse("<?xml version=\"1.0\"?><data><response_code>0</response_code>"
            + "<next_ml>200</next_ml><total_ml>150</total_ml><item id=\"a\">x</item><item>y</item></data>");
        // Paths alternate a tag and an index separated by '>', and end in _text for element text
        // or @name for an attribute. A repeated tag yields a list with one entry per element, so
        // two item elements give a count of 2.
        var data = node.GetNode("data>0");
        Assert.Equal("0", data.GetValue("response_code>0>_text"));
        Assert.Equal("150", data.GetValue("total_ml>0>_text"));
        Assert.Equal(2, data.GetNodeList("item").Count);
        Assert.Equal("a", data.GetValue("item>0>@id"));
        Assert.Equal("y", data.GetValue("item>1>_text"));
        // A path through a tag that is absent yields null rather than throwing.
        Assert.Null(data.GetValue("user_ml>0>_text"));
    }

    [Fact]
    public void OAuthSignature_MatchesThePublishedExample()
    {
        // The signature is computed from fixed OAuth parameters, the method, the URL and two
        // signing keys. The result is compared with an expected base64 HMAC-SHA1 value.
        var parameters = new Dictionary<string, string>
        {
            { "status", "Hello Ladies + Gentlemen, a signed OAuth request!" },
            { "include_entities", "true" },
            { "oauth_consumer_key", "xvz1evFS4wEEPTGEFPHBog" },
            { "oauth_nonce", "kYjzVBB8Y0ZFabxSWbWovY3uYSQ2pTgmZeNu2VS4cg" },
            { "oauth_signature_method", "HMAC-SHA1" },
            { "oauth_timestamp", "1318622958" },
            { "oauth_token", "379629081-TrCcUDmFiGpMDrEGElAFRpVFFO2IwXVlP3tqZFKd" },
            { "oauth_version", "1.0" },
        };
        Assert.Equal("hCtSmYh+iHYCEqBWrE7C7hYmtUk=", Twitter.API.Signature("POST", "https://api.twitter.com/1.1/statuses/update.json",
            parameters, "kAcSOqF21Fu85e7zjz7ZN2U4ZRhfV3WpwPAoE3Z7kBw", "LswwdoUaIvS8ltyTt5jkRh4J50vUPVVHtR2YPi5kE"));
    }
}
