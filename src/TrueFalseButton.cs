/*
 * Reports a click as correct or wrong to its TrueFalseController, according to the flag given by
 * SetCorrect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrueFalseButton : MonoBehaviour {
	private bool isCorrect;
	public TrueFalseController trueFalseController;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetCorrect(bool correct) {
		isCorrect = correct;
	}

	public void SetTextTFController(TrueFalseController controller) {
		trueFalseController = controller;
	}

	public void HandleClick() {
		if (isCorrect) {
			trueFalseController.Correct();
		} else {
			trueFalseController.Wrong();
		}
	}
}
