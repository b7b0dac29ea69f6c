/*
 * Holds one multiple-choice answer. Setup shows its text on the default blue, and a click colours
 * it green or red according to SetCorrect's flag and reports the choice to the ABCDController.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnswerButton : MonoBehaviour {
	public Text buttonText;
	private ABCDController abcdController;
	private bool isCorrect;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Setup(string answer) {
		buttonText.text = answer;

		Color c = new Color();
		ColorUtility.TryParseHtmlString("#09A6C6", out c);
		GetComponent<Image>().color = c;
	}

	public void SetCorrect(bool correct) {
		isCorrect = correct;
	}

	public void SetABCDController(ABCDController controller) {
		abcdController = controller;
	}

	public void HandleClick() {
		Color c = new Color();
		if (isCorrect) {
			ColorUtility.TryParseHtmlString("#3bb29c", out c);
			abcdController.Correct();
		} else {
			ColorUtility.TryParseHtmlString("#f4756f", out c);
			abcdController.Wrong();
		}
		GetComponent<Image>().color = c;
	}
}
