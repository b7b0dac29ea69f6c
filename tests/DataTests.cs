/*
 * Boots the game on a fresh save folder and checks what GameDataManager loaded: the three category
 * ids in order, two levels per category needing 0 and 20 points, sixteen questions with six in
 * general-1, and for each question a text, an image exactly when its type is image, and a correct
 * answer fitting its answer type.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DataTests {

    [Fact]
    public void GameDataManagerLoadsTheCategoriesAndEveryQuestionFile() {
        GameDataManager data = Game.Boot();

        Assert.Equal(new[] { "general", "discoveries", "famous" }, data.categories.Select(c => c.id));
        Assert.All(data.categories, c => Assert.Equal(new[] { 0, 20 }, c.categories.Select(l => l.categoryPointsNeeded)));
        Assert.Equal(16, data.questions.Count);
        Assert.Equal(6, data.questions.Count(q => q.category == "general-1"));
        foreach (Question q in data.questions) {
            Assert.IsType<string>(q.properties["question"]);
            Assert.Equal(q.type == "image", q.properties.ContainsKey("image"));
            object correct = q.answer.properties["correctAnswer"];
            if (q.answerType == "text_abcd") {
                List<string> answers = (List<string>)q.answer.properties["answers"];
                // A text_abcd answer is an index into its answers list, so it must lie between 0
                // and the last index.
                Assert.InRange((int)correct, 0, answers.Count - 1);
            }
            else if (q.answerType == "tf") {
                Assert.IsType<bool>(correct);
            }
            else {
                Assert.Equal("guess", q.answerType);
                Assert.IsType<string>(correct);
            }
        }
    }
}
