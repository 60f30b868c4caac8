/*
 * Checks that CheckKey rejects each malformed or foreign key for both puppet types. The assembly
 * attribute runs all tests one at a time, since Scene and the engine keep shared static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The registration key rules: each way a key fails. No valid key is made here.</summary>
public class KeyTests
{
    [Theory]
    [InlineData("")]
    [InlineData("ABC-QWERTYU-1234")]
    [InlineData("MR2-QWERTYU-1234")]
    [InlineData("YOR-QWERTYU 1234")]
    [InlineData("YOR-QWERTYU-ABCD")]
    [InlineData("YOR-QWERTYU-1234")]
    public void YorickRejects(string key)
    {
        // The last case is well formed with the puppet's own prefix and still fails, so shape
        // alone does not pass.
        Assert.False(new GameObject("Puppet").AddComponent<YorickPuppetType>().CheckKey(key));
    }

    [Theory]
    [InlineData("")]
    [InlineData("ABC-QWERTYU-1234")]
    [InlineData("YOR-QWERTYU-1234")]
    [InlineData("MR2-QWERTYU 1234")]
    [InlineData("MR2-QWERTYU-ABCD")]
    [InlineData("MR2-QWERTYU-1234")]
    public void MirrorRejects(string key)
    {
        Assert.False(new GameObject("Puppet").AddComponent<MirrorMirrorPuppetType>().CheckKey(key));
    }
}
