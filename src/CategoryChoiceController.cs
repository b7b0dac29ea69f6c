/*
 * Drives the category screen: it plays the entry animations, takes category taps and the Escape
 * key, and hands control to the level list or back to the main menu. The setupDone flag works as
 * an input lock: it is cleared while a transition runs and set again by FinishSetup through a
 * timed Invoke, so taps and Escape during animations are ignored. Screen switches wait for the
 * exit coroutine before toggling the GameObjects and calling the next controller's setup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CategoryChoiceController : MonoBehaviour {


	public GameObject CategoryChoice;
	public GameObject MixedLevelChoice;
    public GameObject MainMenu;


  	public CategoryChoiceAnimationsController animationsController;

	private bool setupDone;



    // Use this for initialization
    void Start () {
		setupDone = false;
	}

	public void Setup() {
		StartCoroutine (animationsController.FromMainMenu ());
        // The 1.5 second delay is longer than the 1.2 second entry animation, so input unlocks
        // only after it has played; Invoke finds FinishSetup by name.
        Invoke("FinishSetup", 1.5f);

	}

  public void FromMixedLevelChoice() {
        StartCoroutine(animationsController.FromMixedLevelChoice());
        // Unlocks after one second, just past the 0.8 second return animation.
        Invoke("FinishSetup", 1f);
    }

	private void FinishSetup() {
		this.setupDone = true;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && this.setupDone == true) {
			FindObjectOfType<SoundManager>().PlayMenuClickSound();
			StartCoroutine(GoToPreviousScreen());
		}

    }


    public void OnClickCategory(string categoryId) {
		if (!this.setupDone) {
			return;
		}
		// Locked before any coroutine starts, so a repeated tap is ignored.
		this.setupDone = false;
		FindObjectOfType<SoundManager>().PlayMenuClickSound ();

		GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();

		Category category = gameDataManager.GetCategory (categoryId);
		StartCoroutine (GoToNextScreen(category));
	}

    IEnumerator GoToNextScreen(Category category) {
		this.setupDone = false;

		// Waits for the exit animation to finish before deactivating this screen, because
		// deactivating the object this controller lives on would stop its coroutines.
		yield return StartCoroutine (
			animationsController.GoToMixedLevelChoice()
		);

		CategoryChoice.SetActive (false);
		MixedLevelChoice.SetActive (true);
        // FindObjectOfType finds only active objects, so this lookup must come after
        // MixedLevelChoice is activated.
        MixedLevelChoiceController mixedLevelController = FindObjectOfType<MixedLevelChoiceController>();
        mixedLevelController.SetCategory (category);
		mixedLevelController.Setup ();

	}

	IEnumerator GoToPreviousScreen() {
        
		this.setupDone = false;

		yield return StartCoroutine (
			animationsController.GoToMainMenu()
        );

        CategoryChoice.SetActive (false);
		MainMenu.SetActive (true);

        
		MainMenuController ctrl = MainMenu.GetComponent<MainMenuController> ();
		ctrl.Setup ();
	}

	/// <summary>
	/// Used when coming back from a game: only the mixed-round mode opens the level list directly,
	/// and any other mode does nothing here.
	/// </summary>
	public void ShowCategory(GameController.GameMode gameMode, Category category) {
		if (gameMode.Equals (GameController.GameMode.MIXED_ROUND)) {
			MixedLevelChoice.SetActive (true);
			MixedLevelChoiceController mixedLevelController = FindObjectOfType<MixedLevelChoiceController>();
			mixedLevelController.SetCategory (category);
			mixedLevelController.Setup ();
		}
	}
}
