/*
 * Runs the game scene. It shows the category name, starts the chosen gameplay mode one second
 * later and routes each question to the stage object that fits its type and answer type. Stages
 * report answers back through Correct and Wrong, which are passed on to the gameplay controller.
 * Stages also reach sounds and the input overlay through here. Only the stage stored in
 * previousStage is left visible when a new question arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public enum GameMode { MIXED_ROUND };
    public GameMode gameMode;

    public GameplayMixedRoundController gameplayMixedRoundController;

    public GameObject TextABCD;
    public GameObject TextTrueFalse;
    public GameObject ImageGuess;
    public GameObject ImageABCD;
    public GameObject ImageTrueFalse;

    public BackgroundController backgroundController;

    public GameObject CategoryNameContainer;
    public Text CategoryNameText;

    public GameObject Shop;

    public AudioClip ShowQuestionSound;
    public AudioClip CorrectSound;
    public AudioClip WrongSound;

    /// <summary>
    /// Must be set by StartGame before Correct, Wrong or SetGameplayEnabled are called.
    /// </summary>
    GameplayController gameplayController;
    GameObject previousStage;
    /// <summary>
    /// Stays false until StartGame runs, so Escape does nothing during the first second's intro.
    /// </summary>
    bool setupDone;

    // Use this for initialization
    void Start () {
        setupDone = false;
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        Category c = (Category)gdm.getProperty("game_category");
        Category cParent = gdm.GetParentCategory(c);
        CategoryNameText.text = cParent.name;
        // The parent category's id picks the colour of the intro animation; any other id plays
        // none.
        if (cParent.id.Equals("general")) {
            CategoryNameContainer.GetComponent<Animator>().Play("category-name-show-blue");
        }
        else if (cParent.id.Equals("discoveries")) {
            CategoryNameContainer.GetComponent<Animator>().Play("category-name-show-purple");
        }
        else if (cParent.id.Equals("famous")) {
            CategoryNameContainer.GetComponent<Animator>().Play("category-name-show-green");
        }
        // StartGame runs after one second, which leaves time for the category name animation.
        Invoke("StartGame", 1);
    }

    // Update is called once per frame
    void Update() {
        // Escape goes back to the menu only after setup and while the shop is closed.
        if (Input.GetKeyDown(KeyCode.Escape) && setupDone && !Shop.activeSelf) {
            FindObjectOfType<SoundManager>().PlayMenuClickSound();
            GoToMenu();
        }
    }

    public void StartGame() {
        setupDone = true;
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        gameMode = (GameMode)gdm.getProperty("game_mode");
        // MIXED_ROUND is the only mode defined, and it selects gameplayMixedRoundController.
        if(gameMode.Equals(GameMode.MIXED_ROUND)) {
            gameplayController = gameplayMixedRoundController;
        }
        gameplayController.StartGameplay();
    }

    public void ShowQuestion(Question question) {
        // The previous stage is hidden before the new one is chosen. A type and answerType pair
        // that matches no branch therefore leaves no stage visible.
        if (previousStage != null) {
            previousStage.SetActive(false);
        }
        GetComponent<AudioSource>().PlayOneShot(ShowQuestionSound);
        if (question.type.Equals("text")) {
            ShowText(question);
        }
        else if (question.type.Equals("image")) {
            ShowImage(question);
        }
    }

    void ShowText(Question question) {
        // Each branch activates the stage, gives it this controller so its answers come back here,
        // shows the question and remembers the stage so it can be hidden later.
        if (question.answerType.Equals("text_abcd")) {
            TextABCD.SetActive(true);
            TextABCDController tabcdController = TextABCD.GetComponent<TextABCDController>();
            tabcdController.SetGameController(this);
            tabcdController.ShowQuestion(question);
            previousStage = TextABCD;
        }
        else if (question.answerType.Equals("tf")) {
            TextTrueFalse.SetActive(true);
            TextTrueFalseController ttfController = TextTrueFalse.GetComponent<TextTrueFalseController>();
            ttfController.SetGameController(this);
            ttfController.ShowQuestion(question);
            previousStage = TextTrueFalse;
        }
    }

    void ShowImage(Question question) {
        // Image questions accept three answer types. "text_abcd" and "tf" share their names with
        // text questions but lead to the image stages.
        if (question.answerType.Equals("guess")) {
            ImageGuess.SetActive(true);
            ImageGuessController igController = ImageGuess.GetComponent<ImageGuessController>();
            igController.SetGameController(this);
            igController.ShowQuestion(question);
            previousStage = ImageGuess;
        }
        else if (question.answerType.Equals("text_abcd")) {
            ImageABCD.SetActive(true);
            ImageABCDController iabcdController = ImageABCD.GetComponent<ImageABCDController>();
            iabcdController.SetGameController(this);
            iabcdController.ShowQuestion(question);
            previousStage = ImageABCD;
        }
        else if (question.answerType.Equals("tf")) {
            ImageTrueFalse.SetActive(true);
            ImageTrueFalseController itfController = ImageTrueFalse.GetComponent<ImageTrueFalseController>();
            itfController.SetGameController(this);
            itfController.ShowQuestion(question);
            previousStage = ImageTrueFalse;
        }
    }

    public void Correct() {
        gameplayController.Correct();
    }

    public void Wrong(List<string> parameters) {
        gameplayController.Wrong(parameters);
    }

    public void PlayCorrect() {
        GetComponent<AudioSource>().PlayOneShot(CorrectSound);
    }

    public void PlayWrong() {
        GetComponent<AudioSource>().PlayOneShot(WrongSound);
    }

    /// <summary>
    /// false shows the blocking overlay and true hides it.
    /// </summary>
    public void SetGameplayEnabled(bool enabled) {
        gameplayController.SetButtonsEnabled(enabled);
    }

    public void DisableCurrentState() {
        // Needs a question to have been shown, since previousStage is null before the first
        // ShowQuestion.
        previousStage.SetActive(false);
    }

    public void GoToMenu() {
        SceneManager.LoadScene("MenuScene");
    }
}
