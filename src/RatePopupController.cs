/*
 * Popup asking the player whether they like the game, opened through Show at the end of a round.
 * Show reads GameDataManager.showRatePopupCounter: a positive value counts rounds down, zero opens
 * the popup and resets the counter to 8, and a negative value keeps it closed for good. The
 * buttons lead from the like question to the rate panel or the sorry panel. Some answers set the
 * counter to -1 and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePopupController : MonoBehaviour {

    public Text QuestionText;
    public GameObject LikeButtonsPanel;
    public GameObject RateButtonsPanel;
    public GameObject SorryButtonsPanel;
    public GameObject UntouchableOverlay;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public bool Show() {
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        // Example: a counter of 2 gives no popup in the next two rounds and opens it on the third.
        if (gdm.showRatePopupCounter > 0) {
            gdm.showRatePopupCounter--;
            return false;
        }
        else if(gdm.showRatePopupCounter == 0) {
            // The overlay blocks the screen behind, and only the like panel is shown at first.
            UntouchableOverlay.SetActive(true);
            LikeButtonsPanel.SetActive(true);
            RateButtonsPanel.SetActive(false);
            SorryButtonsPanel.SetActive(false);
            GetComponent<Animator>().Play("enlarge");
            gdm.showRatePopupCounter = 8;
            return true;
        }
        // A negative counter means the popup is never shown again.
        return false;
    }

    public void OnClickLikeYes() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        // The same text field is reused for the rate question.
        QuestionText.text = "Would you like to rate the game? It means very much to us!";
        LikeButtonsPanel.SetActive(false);
        RateButtonsPanel.SetActive(true);
    }

    public void OnClickLikeNo() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        QuestionText.text = "We're very sorry to hear that!\n\nPlease let us know what we can improve. It's very important to us!\n\nsupport@quizstudio.example";
        QuestionText.fontSize = 30;
        LikeButtonsPanel.SetActive(false);
        SorryButtonsPanel.SetActive(true);
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        // -1 stops Show from ever opening the popup again, and the value is saved at once.
        gdm.showRatePopupCounter = -1;
        gdm.SaveUserData();
    }

    public void OnClickRateYes() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        Application.OpenURL("market://details?id=com.example.sciencequiz");
        UntouchableOverlay.SetActive(false);
        GetComponent<Animator>().Play("shrink");
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        gdm.showRatePopupCounter = -1;
        gdm.SaveUserData();
    }

    /// <summary>
    /// Later keeps the counter as Show left it, so the popup returns once eight more rounds have
    /// passed.
    /// </summary>
    public void OnClickRateLater() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        UntouchableOverlay.SetActive(false);
        GetComponent<Animator>().Play("shrink");
    }

    public void OnClickRateNever() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        UntouchableOverlay.SetActive(false);
        GetComponent<Animator>().Play("shrink");
        GameDataManager gdm = FindObjectOfType<GameDataManager>();
        gdm.showRatePopupCounter = -1;
        gdm.SaveUserData();
    }

    /// <summary>
    /// Close also leaves the counter as it is.
    /// </summary>
    public void OnClickClose() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        UntouchableOverlay.SetActive(false);
        GetComponent<Animator>().Play("shrink");
    }
}
