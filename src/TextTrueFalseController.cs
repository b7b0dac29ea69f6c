/*
 * Text-only true/false stage. ShowQuestion sets the text, marks the correct button and shows both
 * buttons after a delay. Correct and Wrong report straight to the game controller after the sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTrueFalseController : TrueFalseController {

    public Image CategoryImage;
    public Text QuestionText;
    public GameObject QuestionScrollView;
    public GameObject TrueButton;
    public GameObject FalseButton;

    // Use this for initialization
    public override void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowQuestion(Question question) {
        QuestionText.text = (string)question.properties["question"];
        Animator animatorQuestion = QuestionScrollView.GetComponent<Animator>();
        animatorQuestion.Play("enlarge-horizontal");
        // A bool, where true makes the True button the correct one.
        bool answer = (bool)question.answer.properties["correctAnswer"];
        TrueFalseButton t = TrueButton.GetComponent<TrueFalseButton>();
        // Both buttons are cleared and hidden before one is marked, so no mark or visibility
        // carries over from the last question.
        t.SetCorrect(false);
        Animator trueAnimator = TrueButton.GetComponent<Animator>();
        trueAnimator.Play("not-visible");
        TrueFalseButton f = FalseButton.GetComponent<TrueFalseButton>();
        f.SetCorrect(false);
        Animator falseAnimator = FalseButton.GetComponent<Animator>();
        falseAnimator.Play("not-visible");
        if (answer) {
            t.SetCorrect(true);
        }
        else {
            f.SetCorrect(true);
        }
        StartCoroutine(SetupButtons());
    }

    IEnumerator SetupButtons() {
        // True enlarges after 0.2 seconds, and False 0.1 seconds later.
        yield return new WaitForSeconds(0.2f);
        Animator trueAnimator = TrueButton.GetComponent<Animator>();
        trueAnimator.Play("enlarge");
        yield return new WaitForSeconds(0.1f);
        Animator falseAnimator = FalseButton.GetComponent<Animator>();
        falseAnimator.Play("enlarge");
    }

    public override void Correct() {
        base.Correct();
        gameController.Correct();
    }

    public override void Wrong() {
        base.Wrong();
        // No try-again is offered, since the parameter list is empty.
        gameController.Wrong(new List<string>());
    }
}
