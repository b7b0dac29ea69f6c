/*
 * Text-only multiple-choice stage. ShowQuestion sets the text and lets the base build the answer
 * buttons, and Correct and Wrong add the base result sequence after the sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextABCDController : ABCDController {

    public Text QuestionText;
    public GameObject QuestionScrollView;

    // Use this for initialization
    public override void Start () {
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void ShowQuestion(Question question) {
        QuestionText.text = (string)question.properties["question"];
        Animator animatorQuestion = QuestionScrollView.GetComponent<Animator>();
        animatorQuestion.Play("enlarge-horizontal");
        // The buttons are built after the text animation starts.
        ShowAnswers(question);
    }

    public override void Correct() {
        base.Correct();
        StartCoroutine(GameControllerAnswer(true));
    }

    public override void Wrong() {
        base.Wrong();
        StartCoroutine(GameControllerAnswer(false));
    }
}
