/*
 * True/false stage with a picture. ShowQuestion loads the image, marks which of the two buttons is
 * correct, hides both and starts SetupButtons to show them. Correct and Wrong play the sound
 * through the base and report to the game controller at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageTrueFalseController : TrueFalseController {

    public Text QuestionText;
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;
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
        // Destroys the last question's texture and sprite, since each question loads new ones and
        // they would otherwise stay in memory.
        if (QuestionImage.sprite != null) {
            Texture2D oldTexture = QuestionImage.sprite.texture;
            if (oldTexture != null) {
                Destroy(oldTexture);
            }
            Destroy(QuestionImage.sprite);
        }
        QuestionText.text = (string)question.properties["question"];
        Texture2D texture = GameDataManager.LoadJPG((string)question.properties["image"]);
        // Full-texture sprite with a centred pivot; SetNativeSize matches the Image to the
        // texture's pixel size.
        Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        QuestionImage.sprite = sprite;
        QuestionImage.SetNativeSize();
        Animator animatorImage = ImageQuestionPanel.GetComponent<Animator>();
        animatorImage.Play("enlarge-vertical");
        Animator animatorQuestion = QuestionScrollView.GetComponent<Animator>();
        animatorQuestion.Play("enlarge-horizontal");
        // correctAnswer is a bool here, and true means the True button is the right one.
        bool answer = (bool)question.answer.properties["correctAnswer"];
        TrueFalseButton t = TrueButton.GetComponent<TrueFalseButton>();
        // Both buttons are cleared and hidden before one is marked, so the mark from the last
        // question does not stay on the other button.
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
        // The buttons appear only after the image and question animations have started.
        StartCoroutine(SetupButtons());
    }

    IEnumerator SetupButtons() {
        // True enlarges after 0.2 seconds, and False 0.1 seconds after that.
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
        // An empty list means no try-again option.
        gameController.Wrong(new List<string>());
    }
}
