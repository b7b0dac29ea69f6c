/*
 * Fills the end-of-round panel with the score line and slider. It also shows a message saying
 * whether the next category is unlocked, based on the points saved for the mixed-points category.
 * Retry rebuilds the round through GameplayMixedRoundController's layout, question set and next
 * question, in that order; Next returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MixedRoundScorePanelController : MonoBehaviour {
	public GameController GameController;
	public GameplayMixedRoundController GameplayMixedRoundController;
	public Slider RoundScoreSlider;
	public Text RoundScoreText;
	public Text NextLevelText;

	void Start () {
	}

	void Update () {
	}

	public void Setup(int pointsScored, int pointsTotal, Category mixedPointsCategory, Category nextCategory) {
		GameDataManager dataManager = FindObjectOfType<GameDataManager>();

		string color = "#6BEA00";

		if (nextCategory != null) {
			
			int categoryPoints = dataManager.categoryPoints[mixedPointsCategory.id];

			if (categoryPoints >= nextCategory.categoryPointsNeeded) {
				NextLevelText.text = "<color=" + color + "> " + nextCategory.name + " unlocked!</color>";
			} else {
				// E.g. 100 needed and 70 saved gives 30 more points to unlock.
				NextLevelText.text = (nextCategory.categoryPointsNeeded - categoryPoints ) + " more points to unlock " + nextCategory.name;
			}
		} else {
			NextLevelText.text = string.Empty;
		}

		// A zero score hides the slider's second child and turns the score red; the colour changes
		// after the unlock message, so that message stays green.
		if (pointsScored == 0) {
			RoundScoreSlider.gameObject.transform.GetChild(1).gameObject.SetActive(false);
			color = "#F54236";
		} else {
			RoundScoreSlider.gameObject.transform.GetChild(1).gameObject.SetActive(true);
			RoundScoreSlider.maxValue = pointsTotal;
			RoundScoreSlider.value = pointsScored;
		}

		RoundScoreText.text = "Score: <color=" + color + "> " + pointsScored + "</color> / " + pointsTotal;
	}

	public void OnClickRetry() {
		GameplayMixedRoundController.SetupLayout();
		GameplayMixedRoundController.SetupQuestionSet();
		GameplayMixedRoundController.NextQuestion();
	}

	public void OnClickNext() {
		FindObjectOfType<SoundManager>().PlayMenuClickSound();
		GameController.GoToMenu();
	}
}
