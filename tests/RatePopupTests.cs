/*
 * Checks when the "Do you like the game?" popup appears at the end of a round, using
 * showRatePopupCounter on the GameDataManager; two tests set it to 0 so that the first round end
 * asks. Answering rate, never or close leaves the counter at -1, and that value survives
 * Game.Restart.
 */
using Xunit;

public class RatePopupTests {

    /// <summary>
    /// Restarts the round from the score panel and plays it through, adding one more finished
    /// round.
    /// </summary>
    static void PlayAgain() {
        Game.Click("PlayAgain");
        Game.PlayRound();
    }

    [Fact]
    public void ThirdRoundEndAsksAndRatingNeverAsksAgain() {
        Game.Boot();
        Game.StartLevel("discoveries-1");
        Game.PlayRound();
        PlayAgain();
        Assert.DoesNotContain("[LikeYes 1]", Game.Screen);
        // After a fresh boot, the third round end is the first to ask.
        PlayAgain();
        Assert.Contains("QuestionText: Do you like the game?", Game.Screen);
        Game.Click("LikeYes");
        Assert.Contains("QuestionText: Would you like to rate the game? It means very much to us!", Game.Screen);
        Game.Click("RateYes");
        Assert.Contains("url market://details?id=com.example.sciencequiz", Player.reports);
        Assert.DoesNotContain("[RateLater 1]", Game.Screen);

        Assert.Equal(-1, Game.Restart().showRatePopupCounter);
    }

    [Fact]
    public void LaterAndCloseBringItBackOnTheNinthRoundEnd() {
        Game.Boot().showRatePopupCounter = 0;
        Game.StartLevel("discoveries-1");
        Game.PlayRound();
        Game.Click("LikeYes");
        // After Later, eight further round ends pass without the question, and the ninth asks
        // again.
        Game.Click("RateLater");
        Assert.DoesNotContain("[RateNever 1]", Game.Screen);
        for (int round = 0; round < 8; round++) {
            PlayAgain();
            Assert.DoesNotContain("[LikeYes 1]", Game.Screen);
        }
        PlayAgain();
        // Answering no shows a support contact instead of the rate question.
        Game.Click("LikeNo");
        Assert.Contains("support@quizstudio.example", Game.Screen);
        Game.Click("Close");
        Assert.DoesNotContain("[Close 1]", Game.Screen);
        Assert.Equal(-1, Game.Data.showRatePopupCounter);
    }

    [Fact]
    public void NeverStopsTheQuestionForGood() {
        Game.Boot().showRatePopupCounter = 0;
        Game.StartLevel("discoveries-1");
        Game.PlayRound();
        Game.Click("LikeYes");
        Game.Click("RateNever");
        Assert.DoesNotContain("url market://details?id=com.example.sciencequiz", Player.reports);
        Assert.Equal(-1, Game.Restart().showRatePopupCounter);
    }
}
