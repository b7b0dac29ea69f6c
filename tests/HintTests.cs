/*
 * Drives the hint popup of a letter-tile question through the Game and Player helpers. Outcomes
 * are read from the text in Game.Screen and from the credits field of the GameDataManager that
 * Game.Boot returns. Each test boots, starts level general-1 on question general-1-3, whose answer
 * is ATOM, and sets credits directly to test the two paid hints: removing decoy tiles and filling
 * in a letter. Game.Restart checks that the credits spent are kept.
 */
using Xunit;

public class HintTests {

    [Fact]
    public void RemoveUselessTakesThreeDecoysForTenCreditsUntilNoneIsLeft() {
        GameDataManager data = Game.Boot();
        Game.StartLevel("general-1", "general-1-3");
        Game.Spell(Game.Decoy("ATOM").ToString());
        // Nine credits is one short of the ten this hint costs, so the click below must change
        // nothing: the tile count stays at 13, the 14 tiles less the decoy just spelled into slot
        // 1.
        data.credits = 9;
        Game.Click("Hint");
        Assert.Contains("HintPopupCreditsText: Your credits: 9", Game.Screen);
        Game.Click("HintRemoveUseless");
        Assert.Equal(9, data.credits);
        Assert.Equal(13, Game.Count("[Tile "));

        data.credits = 100;
        // The first paid removal: 100 drops to 90 and the popup closes.
        Game.Click("HintRemoveUseless");
        Assert.Equal(90, data.credits);
        Assert.DoesNotContain("[HintRemoveUseless 1]", Game.Screen);
        // ATOM leaves ten decoys, one of them in slot 1, so removals take 3, 3, 3 and then 1. The
        // fifth click finds none left, and 60 credits means only four of the five clicks were
        // charged (100 - 4 × 10).
        for (int i = 0; i < 4; i++) {
            Game.Click("Hint");
            Game.Click("HintRemoveUseless");
        }
        Assert.Equal(60, data.credits);
        Assert.Equal(4, Game.Count("[Tile "));
        // Slot 1 is empty again because the decoy spelled into it was among those removed.
        Assert.Contains("[Slot 1] " + System.Environment.NewLine, Game.Screen);
        Assert.Equal(60, Game.Restart().credits);
    }

    [Fact]
    public void FillInFixesWrongLettersFirstAndChecksAFullAnswer() {
        GameDataManager data = Game.Boot();
        Game.StartLevel("general-1", "general-1-3");
        char decoy = Game.Decoy("ATOM");
        Game.Spell(decoy.ToString());
        // Fill-in costs 15, so 14 credits leave the decoy in slot 1 untouched.
        data.credits = 14;
        Game.Click("Hint");
        Game.Click("HintFillIn");
        Assert.Equal(14, data.credits);
        Assert.Contains("[Slot 1] " + decoy, Game.Screen);

        data.credits = 100;
        // With enough credits, the wrong letter in slot 1 is replaced first, by A, and 100 drops
        // to 85.
        Game.Click("HintFillIn");
        Assert.Equal(85, data.credits);
        Assert.Contains("[Slot 1] A", Game.Screen);
        // Spelling TO leaves only slot 4 open. Filling it completes ATOM, the answer is checked at
        // once, and the saved credits are 85 - 15 = 70.
        Game.Spell("TO");
        Game.Click("Hint");
        Game.Click("HintFillIn");
        Assert.Contains("[Slot 4] M", Game.Screen);
        Assert.Contains("ResultText: Correct!", Game.Screen);
        Assert.Equal(70, Game.Restart().credits);
    }

    [Fact]
    public void FillInTakingItsLetterFromAnotherSlotGivesBackTheTileItReplaces() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-3");
        for (int i = 0; i < 4; i++) {
            Game.Click("Hint");
            Game.Click("HintRemoveUseless");
        }
        // After the removals only A, T, O and M remain. TA puts the wrong T in slot 1, so fill-in
        // must bring the A over from slot 2.
        Game.Spell("TA");
        Game.Click("Hint");
        Game.Click("HintFillIn");
        // Either outcome must put the T tile back on the keyboard, or the remaining letters could
        // not finish the word.
        Game.Spell(Game.Screen.Contains("[Slot 1] A") ? "TOM" : "AOM");
        Assert.Contains("ResultText: Correct!", Game.Screen);
    }

    [Fact]
    public void PopupsCloseOpenTheGamesShopAndGiveUpCountsWrong() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-3");
        Game.Click("Hint");
        Game.Click("HintCancel");
        Assert.DoesNotContain("[HintFillIn 1]", Game.Screen);

        Game.Click("Hint");
        // Cleared so that the check below sees only reports made after the shop opens.
        Player.reports.Clear();
        Game.Click("HintGetMoreCredits");
        Assert.Contains("CreditsLabelText: Your credits: 100", Game.Screen);
        // Escape closes only the shop opened from the hint popup and must not load the menu scene.
        Game.Escape();
        Assert.DoesNotContain("[CloseShop 1]", Game.Screen);
        Assert.DoesNotContain("scene loaded MenuScene", Player.reports);

        Game.Click("GiveUp");
        Game.Click("GiveUpCancel");
        Assert.DoesNotContain("[GiveUpConfirm 1]", Game.Screen);
        Game.Click("GiveUp");
        Game.Click("GiveUpConfirm");
        Assert.Contains("ResultText: Wrong!", Game.Screen);
    }
}
