/*
 * Runs the main menu: it shows the buttons, guards clicks with a setupDone lock, opens the
 * category screen, and quits the app on Escape unless the shop is open. At Start it checks whether
 * GameDataManager still holds a game mode and a category from the level list. If so, it clears
 * both, hides the menu and asks the category screen to reopen the level list of that category's
 * parent. Those two properties carry the player's choice across the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuController : MonoBehaviour {


    public GameObject MainMenu;
    public GameObject CategoryChoice;
    public GameObject ShopButtonContainer;
    public GameObject Shop; // Shop screen

    public MainMenuAnimationsController animationsController;

    private bool setupDone;



    // Use this for initialization 
    void Start() {


        // Starts unlocked, unlike the other screens, which stay locked until their Setup timers
        // fire.
        this.setupDone = true;

        if (IsReturningFromGame()) {
            HandleReturningFromGame();
            return;
        }

    }

    void Awake() {
        // Only single touches are handled, so one finger per frame drives the buttons.
        Input.multiTouchEnabled = false;
    }


    bool IsReturningFromGame() {
        GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();

        object mode = gameDataManager.getProperty("game_mode");
        Category category = (Category)gameDataManager.getProperty("game_category");

        // Both must be set; the mode is read as object so that a missing value can be null before
        // it is cast to the enum.
        return (mode != null && category != null);
    }

    void HandleReturningFromGame() {

        ShopButtonContainer.SetActive(false);

        GameDataManager gameDataManager = FindObjectOfType<GameDataManager>();
        object mode = gameDataManager.getProperty("game_mode");
        Category category = (Category)gameDataManager.getProperty("game_category");

        GameController.GameMode gameMode = (GameController.GameMode)mode;

        // Cleared before switching screens, so a later return to this scene opens the normal menu.
        gameDataManager.setProperty("game_mode", null);
        gameDataManager.setProperty("game_category", null);
        MainMenu.SetActive(false);

        // The stored category is a level; the list is rebuilt from its parent, whose child
        // categories become the buttons.
        Category parentCategory = gameDataManager.GetParentCategory(category);
        CategoryChoiceController controller = CategoryChoice.GetComponent<CategoryChoiceController>();
        controller.ShowCategory(gameMode, parentCategory);
    }



    public void Setup() {
        StartCoroutine(animationsController.ShowButtons());
        // Unlocks 1.5 seconds later, after the 0.9 second button animation.
        Invoke("FinishSetup", 1.5f);
    }


    private void FinishSetup() {
        this.setupDone = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape exits only while the shop is closed; while it is open, the shop's own Escape
        // handling closes it.
        if (Input.GetKeyDown(KeyCode.Escape) && !Shop.activeSelf) {
            Application.Quit();
        }
		
    }




	 // ------- Click Events --------


    public void OnClickStart() {
        if (!this.setupDone) {
            return;
        }
        this.setupDone = false;
        FindObjectOfType<SoundManager>().PlayMenuClickSound();

        StartCoroutine(GoToCategoryChoice());

    }

    public void OnClickRate() {
        // Guarded like Start, so the store page cannot open during a transition.
        if (!this.setupDone) {
            return;
        }
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        Application.OpenURL("market://details?id=com.lanrilix.sciencequiz");
    }


    public void OnClickMoreQuizzes() {
        FindObjectOfType<SoundManager>().PlayMenuClickSound();
        Application.OpenURL("market://search?q=pub:Example+Publisher");
    }


    IEnumerator GoToCategoryChoice() {

        // Waits for the 1.7 second hide animation; deactivating the menu first would stop this
        // coroutine, which runs on that object.
        yield return (StartCoroutine(animationsController.HideButtons()));

        MainMenu.SetActive(false);
        CategoryChoice.SetActive(true);


        CategoryChoiceController ctrl = CategoryChoice.GetComponent<CategoryChoiceController>();
        ctrl.Setup();
    }


}
