/*
 * Fills the result panel shown after each question of a mixed round. Correct, Wrong and TryAgain
 * each write the question counter, the next-button caption, the result text and colour, and the
 * round score read from GameplayMixedRoundController. They differ only in whether the points line
 * shows and whether the retry button appears, which TryAgain alone enables. The buttons route back
 * to GameplayMixedRoundController for the next or repeated question, or to the menu through
 * GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class MixedRoundAnswerResultController : MonoBehaviour {
	public GameController GameController;
	public GameplayMixedRoundController GameplayMixedRoundController;
    public Text QuestionIndexText;
	public Text ResultText;
	public Text PointsText;
	public Text RoundScoreText;
	public Text NextButtonText;
	public GameObject RetryButton;

	private void Start () {
	}

	private void Update () {
	}
	
	public void Correct(int points, int currentQuestion, int allQuestions) {
		QuestionIndexText.text = "Question " + currentQuestion + "/" + allQuestions;
		
		// On the last question, e.g. 5/5, the button reads Finish round instead.
		if (currentQuestion < allQuestions) {
			NextButtonText.text = "Next question";
		} else {
			NextButtonText.text = "Finish round";
		}

		ResultText.text = "Correct!";
		ResultText.color = new Color(0.42f, 0.92f, 0.00f);

		PointsText.gameObject.SetActive(true);
		PointsText.text = "+" + points + " points";

		// The round total comes from the round controller, not from the points passed in here.
		int pointsScored = GameplayMixedRoundController.GetCurrentRoundPoints();
		RoundScoreText.text = pointsScored.ToString();

		RetryButton.SetActive(false);
	}

	public void Wrong(int currentQuestion, int allQuestions) {
		QuestionIndexText.text = "Question " + currentQuestion + "/" + allQuestions;

		if (currentQuestion < allQuestions) {
			NextButtonText.text = "Next question";
		} else {
			NextButtonText.text = "Finish round";
		}

		ResultText.text = "Wrong!";
		ResultText.color = new Color(0.96f, 0.26f, 0.21f);

		PointsText.gameObject.SetActive(false);

		int pointsScored = GameplayMixedRoundController.GetCurrentRoundPoints();
		RoundScoreText.text = pointsScored.ToString();

		RetryButton.SetActive(false);
	}

	public void TryAgain(int currentQuestion, int allQuestions) {
		QuestionIndexText.text = "Question " + currentQuestion + "/" + allQuestions;

		if (currentQuestion < allQuestions) {
			NextButtonText.text = "Next question";
		} else {
			NextButtonText.text = "Finish round";
		}
		
		ResultText.text = "Wrong!";
		ResultText.color = new Color(0.96f, 0.26f, 0.21f);

		PointsText.gameObject.SetActive(false);

		int pointsScored = GameplayMixedRoundController.GetCurrentRoundPoints();
		RoundScoreText.text = pointsScored.ToString();

		RetryButton.SetActive(true);
	}

	public void OnClickNext() {
		GameplayMixedRoundController.SetupNextQuestion();
	}

	public void OnClickRetry() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameplayMixedRoundController.RepeatQuestion();
	}

	public void OnClickCancel() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameController.GoToMenu();
	}
}
