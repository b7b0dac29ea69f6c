/*
 * Shows a level button for a category. Setup compares the player's points with the category's
 * threshold, tints locked buttons and picks a locked or unlocked sprite. Clicks open unlocked
 * levels through MixedLevelChoiceController and play a locked sound otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MixedLevelButton : MonoBehaviour {
	public Text nameText;
	public Text unlockedText;
	public Image buttonImage;
	private MixedLevelChoiceController levelChoiceController;
	private Category category;
	private bool unlocked;

	void Start () {
		levelChoiceController = FindObjectOfType<MixedLevelChoiceController>();
	}

	void Update () {
	}

	public void Setup(Category category, int categoryPoints) {
		this.category = category;
		nameText.text = category.name;

		// The level is unlocked once points reach the threshold, e.g. 40 needed with 40 earned
		// gives 0.
		int pointsUntilUnlock = category.categoryPointsNeeded - categoryPoints;

		unlocked = false;
		Sprite newSprite;
		
		if (pointsUntilUnlock > 0) {
			unlocked = false;
			Color lockedColor = Color.white;
			ColorUtility.TryParseHtmlString("#FFB0A7", out lockedColor);

			Image[] allImages = GetComponentsInChildren<Image>();
			foreach (Image image in allImages) {
				// The main image keeps its colour; only the other child images get the tint.
				if (!image.Equals(buttonImage)) {
					image.color = lockedColor;
				}
			}

			newSprite = Resources.Load<Sprite>("category-images/level-locked");
		} else {
			unlocked = true;
			newSprite = Resources.Load<Sprite>("category-images/level-unlocked");
		}
		
		buttonImage.sprite = newSprite;
	}

	public void HandleClick() {
		if (unlocked) {
			FindObjectOfType<SoundManager>().PlayMenuClickSound();
			levelChoiceController.OnClickLevel(category);
		} else {
			FindObjectOfType<SoundManager>().PlayMenuLockedSound();
		}
	}
}
