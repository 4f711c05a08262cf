/*
 * Tests drive the game through tapped buttons and waits, then check coins, toast texts, time scale
 * and the saved data.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void CoinShopFailsUnpaidAndCreditsAPaidPurchase()
    {
        Program.Start();
        PlayNewGame();
        Do("tap OpenCoinShop");
        // Opening the coin shop pauses play by setting the time scale to zero.
        Assert.Equal(0, Time.timeScale);
        Do("tap Buy100Coins");
        Assert.Equal("Failed to buy Item..", TextOf("ShopToast"));
        Assert.Equal(100, GameManager.coins);
        // Until the store answers paid, a purchase fails and the starting 100 coins stay
        // unchanged.
        Store.AnswerPaid(true);
        Do("tap Buy500Coins");
        // The 100 starting coins plus 500 bought give 600.
        Assert.Equal(600, GameManager.coins);
        Assert.Equal(600, Saved().coins);
        Assert.Equal("500 Coins Added", TextOf("ShopToast"));
        Do("tap CloseCoinShop");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FinishedRewardedAdAddsTwentyCoins()
    {
        Program.Start();
        Do("wait 0.1");
        Assert.True(Find<Button>("RewardedAd").interactable);
        Assert.True(Shown("RedDot"));
        Assert.True(Shown("ButtonRedDot"));
        Do("tap RewardedAd");
        // The 100 starting coins plus the 20-coin reward give 120.
        Assert.Equal(120, GameManager.coins);
        Assert.Equal("20 Coin Added..", TextOf("Toast"));
        Assert.Equal(120, Saved().coins);
    }
}
