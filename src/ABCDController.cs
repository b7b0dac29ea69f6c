/*
 * Base for multiple-choice stages. ShowAnswers takes one answer button from a pool for each answer
 * string, marks the one at the correct index and makes them appear one after another. When a
 * button reports the choice, subclasses start GameControllerAnswer. It blocks input through the
 * game controller and waits. On a wrong pick it flashes the correct button before passing the
 * result on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ABCDController : Controller {

    public SimpleObjectPool answerButtonObjectPool;
    public Transform answerButtonParent;

    /// <summary>
    /// Set by ShowAnswers; GameControllerAnswer needs it to flash the right answer after a wrong
    /// pick.
    /// </summary>
    protected GameObject correctButton;

    /// <summary>
    /// Buttons currently taken from the pool, kept so they can be handed back before the next
    /// question is built.
    /// </summary>
    protected List<GameObject> answerButtonGameObjects = new List<GameObject>();

    // Use this for initialization
    public virtual void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public override void Correct() {
        base.Correct();
    }

    public override void Wrong() {
        base.Wrong();
    }

    protected void ShowAnswers(Question question) {
        // The previous question's buttons go back to the pool first, so a new question's buttons
        // do not pile up next to the old ones.
        ClearAnswerButtons();
        // correctAnswer is a zero-based index into answers and is compared with the loop index i.
        int correctAnswer = (int)question.answer.properties["correctAnswer"];
        List<string> answers = (List<string>)question.answer.properties["answers"];
        for(int i = 0; i < answers.Count; i++) {
            GameObject answerButtonGameObject = answerButtonObjectPool.GetObject();
            // Passing false keeps the button's local layout under the parent instead of its old
            // world position.
            answerButtonGameObject.transform.SetParent(answerButtonParent, false);
            answerButtonGameObjects.Add(answerButtonGameObject);
            TextAnswerButton answerButton = answerButtonGameObject.GetComponent<TextAnswerButton>();
            answerButton.Setup(answers[i]);
            answerButton.SetCorrect(i == correctAnswer);
            answerButton.SetABCDController(this);
            if(i == correctAnswer) {
                correctButton = answerButtonGameObject;
            }
            Animator animator = answerButtonGameObject.GetComponent<Animator>();
            // The delay grows with the index: index 0 enlarges at once and index 3 after 0.3
            // seconds, so the buttons appear in order.
            StartCoroutine(ShowAnswerButton(animator, i));
        }
    }

    IEnumerator ShowAnswerButton(Animator animator, int index) {
        yield return new WaitForSeconds(0.1f * index);
        animator.Play("enlarge");
    }

    void ClearAnswerButtons() {
        while(answerButtonGameObjects.Count > 0) {
            answerButtonObjectPool.ReturnObject(answerButtonGameObjects[0]);
            answerButtonGameObjects.RemoveAt(0);
        }
    }

    protected IEnumerator GameControllerAnswer(bool correct) {
        // Turns on the blocking overlay so no second answer can be given while the result plays.
        gameController.SetGameplayEnabled(false);

        Color btnColor;
        ColorUtility.TryParseHtmlString("#09A6C6", out btnColor);
        Color correctColor;
        ColorUtility.TryParseHtmlString("#3bb29c", out correctColor);

        if (correct) {
            yield return new WaitForSeconds(0.5f);
            gameController.Correct();
        }
        else {
            // Wrong pick: the correct button goes to correctColor, back to btnColor, then to
            // correctColor again. That takes 1.4 seconds in all before the result is reported with
            // no try-again option.
            yield return new WaitForSeconds(0.2f);
            correctButton.GetComponent<Image>().color = correctColor;
            yield return new WaitForSeconds(0.3f);
            correctButton.GetComponent<Image>().color = btnColor;
            yield return new WaitForSeconds(0.3f);
            correctButton.GetComponent<Image>().color = correctColor;
            yield return new WaitForSeconds(0.6f);
            gameController.Wrong(new List<string>());
        }
    }
}
