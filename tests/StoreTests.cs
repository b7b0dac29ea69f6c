/*
 * Checks the shop, purchases, ads and the loading of the save file. UnityPurchasing.paid switches
 * purchases from declined, which is how they behave after Game.Boot alone, to paid. Outcomes are
 * read from Game.Screen, Player.reports and the GameDataManager, and Game.Restart shows what was
 * saved.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests {

    [Fact]
    public void ShopShowsCreditsAndUnknownPricesAndTheStoreDeclines() {
        Game.Boot();
        Game.Click("ShopButton");
        Assert.Contains("CreditsLabelText: Your credits: 100", Game.Screen);
        // No store price is known, so the price shows as a question mark.
        Assert.Contains("NoAdsPriceText: ?", Game.Screen);
        Game.Click("BuyCredits800");
        Assert.Contains("log OnPurchaseFailed: FAIL. Product: 'credits800', PurchaseFailureReason: PaymentDeclined", Player.reports);
        Assert.Equal(100, Game.Data.credits);
        // Restoring purchases is reported as unsupported on this player.
        Game.Click("Restore");
        Assert.Contains("log RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Player.reports);
        Game.Click("CloseShop");
        Assert.DoesNotContain("[CloseShop 1]", Game.Screen);
    }

    [Fact]
    public void PaidPurchasesGrantCreditsAndRemoveAdsForGood() {
        Game.Boot();
        UnityPurchasing.paid = true;
        Game.Click("ShopButton");
        // 100 + 200 + 800 = 1100 credits.
        Game.Click("BuyCredits200");
        Game.Click("BuyCredits800");
        Assert.Contains("CreditsLabelText: Your credits: 1100", Game.Screen);
        Game.Click("BuyNoAds");
        Assert.Contains("banner removed", Player.reports);

        // After a restart, the credits and the no-ads purchase are kept: there is no banner and no
        // interstitial after a full round.
        GameDataManager data = Game.Restart();
        Assert.Equal(1100, data.credits);
        Assert.False(data.showAds);
        Assert.DoesNotContain("banner shown", Player.reports);
        Game.StartLevel("discoveries-1");
        Game.PlayRound();
        Assert.DoesNotContain("interstitial shown", Player.reports);
    }

    [Fact]
    public void InterstitialShowsOnceProgressReachesFourAndIsLoadedAgain() {
        Game.Boot();
        Game.StartLevel("discoveries-1");
        // One wrong answer is not enough for an interstitial, but the right answer after it is.
        Game.Answer(false);
        Assert.DoesNotContain("interstitial shown", Player.reports);
        Game.Click("Next");
        Game.Answer(true);
        Assert.Contains("interstitial shown", Player.reports);
        Game.Click("Next");
        Game.Click("PlayAgain");
        Player.reports.Clear();
        // In the replayed round, a single wrong answer already brings the interstitial back.
        Game.Answer(false);
        Assert.Contains("interstitial shown", Player.reports);
    }

    [Fact]
    public void SaveFileWithARefusedTypeIsRefused() {
        GameDataManager data = Game.Boot();
        // A save file holding an ArrayList makes the next load throw SerializationException
        // instead of loading.
        using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "userData.dat"))) {
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { 1 });
        }
        Assert.Throws<SerializationException>(() => Game.Restart());
    }
}
