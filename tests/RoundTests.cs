/*
 * Plays rounds in the game scene and checks answering, scoring, the result and score panels, and
 * what a round saves. Game.StartLevel opens a level, optionally at a given question id, and
 * Game.Answer answers the current question right or wrong. The text and image ABCD, true/false and
 * letter-tile variants are also driven through their own buttons. Saved progress is read from
 * categoryPoints and categoryQuestionsAsked, either on the data the test holds or after
 * Game.Restart. A right answer scores 5 here, so a two-question round tops out at 10.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests {

    [Fact]
    public void LevelLoadsTheGameWhichShowsTheFirstQuestionASecondLaterAndOnlyThenTakesEscape() {
        Game.Boot();
        Game.OpenCategory("general");
        Player.reports.Clear();
        Player.Click("LevelButton");
        // 0.8 s after the click, the game scene is loaded but no question shows yet.
        Player.Settle(0.8f);
        Assert.Contains("scene loaded GameScene", Player.reports);
        Assert.Contains("CategoryNameText: General Science", Game.Screen);
        Assert.DoesNotContain("QuestionText", Game.Screen);
        // Escape pressed in that gap is ignored: no menu scene is loaded.
        Player.Escape();
        Player.Settle(0.1f);
        Assert.DoesNotContain("scene loaded MenuScene", Player.reports);

        // By about 1.9 s the first question is up, and Escape now goes back to the level list.
        Player.Settle(1);
        Assert.Contains("QuestionText", Game.Screen);
        Game.Escape();
        Assert.Contains("scene loaded MenuScene", Player.reports);
        Assert.Contains("[LevelButton 1] Level 1", Game.Screen);
    }

    [Fact]
    public void TextABCDRightAnswerScoresAndWrongOneFlashesTheRightButton() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-1");
        Assert.Contains("QuestionText: Which gas do plants take in from the air?", Game.Screen);
        Assert.Equal(4, Game.Count("[AnswerButton "));
        // Button 2 is the right answer for general-1-1, and it scores 5 points.
        Game.Click("AnswerButton", 2);
        Assert.Contains("sound correct", Player.reports);
        Assert.Contains("ResultText: Correct!", Game.Screen);
        Assert.Contains("PointsText: +5 points", Game.Screen);
        Assert.Contains("RoundScoreText: 5", Game.Screen);

        // general-2 needs 20 points in general, so they are set on freshly booted data before the
        // level is opened.
        Game.Boot().categoryPoints["general"] = 20;
        Game.StartLevel("general-2", "general-2-1");
        // A wrong pick scores nothing, and the round score stays at 0.
        Game.Click("AnswerButton", 1);
        Assert.Contains("sound wrong", Player.reports);
        Assert.Contains("ResultText: Wrong!", Game.Screen);
        Assert.DoesNotContain("PointsText", Game.Screen);
        Assert.Contains("RoundScoreText: 0", Game.Screen);
        // The right button, the one reading Eight, is found by its text and checked by the red
        // channel of its colour.
        TextAnswerButton right = Object.FindObjectOfType<TextABCDController>().answerButtonParent.GetComponentsInChildren<TextAnswerButton>().Single(b => b.buttonText.text == "Eight");
        Assert.Equal(0x3b / 255f, right.GetComponent<Image>().color.r, 3);
    }

    [Fact]
    public void TextTrueFalseTakesTheRightButtonFromTheQuestion() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-2");
        Assert.Contains("[TrueButton 1] True", Game.Screen);
        // The right answer here is false, so False scores and True does not.
        Game.Click("FalseButton");
        Assert.Contains("ResultText: Correct!", Game.Screen);

        Game.Boot();
        Game.StartLevel("general-1", "general-1-2");
        Game.Click("TrueButton");
        Assert.Contains("ResultText: Wrong!", Game.Screen);
    }

    [Fact]
    public void ImageABCDLoadsItsPictureAtItsOwnSize() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-5");
        // The image's rect takes the picture's own 320 × 200 size.
        Vector2 size = ((RectTransform)Object.FindObjectOfType<ImageABCDController>().QuestionImage.transform).sizeDelta;
        Assert.Equal(320, size.x);
        Assert.Equal(200, size.y);
        Game.Click("AnswerButton", 2);
        Assert.Contains("ResultText: Correct!", Game.Screen);
    }

    [Fact]
    public void ImageTrueFalseLoadsItsPictureAndTakesTheRightButton() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-6");
        Assert.Equal(320, ((RectTransform)Object.FindObjectOfType<ImageTrueFalseController>().QuestionImage.transform).sizeDelta.x);
        Game.Click("TrueButton");
        Assert.Contains("ResultText: Correct!", Game.Screen);
    }

    [Fact]
    public void ImageGuessFillsSlotsFromTilesAndGivesOneRetry() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-4");
        // general-1-4 shows 11 slots and 14 tiles, and each spelled letter takes one tile away.
        Assert.Equal(11, Game.Count("[Slot "));
        Assert.Equal(14, Game.Count("[Tile "));
        Game.Spell("SO");
        Assert.Contains("[Slot 1] S", Game.Screen);
        Assert.Contains("[Slot 2] O", Game.Screen);
        Assert.Equal(12, Game.Count("[Tile "));
        // Clicking a filled slot returns its tile (12 to 13), and Clear returns every placed tile
        // (back to 14).
        Game.Click("Slot", 1);
        Assert.Equal(13, Game.Count("[Tile "));
        Game.Click("Clear");
        Assert.Equal(14, Game.Count("[Tile "));
        Assert.DoesNotContain("[Slot 2] O", Game.Screen);

        // The first wrong answer offers Retry, which brings the same question back. A second wrong
        // answer removes Retry.
        Game.Answer(false);
        Assert.Contains("ResultText: Wrong!", Game.Screen);
        Game.Click("Retry");
        Assert.Contains("QuestionText: What do the Sun and its planets form?", Game.Screen);
        Game.Answer(false);
        Assert.Contains("ResultText: Wrong!", Game.Screen);
        Assert.DoesNotContain("[Retry 1]", Game.Screen);

        Game.Click("Next");
        Game.Answer(true);
        Assert.Contains("ResultText: Correct!", Game.Screen);
    }

    [Fact]
    public void ResultPanelCountsQuestionsAndCancelGoesBackToTheLevels() {
        Game.Boot();
        Game.StartLevel("discoveries-1");
        Game.Answer(true);
        // discoveries-1 has two questions, so the Next button reads Finish round on the second.
        Assert.Contains("QuestionIndexText: Question 1/2", Game.Screen);
        Assert.Contains("[Next 1] Next question", Game.Screen);
        Game.Click("Next");
        Game.Answer(false);
        Assert.Contains("QuestionIndexText: Question 2/2", Game.Screen);
        Assert.Contains("[Next 1] Finish round", Game.Screen);

        // Cancel leaves mid-round. Back in the level list the category still shows 0 points, so
        // the right answer given earlier was not kept.
        Game.Click("Cancel");
        Assert.Contains("scene loaded MenuScene", Player.reports);
        Assert.Contains("CategoryNameText: Discoveries", Game.Screen);
        Assert.Contains("CategoryPointsText: 0", Game.Screen);
    }

    [Fact]
    public void RoundEndSavesItsPointsAndUnlocksTheNextLevel() {
        Game.Boot();
        Game.StartLevel("discoveries-1");
        Game.Answer(true);
        Game.Click("Next");
        Game.Answer(true);
        Game.Click("Next");
        // Two right answers give 10 of 10. Level 2 needs 20, so 10 more are shown as needed.
        Assert.Contains("RoundScoreText: Score: <color=#6BEA00> 10</color> / 10", Game.Screen);
        Assert.Contains("NextLevelText: 10 more points to unlock Level 2", Game.Screen);

        // Play again clears the score panel, and a second round of 10 brings the total to 20,
        // which unlocks level 2.
        Game.Click("PlayAgain");
        Assert.DoesNotContain("RoundScoreText: Score", Game.Screen);
        Game.Answer(true);
        Game.Click("Next");
        Game.Answer(true);
        Game.Click("Next");
        Assert.Contains("NextLevelText: <color=#6BEA00> Level 2 unlocked!</color>", Game.Screen);
        Game.Click("Continue");
        Assert.Contains("CategoryPointsText: 20", Game.Screen);
        Assert.Contains("[LevelButton 2] Level 2 [level-unlocked]", Game.Screen);

        // Both the points and the two asked question ids must survive Game.Restart.
        GameDataManager data = Game.Restart();
        Assert.Equal(20, data.categoryPoints["discoveries"]);
        Assert.Equal(new[] { "discoveries-1-1", "discoveries-1-2" }, data.categoryQuestionsAsked["discoveries-1"].OrderBy(u => u));
    }

    [Fact]
    public void ScorePanelTellsWhatTheNextLevelNeedsAtItsThreshold() {
        // Each round here adds 5 points (one right, one wrong) to the saved points. 14 + 5 = 19 is
        // 1 short of 20 and 15 + 5 = 20 unlocks level 2; starting at 20 the level is already open,
        // so there is no next-level line, only Continue.
        foreach (KeyValuePair<int, string> saved in new Dictionary<int, string> {
            { 14, "NextLevelText: 1 more points to unlock Level 2" },
            { 15, "NextLevelText: <color=#6BEA00> Level 2 unlocked!</color>" },
            { 20, "[Continue 1]" } }) {
            Game.Boot().categoryPoints["famous"] = saved.Key;
            Game.StartLevel("famous-1");
            Game.Answer(true);
            Game.Click("Next");
            Game.Answer(false);
            Game.Click("Next");
            Assert.Contains(saved.Value, Game.Screen);
            Assert.Equal(saved.Key != 20, Game.Screen.Contains("NextLevelText"));
        }
    }

    [Fact]
    public void RoundTakesTenQuestionsAtMostUnaskedFirstAndRefillsFromTheAsked() {
        GameDataManager data = Game.Boot();
        for (int i = 0; i < 10; i++) {
            // Ten extra true/false questions take famous-1 past ten questions, so the round is
            // capped at 10.
            data.questions.Add(new Question {
                uuid = "extra-" + i, type = "text", category = "famous-1", answerType = "tf",
                properties = new Dictionary<string, object> { { "question", "Extra " + i } },
                answer = new Answer { properties = new Dictionary<string, object> { { "correctAnswer", true } } }
            });
        }
        Game.StartLevel("famous-1");
        Game.Answer(true);
        Assert.Contains("Question 1/10", Game.Screen);

        Game.Boot();
        // Starting at famous-1-2 makes it the first question and famous-1-1 the second.
        Game.StartLevel("famous-1", "famous-1-2");
        Assert.Contains("QuestionText: Marie Curie won two Nobel Prizes.", Game.Screen);
        Game.Answer(false);
        Game.Click("Next");
        Assert.Contains("QuestionText: Who described the laws of motion and gravity?", Game.Screen);
        Game.Answer(true);
        Game.Click("Next");
        // Only famous-1-1, answered right, is recorded as asked; the wrongly answered famous-1-2
        // is not.
        Assert.Equal(new[] { "famous-1-1" }, Game.Data.categoryQuestionsAsked["famous-1"]);
    }

    [Fact]
    public void KeyboardTilesAndAnswerCheckFollowTheAnswersLetters() {
        Game.Boot();
        Game.StartLevel("general-1", "general-1-3");
        AnswerKeyboardController keyboard = Object.FindObjectOfType<AnswerKeyboardController>();
        Question question = Game.Data.questions.Single(q => q.uuid == "general-1-3");
        // The answer is changed in place and Setup is run again on the same keyboard each time. A
        // 14-letter answer gets 21 tiles.
        question.answer.properties["correctAnswer"] = "abcdefghijklmn";
        keyboard.Setup(question);
        Player.Settle();
        Assert.Equal(21, Game.Count("[Tile "));

        // With a 13-letter and a 10-letter line, every slot's font size is 30.
        question.answer.properties["correctAnswer"] = "abcdefghijklm\nabcdefghij";
        keyboard.Setup(question);
        Assert.All(keyboard.answerButtonParent.GetComponentsInChildren<KeyboardAnswerButton>(), slot => Assert.Equal(30, slot.buttonText.fontSize));

        // Spaces and the line break take no slot, so "ab c" and "de" give 5 slots, and the
        // upper-case tiles ABCDE still match the lower-case answer.
        question.answer.properties["correctAnswer"] = "ab c\nde";
        keyboard.Setup(question);
        Player.Settle();
        Assert.Equal(5, Game.Count("[Slot "));
        Game.Spell("ABCDE");
        Assert.Contains("ResultText: Correct!", Game.Screen);
    }
}
