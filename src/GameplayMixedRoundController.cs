/*
 * Plays one round of up to ten questions from the chosen category. SetupQuestionSet prefers
 * questions not yet answered correctly in earlier rounds, and NextQuestion hands the head of
 * roundQuestions to the game controller. Correct and Wrong show the result panel, and
 * SetupNextQuestion or RepeatQuestion then moves on or retries. EndRound adds the round's points
 * to the parent category, stores the asked list in GameDataManager, shows the score and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayMixedRoundController : GameplayController {
    
    public GameController gameController;

    public GameObject AnswerResult;
    public GameObject ScorePanel;

    public RatePopupController RatePopupController;

    /// <summary>
    /// Parent of currentCategory. Points are stored under its id, and those points unlock its
    /// sub-categories.
    /// </summary>
    Category currentMixedPointsCategory;
    Category currentCategory;

    /// <summary>
    /// Questions still to play. Index 0 is the current question until SetupNextQuestion removes it.
    /// </summary>
    List<Question> roundQuestions;
    List<Question> roundQuestionsAsked;
    /// <summary>
    /// UUIDs answered correctly in this category. This is the list held by GameDataManager when one
    /// exists, and EndRound writes it back.
    /// </summary>
    List<string> categoryQuestionsAskedUUIDs;

    int currentRoundPoints;
    int allRoundPoints;

    // Use this for initialization
    public override void Start () {
        base.Start();
    }

    public override void StartGameplay() {
        base.StartGameplay();
        SetupLayout();
        SetupQuestionSet();
        NextQuestion();
    }
	
    public void SetupLayout() {
        AnswerResult.SetActive(false);
        ScorePanel.SetActive(false);
    }

    public void SetupQuestionSet() {
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        currentCategory = (Category)gdm.getProperty("game_category");
        currentMixedPointsCategory = gdm.GetParentCategory(currentCategory);
        List<Question> questionsFromCurrentCategory = new List<Question>();
        foreach (Question q in gdm.questions) {
            if (q.category.Equals(currentCategory.id)) {
                questionsFromCurrentCategory.Add(q);
            }
        }
        // Shuffled so that the questions picked below come in a different order each round.
        Utility.ShuffleList(questionsFromCurrentCategory);
        // A round has ten questions, or fewer if the category holds fewer.
        int questionCount = 10;
        if(questionCount > questionsFromCurrentCategory.Count) {
            questionCount = questionsFromCurrentCategory.Count;
        }
        roundQuestions = new List<Question>();
        roundQuestionsAsked = new List<Question>();
        if (gdm.categoryQuestionsAsked.ContainsKey(currentCategory.id)) {
            categoryQuestionsAskedUUIDs = gdm.categoryQuestionsAsked[currentCategory.id];
        }
        else {
            categoryQuestionsAskedUUIDs = new List<string>();
        }
        for (int i = 0; i < questionsFromCurrentCategory.Count; i++) {
            // Unasked questions are moved out of the pool, so only already-asked ones remain
            // afterwards; i-- makes up for the removed entry.
            if (!categoryQuestionsAskedUUIDs.Contains(questionsFromCurrentCategory[i].uuid)) {
                roundQuestions.Add(questionsFromCurrentCategory[i]);
                questionsFromCurrentCategory.RemoveAt(i);
                i--;
            }
            if(roundQuestions.Count >= questionCount) {
                break;
            }
        }
        // Too few unasked questions: the asked history is cleared and the rest is filled from the
        // asked remainder. For example, with 12 questions of which 9 were asked, the round gets 3
        // new ones plus 7 of the remaining 9.
        if(roundQuestions.Count < questionCount) {
            categoryQuestionsAskedUUIDs.Clear();
            int rest = questionCount - roundQuestions.Count;
            for(int i = 0; i < rest; i++) {
                roundQuestions.Add(questionsFromCurrentCategory[i]);
            }
        }
        currentRoundPoints = 0;
        // Maximum score for the round, e.g. 10 questions at 5 points each gives 50.
        allRoundPoints = roundQuestions.Count * currentCategory.mixedPointsForAnswer;
    }

    public void NextQuestion() {
        // The question is shown without being removed, so it stays at index 0 and RepeatQuestion
        // can show it again.
        gameController.ShowQuestion(roundQuestions[0]);
        roundQuestionsAsked.Add(roundQuestions[0]);
    }

    public override void Correct() {
        // Only correct answers are recorded as asked, so missed questions can come back in later
        // rounds.
        categoryQuestionsAskedUUIDs.Add(roundQuestions[0].uuid);
        currentRoundPoints += currentCategory.mixedPointsForAnswer;
        MixedRoundAnswerResultController marrc = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
        // The current question sits in both lists, hence the minus one. On the first of ten
        // questions, asked is 1 and remaining is 10, which gives 1 of 10.
        marrc.Correct(currentCategory.mixedPointsForAnswer, roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
        AnswerResult.SetActive(true);
        Animator animator = AnswerResult.GetComponent<Animator>();
        animator.Play("fade-in");

        GameDataManager gdm = FindObjectOfType<GameDataManager>();

        // Stored overall progress plus this round's points; from 4 on, an interstitial ad is shown
        // after each answer.
        int progressOverall = gdm.GetProgressOverall() + currentRoundPoints;
        if (progressOverall >= 4) {
            FindObjectOfType<AdManager>().ShowInterstitial();
        }
    }

    public override void Wrong(List<string> parameters) {
        if (parameters.Contains("try_again")) {
            MixedRoundAnswerResultController marrc = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
            marrc.TryAgain(roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
        }
        else {
            MixedRoundAnswerResultController marrc = AnswerResult.GetComponent<MixedRoundAnswerResultController>();
            marrc.Wrong(roundQuestionsAsked.Count, roundQuestionsAsked.Count + roundQuestions.Count - 1);
        }
        AnswerResult.SetActive(true);
        Animator animator = AnswerResult.GetComponent<Animator>();
        animator.Play("fade-in");

        GameDataManager gdm = FindObjectOfType<GameDataManager>();

        int progressOverall = gdm.GetProgressOverall() + currentRoundPoints;
        if (progressOverall >= 4) {
            FindObjectOfType<AdManager>().ShowInterstitial();
        }
    }

    public void SetupNextQuestion() {
        // Frees the input that the stage blocked while the result played.
        SetButtonsEnabled(true);
        Animator animator = AnswerResult.GetComponent<Animator>();
        animator.Play("not-visible");
        AnswerResult.SetActive(false);
        // Drops the answered question; an empty list ends the round.
        roundQuestions.RemoveAt(0);
        if (roundQuestions.Count > 0) {
            NextQuestion();
        }
        else {
            EndRound();
        }
    }

    void EndRound() {
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        int pointsToUpdate = currentRoundPoints;
        if (gdm.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
            pointsToUpdate += gdm.categoryPoints[currentMixedPointsCategory.id];
        }
        // Called before the points are written below, because it compares the stored points with
        // the stored points plus this round.
        Category c = CheckNextCategoryUnlocked();
        gdm.categoryPoints[currentMixedPointsCategory.id] = pointsToUpdate;
        gdm.categoryQuestionsAsked[currentCategory.id] = categoryQuestionsAskedUUIDs;
        if(c == null) {
            // With no new unlock, the score panel gets the next still-locked category instead, or
            // null if none is left.
            c = CheckNearestCategoryToUnlock();
        }
        ScorePanel.SetActive(true);
        MixedRoundScorePanelController mrspc = ScorePanel.GetComponent<MixedRoundScorePanelController>();
        mrspc.Setup(currentRoundPoints, allRoundPoints, currentMixedPointsCategory, c);
        RatePopupController.Show();
        // Saved after Show, so the counter it changed is kept too.
        gdm.SaveUserData();
    }

    /// <summary>
    /// Returns the first sub-category whose threshold lies above the old total and at or below the
    /// new one. Example: with 40 stored and 30 won this round, a category needing 50 is returned,
    /// but one needing 40 is not.
    /// </summary>
    Category CheckNextCategoryUnlocked() {
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        int points = 0;
        if (gdm.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
            points = gdm.categoryPoints[currentMixedPointsCategory.id];
        }
        int newPoints = points + currentRoundPoints;
        foreach (Category c in currentMixedPointsCategory.categories) {
            if (c.categoryPointsNeeded > points && c.categoryPointsNeeded <= newPoints) {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first sub-category, in list order, whose threshold is above the stored points.
    /// </summary>
    Category CheckNearestCategoryToUnlock() {
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        int points = 0;
        if (gdm.categoryPoints.ContainsKey(currentMixedPointsCategory.id)) {
            points = gdm.categoryPoints[currentMixedPointsCategory.id];
        }
        foreach (Category c in currentMixedPointsCategory.categories) {
            if (c.categoryPointsNeeded > points) {
                return c;
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the current question again without adding it to roundQuestionsAsked, so the progress
    /// count stays the same.
    /// </summary>
    public void RepeatQuestion() {
        UntouchableOverlay.SetActive(false);
        AnswerResult.SetActive(false);
        gameController.ShowQuestion(roundQuestions[0]);
        Animator animator = AnswerResult.GetComponent<Animator>();
        animator.Play("not-visible");
    }

    public int GetCurrentRoundPoints() {
        return currentRoundPoints;
    }

    public int GetAllRoundPoints() {
        return allRoundPoints;
    }
}
