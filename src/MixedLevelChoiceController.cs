/*
 * Shows the levels of one chosen category as pooled buttons, along with the category name, its
 * point total and a color-coded heading. SetCategory must be called before Setup, which builds the
 * heading and buttons and then starts the entry animation and a one second unlock timer. Choosing
 * a level stores the mixed-round mode and that level in GameDataManager and loads the game scene;
 * Escape animates back to the category screen. setupDone blocks Escape during these transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MixedLevelChoiceController : MonoBehaviour {


    public GameObject MixedLevelChoice;
    public GameObject CategoryChoice;

    public Text CategoryNameText;
    public Text CategoryPointsText;

	public GameObject CategoryNameContainer;


	public Image LogoImage;
	

    public SimpleObjectPool levelButtonObjectPool;
    public Transform levelButtonParent;

    public MixedLevelChoiceAnimationsController animationsController;

    private Category currentCategory;
    private int categoryPoints;
    private bool setupDone;

    List<GameObject> levelButtonGameObjects = new List<GameObject> ();



    // Use this for initialization
    void Start() {

        this.setupDone = false;
    }


    public void Setup() {

        // Heading comes before levels because SetupHeading computes categoryPoints, which
        // SetupLevels passes to each button.
        SetupHeading ();
        SetupLevels ();

        // The coroutine receives the live list, so it animates the buttons that were just built.
        StartCoroutine (
            animationsController.FromCategoryChoice (levelButtonGameObjects)
        );
        // With three levels the entry takes 0.3 + 0.5 = 0.8 seconds, so the timer fires after it
        // ends; with more than five buttons the animation outlasts the timer.
        Invoke("FinishSetup", 1f);
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && this.setupDone == true) {
            FindObjectOfType<SoundManager>().PlayMenuClickSound();
            StartCoroutine(GoToPreviousScreen());
        }

    }




    void SetupHeading() {
		LogoImage.GetComponent<Animator> ().Play ("visible");

        CategoryNameText.text = currentCategory.name;

        GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();

        // Reset first, so a category with no saved points shows 0 instead of the previous
        // category's total.
        this.categoryPoints = 0;
        if (gameDataManager.categoryPoints.ContainsKey(currentCategory.id)) {
            this.categoryPoints = gameDataManager.categoryPoints[currentCategory.id];
        }
        CategoryPointsText.text = this.categoryPoints + "";

        // Three known ids get fixed heading colors; any other id keeps black.
        Color color = Color.black;
        if (currentCategory.id.Equals("general")) {
            ColorUtility.TryParseHtmlString("#09A6C6", out color);
        }
        else if (currentCategory.id.Equals("discoveries")) {
            ColorUtility.TryParseHtmlString("#6B4A7E", out color);
        }
        else if (currentCategory.id.Equals("famous")) {
            ColorUtility.TryParseHtmlString("#3BB29C", out color);
        }
        CategoryNameContainer.GetComponent<Image>().color = color;


    }


    void SetupLevels() {
        ClearLevels ();
        

        // Creates one button per child category, and each button is also given the category's
        // point total.
        Category[] levels = currentCategory.categories;
        for (int i = 0; i < levels.Length; ++i) {
            GameObject levelButtonGameObject = levelButtonObjectPool.GetObject();
            levelButtonGameObject.transform.SetParent (levelButtonParent, false);
            levelButtonGameObjects.Add (levelButtonGameObject);

            // The MixedLevelButton may sit on a child of the pooled object, which is why
            // GetComponentInChildren is used.
            MixedLevelButton levelButton = levelButtonGameObject.GetComponentInChildren<MixedLevelButton>();
            levelButton.Setup(levels[i], categoryPoints);
        }

    }

    void ClearLevels() {
        while (levelButtonGameObjects.Count > 0) {
            levelButtonObjectPool.ReturnObject(levelButtonGameObjects[0]);
            levelButtonGameObjects.RemoveAt(0);
        }
    }



    private void FinishSetup() {
        this.setupDone = true;
    }




	 // ------- Click Events --------

    public void OnClickLevel(Category category) {
		StartCoroutine (GoToNextScreen(category));
    }

	IEnumerator GoToNextScreen(Category category) {

		this.setupDone = false;

		yield return StartCoroutine (
			animationsController.GoToGame(levelButtonGameObjects)
		);

		GameDataManager gameDataManager = FindObjectOfType<GameDataManager> ();
		// These two properties outlive the scene load and tell the main menu, on its next Start,
		// to reopen this category's level list.
		gameDataManager.setProperty ("game_mode", GameController.GameMode.MIXED_ROUND);
		gameDataManager.setProperty ("game_category", category);

		// Loaded only after the exit animation, because loading replaces this scene and ends its
		// coroutines.
		SceneManager.LoadScene ("GameScene");
	}


	IEnumerator GoToPreviousScreen() {

		this.setupDone = false;

		yield return StartCoroutine(
			animationsController.GoToCategoryChoice(levelButtonGameObjects)
        );

        // Switched only after the exit coroutine ends, since hiding this object earlier would stop
        // it.
        MixedLevelChoice.SetActive(false);
        CategoryChoice.SetActive(true);

		CategoryChoiceController ctrl = CategoryChoice.GetComponent<CategoryChoiceController> ();
		ctrl.FromMixedLevelChoice ();

	}


    /// <summary>
    /// Only stores the category; nothing is rebuilt until Setup runs.
    /// </summary>
    public void SetCategory(Category category) {
        this.currentCategory = category;
    }

}
