/*
 * Represents one letter tile. Tapping plays a sound, hides the tile and asks the answer keyboard
 * to put its letter in the next empty slot, so SetAnswerKeyboard must be called first. ResetButton
 * makes the tile vanish and reappear after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyboardAvailableButton : MonoBehaviour {
	private AnswerKeyboardController answerKeyboard;
	public Text buttonText;
	public AudioClip ClickSound;

	private void Start() {
	}

	private void Update() {
	}

	public void Setup (string letter) {
		buttonText.text = letter;
	}

	public void OnClick() {
		GetComponent<AudioSource>().PlayOneShot(ClickSound);
		HideButton();
		answerKeyboard.FillNextAnswerButton(this);
	}

	public void HideButton() {
		gameObject.GetComponent<Button>().interactable = false;
		Animator animator = gameObject.GetComponent<Animator>();
		animator.Play("shrink");
	}

	public void SetAnswerKeyboard(AnswerKeyboardController answerKeyboard) {
		this.answerKeyboard = answerKeyboard;
	}

	public void ResetButton(float delay) {
		Animator animator = gameObject.GetComponent<Animator>();
		animator.Play("not-visible");
		StartCoroutine(ResetWithDelay(delay));
	}

	public IEnumerator ResetWithDelay(float delay) {
		// The tile becomes tappable immediately, before the delayed grow-in animation plays.
		GetComponent<Button>().interactable = true;
		yield return new WaitForSeconds(delay);
		Animator animator = gameObject.GetComponent<Animator>();
		animator.Play("enlarge");
	}
}
