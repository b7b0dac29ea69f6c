/*
 * Represents one answer slot, remembering the tile whose letter it shows. Tapping a filled slot
 * sends that tile back to the keyboard and empties the slot. The fillable flag and Animator states
 * mark spaces as transparent and placed letters as correct or wrong.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardAnswerButton : MonoBehaviour {
	public Text buttonText;
	public AudioClip ClickSound;
	private KeyboardAvailableButton availableButton;
	private bool fillable;

	private void Start() {
	}

	private void Update() {
	}

	public void OnClick() {
		if (availableButton != null) {
			GetComponent<AudioSource>().PlayOneShot(ClickSound);
			availableButton.ResetButton(0);
			DetachAvailableButton();
		}
	}

	/// <summary>
	/// Leaves the tile's own state alone; callers decide whether to reset it or keep it hidden.
	/// </summary>
	public void DetachAvailableButton() {
		buttonText.text = string.Empty;
		availableButton = null;
	}

	public void SetAvailableButton(KeyboardAvailableButton availableButton) {
		this.availableButton = availableButton;
		// Only copies the tile's letter; hiding the tile is left to its caller.
		buttonText.text = availableButton.buttonText.text;
	}

	public void SetCorrectAvailableButton(KeyboardAvailableButton availableButton) {
		this.availableButton = availableButton;
		buttonText.text = availableButton.buttonText.text;
		// Disables the slot so a hinted letter cannot be tapped out; ResetButton enables it again.
		gameObject.GetComponent<Button>().interactable = false;
		MarkAsCorrect();
	}

	public KeyboardAvailableButton GetAvailableButton() {
		return availableButton;
	}

	public void ResetButton() {
		availableButton = null;
		buttonText.text = string.Empty;
		gameObject.GetComponent<Button>().interactable = true;
		GetComponent<Animator>().Play("reset");
	}

	public void MarkAsCorrect() {
		GetComponent<Animator>().Play("mark-correct");
	}

	public void MarkAsWrong() {
		GetComponent<Animator>().Play("mark-wrong");
	}

	public void SetFontSize(int size)
	{
		buttonText.fontSize = size;
	}

	public void SetFillable(bool fillable) {
		this.fillable = fillable;
		if (fillable) {
			GetComponent<Animator>().Play("reset");
		} else {
			GetComponent<Animator>().Play("transparent");
		}
	}

	public bool IsFillable() {
		return fillable;
	}
}
