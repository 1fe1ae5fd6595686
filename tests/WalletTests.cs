/*
 * Checks PlayerWallet purchases on a fresh prefs file after Engine.Reset. The assembly attribute
 * runs every test class one at a time, since they share static engine state, PlayerPrefs.Path and
 * Console.Out.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WalletTests
{
    [Fact]
    public void UnlockingTakesPointsOnceAndNeedsEnough()
    {
        PlayerPrefs.Path = Path.GetTempFileName();
        Engine.Reset();
        var wallet = PlayerWallet.Instance;

        Assert.True(wallet.IsItemUnlocked(0));
        wallet.PlayerScore = 5;
        Assert.False(wallet.UnlockItem(1, 10));
        Assert.False(wallet.IsItemUnlocked(1));
        Assert.Equal(5, wallet.PlayerScore);

        wallet.PlayerScore = 15;
        Assert.True(wallet.UnlockItem(1, 10));
        Assert.Equal(5, wallet.PlayerScore);
        // Unlocking an item that is already owned still returns true, but takes no further points
        // from the 5 left.
        Assert.True(wallet.UnlockItem(1, 10));
        Assert.Equal(5, wallet.PlayerScore);
    }
}
