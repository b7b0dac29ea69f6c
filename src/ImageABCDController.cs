/*
 * Multiple-choice stage with a picture. ShowQuestion swaps in the question's image and text, then
 * lets the shared base build the answer buttons. Correct and Wrong play the sound and run the base
 * result sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageABCDController : ABCDController {

    public Text QuestionText;
    public Image QuestionImage;
    public GameObject ImageQuestionPanel;
    public GameObject QuestionScrollView;

    // Use this for initialization
    public override void Start () {
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Destroys the last question's texture and sprite first, since each image is loaded into new
    /// ones that would otherwise stay in memory.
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
        // The sprite covers the whole texture with a centred pivot, and SetNativeSize then sizes
        // the Image to the texture's pixels.
        Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        QuestionImage.sprite = sprite;
        QuestionImage.SetNativeSize();
        Animator animatorImage = ImageQuestionPanel.GetComponent<Animator>();
        // The image panel and the question text animate in while the answer buttons appear.
        animatorImage.Play("enlarge-vertical");
        Animator animatorQuestion = QuestionScrollView.GetComponent<Animator>();
        animatorQuestion.Play("enlarge-horizontal");
        ShowAnswers(question);
    }

    void ClearAnswerButtons() {
        while (answerButtonGameObjects.Count > 0) {
            answerButtonObjectPool.ReturnObject(answerButtonGameObjects[0]);
            answerButtonGameObjects.RemoveAt(0);
        }
    }

    public override void Correct() {
        base.Correct();
        // The coroutine waits before reporting to the game controller, so the sound from
        // base.Correct plays first.
        StartCoroutine(GameControllerAnswer(true));
    }

    public override void Wrong() {
        base.Wrong();
        StartCoroutine(GameControllerAnswer(false));
    }
}
