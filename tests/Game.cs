using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as a player would: boots, clicks, presses Escape and reads the screen.</summary>
static class Game {
    public static GameDataManager Data {
        get { return UnityEngine.Object.FindObjectOfType<GameDataManager>(); }
    }

    /// <summary>A fresh boot with its own save folder.</summary>
    public static GameDataManager Boot() {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests", Guid.NewGuid().ToString()));
        Player.Boot();
        return Data;
    }

    /// <summary>Starts the game again on the same save folder.</summary>
    public static GameDataManager Restart() {
        Player.Boot();
        return Data;
    }

    public static void Click(string name, int n = 1) {
        Assert.True(Player.Click(name, n), "no shown " + name + " " + n + " in\n" + Player.Screen());
        Player.Settle();
    }

    public static void Escape() {
        Player.Escape();
        Player.Settle();
    }

    public static string Screen {
        get { return Player.Screen(); }
    }

    /// <summary>Opens a level's list from the main menu, e.g. "general".</summary>
    public static void OpenCategory(string parentId) {
        Click("Start");
        Click(char.ToUpper(parentId[0]) + parentId.Substring(1));
    }

    /// <summary>
    /// From the main menu, starts a round of a level such as "general-1"; with first given, every
    /// other question of the level counts as answered before, so that one comes first.
    /// </summary>
    public static void StartLevel(string level, string first = null) {
        if (first != null) {
            Data.categoryQuestionsAsked[level] = Data.questions.Where(q => q.category == level && q.uuid != first).Select(q => q.uuid).ToList();
        }
        OpenCategory(level.Split('-')[0]);
        Click("LevelButton", int.Parse(level.Split('-')[1]));
    }

    /// <summary>Answers the shown question right or wrong, whatever its kind.</summary>
    public static void Answer(bool right) {
        Question q = Data.questions.First(x => Screen.Contains("QuestionText: " + x.properties["question"]));
        object correct = q.answer.properties["correctAnswer"];
        if (q.answerType == "tf") {
            Click((bool)correct == right ? "TrueButton" : "FalseButton");
        }
        else if (q.answerType == "text_abcd") {
            Click("AnswerButton", ((int)correct + (right ? 0 : 1)) % 4 + 1);
        }
        else {
            string word = ((string)correct).ToUpper().Replace(" ", "").Replace("\n", "");
            Spell(right ? word : new string(word.Reverse().ToArray()));
        }
    }

    /// <summary>Answers every question of the round right, up to its score panel.</summary>
    public static void PlayRound() {
        while (!Screen.Contains("[PlayAgain 1]")) {
            Answer(true);
            Click("Next");
        }
    }

    /// <summary>A shown tile whose letter is not in the word.</summary>
    public static char Decoy(string word) {
        return Regex.Matches(Screen, @"\[Tile \d+\] (\w)").Cast<Match>().Select(m => m.Groups[1].Value[0]).First(c => !word.Contains(c));
    }

    /// <summary>Clicks the shown tile of each letter in turn.</summary>
    public static void Spell(string letters) {
        foreach (char letter in letters) {
            Match tile = Regex.Match(Screen, @"\[Tile (\d+)\] " + letter + "\r?$", RegexOptions.Multiline);
            Assert.True(tile.Success, "no tile " + letter + " in\n" + Screen);
            Click("Tile", int.Parse(tile.Groups[1].Value));
        }
    }

    public static int Count(string line) {
        return Screen.Split('\n').Count(l => l.StartsWith(line));
    }
}
