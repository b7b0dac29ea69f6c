/*
 * Picture question answered by typing on the answer keyboard. ShowQuestion loads the image and
 * sets up the keyboard, and GameControllerAnswer waits for the keyboard's result before reporting.
 * A wrong answer may offer one retry. answerTrials decides this by comparing the question with the
 * one shown before.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageGuessController : GuessController {

    public Text QuestionText;
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;
    public GameObject QuestionScrollView;

    /// <summary>
    /// 1 on a question's first showing and 0 when the same question is shown again, so only one
    /// retry is offered.
    /// </summary>
    int answerTrials;
    Question previousQuestion;

    // Use this for initialization
    public override void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Frees the old question texture and sprite before loading the next so repeated loads do not
    /// pile up.
    /// </summary>
    public void ShowQuestion(Question question) {
        if (QuestionImage.sprite != null) {
            Texture2D oldTexture = QuestionImage.sprite.texture;
            if (oldTexture != null) {
                Destroy(oldTexture);
            }
            Destroy(QuestionImage.sprite);
        }
        QuestionText.text = (string)question.properties["question"];
        Texture2D texture = GameDataManager.LoadJPG((string)question.properties["image"]);
        Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        QuestionImage.sprite = sprite;
        QuestionImage.SetNativeSize();
        keyboardController.Setup(question);
        Animator animatorImage = ImageQuestionPanel.GetComponent<Animator>();
        animatorImage.Play("enlarge-vertical");
        Animator animatorQuestion = QuestionScrollView.GetComponent<Animator>();
        animatorQuestion.Play("enlarge-horizontal");
        answerTrials = 1;
        // RepeatQuestion shows the same question again, and that showing gets no further
        // try-again.
        if (question.Equals(previousQuestion)) {
            answerTrials = 0;
        }
        previousQuestion = question;
    }

    public override void Correct() {
        base.Correct();
        StartCoroutine(GameControllerAnswer(true));
    }

    public override void Wrong() {
        base.Wrong();
        StartCoroutine(GameControllerAnswer(false));
    }

    protected IEnumerator GameControllerAnswer(bool correct) {
        if (correct) {
            // A correct answer waits for the keyboard's coroutine to finish, then 0.4 seconds
            // more, before reporting.
            yield return StartCoroutine(keyboardController.Correct());
            yield return new WaitForSeconds(0.4f);
            gameController.Correct();
        }
        else {
            keyboardController.Wrong();
            yield return new WaitForSeconds(0.6f);
            List<string> parameters = new List<string>();
            // Example: the first wrong answer sends try_again, while after the repeat answerTrials
            // is 0 and the list goes out empty.
            if (answerTrials > 0) {
                parameters.Add("try_again");
            }
            gameController.Wrong(parameters);
        }
    }
}
