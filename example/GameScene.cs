// GameScene as the Unity editor would hold it: the game controller, the five question screens,
// the round's result and score panels, the rate popup and the shop.
using UnityEngine;
using UnityEngine.UI;
using static SceneEditor;

public static class GameScene {

    /// <summary>
    /// Builds every object and wire of the game scene before any root is activated. The five
    /// question screens and the shop are made with Root(name, false) and stay inactive after Open.
    /// Only GameController, Gameplay, RatePopup and the IAPManager root that Shop creates are
    /// activated by the final Open call.
    /// </summary>
    public static void Build() {
        GameObject gameControllerObject = Root("GameController");
        GameController game = gameControllerObject.AddComponent<GameController>();
        gameControllerObject.AddComponent<AudioSource>();
        game.ShowQuestionSound = Clip("show-question");
        game.CorrectSound = Clip("correct");
        game.WrongSound = Clip("wrong");
        game.backgroundController = Child(gameControllerObject, "Background").AddComponent<BackgroundController>();
        game.CategoryNameContainer = Animated(gameControllerObject, "CategoryNameContainer");
        game.CategoryNameText = Label(game.CategoryNameContainer, "CategoryNameText");

        // The screen root stays inactive after Open because it is not added to the scene's active
        // roots; GameController keeps it in TextABCD.
        game.TextABCD = Root("TextABCD", false);
        TextABCDController textABCD = game.TextABCD.AddComponent<TextABCDController>();
        textABCD.QuestionScrollView = Animated(game.TextABCD, "QuestionScrollView");
        textABCD.QuestionText = Label(textABCD.QuestionScrollView, "QuestionText");
        // Gives this screen its own answer-button prefab and pool; see AnswerButtons.
        AnswerButtons(textABCD);

        game.TextTrueFalse = Root("TextTrueFalse", false);
        TextTrueFalseController textTrueFalse = game.TextTrueFalse.AddComponent<TextTrueFalseController>();
        textTrueFalse.CategoryImage = Child(game.TextTrueFalse, "CategoryImage").AddComponent<Image>();
        textTrueFalse.QuestionScrollView = Animated(game.TextTrueFalse, "QuestionScrollView");
        textTrueFalse.QuestionText = Label(textTrueFalse.QuestionScrollView, "QuestionText");
        // Both buttons get the same screen controller as their trueFalseController, so either
        // click reaches one controller.
        textTrueFalse.TrueButton = TrueFalseButton(game.TextTrueFalse, "TrueButton", "True", textTrueFalse);
        textTrueFalse.FalseButton = TrueFalseButton(game.TextTrueFalse, "FalseButton", "False", textTrueFalse);

        game.ImageGuess = Root("ImageGuess", false);
        ImageGuessController imageGuess = game.ImageGuess.AddComponent<ImageGuessController>();
        imageGuess.ImageQuestionPanel = Animated(game.ImageGuess, "ImageQuestionPanel");
        imageGuess.QuestionImage = Child(imageGuess.ImageQuestionPanel, "QuestionImage").AddComponent<Image>();
        imageGuess.QuestionScrollView = Animated(game.ImageGuess, "QuestionScrollView");
        imageGuess.QuestionText = Label(imageGuess.QuestionScrollView, "QuestionText");
        GameObject keyboard = Child(game.ImageGuess, "Keyboard");
        // The chained assignment stores one keyboard component both in the screen's
        // keyboardController and in the local keys that the handlers below close over.
        AnswerKeyboardController keys = imageGuess.keyboardController = keyboard.AddComponent<AnswerKeyboardController>();
        keys.answerButtonParent = Child(keyboard, "Slots").transform;
        // Slots and tiles each get a separate prefab and pool. The handler looks up its component
        // on the object it is passed, and Player.Click passes the clicked object, so the click
        // reaches the clicked copy rather than the prefab.
        keys.answerButtonObjectPool = Pool(keyboard, "SlotPool", KeyboardButton("Slot", go => go.GetComponent<KeyboardAnswerButton>().OnClick()));
        keys.availableButtonParent = Child(keyboard, "Tiles").transform;
        keys.availableButtonObjectPool = Pool(keyboard, "TilePool", KeyboardButton("Tile", go => go.GetComponent<KeyboardAvailableButton>().OnClick()));
        // Unlike the pooled buttons, these handlers close over keys directly, because this
        // keyboard is built only once.
        Clickable(keyboard, "GiveUp", "Give up", go => keys.OnClickGiveUp());
        Clickable(keyboard, "Hint", "Hint", go => keys.OnClickHint());
        Clickable(keyboard, "Clear", "Clear", go => keys.ResetKeyboard());
        // The popup starts in the not-visible state, which Player.Walk counts as hidden. Until its
        // Animator leaves that state, neither the popup nor its buttons are listed or clickable.
        keys.GiveUpPopup = Animated(keyboard, "GiveUpPopup", "not-visible");
        Clickable(keys.GiveUpPopup, "GiveUpConfirm", "Give up", go => keys.OnClickGiveUpConfirm());
        Clickable(keys.GiveUpPopup, "GiveUpCancel", "Cancel", go => keys.OnClickGiveUpCancel());
        keys.HintPopup = Animated(keyboard, "HintPopup", "not-visible");
        keys.HintPopupCreditsText = Label(keys.HintPopup, "HintPopupCreditsText");
        Clickable(keys.HintPopup, "HintRemoveUseless", "Remove letters (10 credits)", go => keys.OnClickHintRemoveUseless());
        Clickable(keys.HintPopup, "HintFillIn", "Fill in letters (15 credits)", go => keys.OnClickHintFillIn());
        Clickable(keys.HintPopup, "HintCancel", "Cancel", go => keys.OnClickHintCancel());
        // shop is null here and is assigned only after Shop() runs near the end. The lambda
        // captures the variable, not its value, so a click after Build finishes reaches the real
        // shop.
        ShopController shop = null;
        // The credits button first tells the keyboard and then opens the shop, in that order.
        Clickable(keys.HintPopup, "HintGetMoreCredits", "Get more credits", go => {
            keys.OnClickHintGetMoreCredits();
            shop.Show();
        });

        game.ImageABCD = Root("ImageABCD", false);
        ImageABCDController imageABCD = game.ImageABCD.AddComponent<ImageABCDController>();
        imageABCD.ImageQuestionPanel = Animated(game.ImageABCD, "ImageQuestionPanel");
        imageABCD.QuestionImage = Child(imageABCD.ImageQuestionPanel, "QuestionImage").AddComponent<Image>();
        imageABCD.QuestionScrollView = Animated(game.ImageABCD, "QuestionScrollView");
        imageABCD.QuestionText = Label(imageABCD.QuestionScrollView, "QuestionText");
        AnswerButtons(imageABCD);

        game.ImageTrueFalse = Root("ImageTrueFalse", false);
        ImageTrueFalseController imageTrueFalse = game.ImageTrueFalse.AddComponent<ImageTrueFalseController>();
        imageTrueFalse.ImageQuestionPanel = Animated(game.ImageTrueFalse, "ImageQuestionPanel");
        imageTrueFalse.QuestionImage = Child(imageTrueFalse.ImageQuestionPanel, "QuestionImage").AddComponent<Image>();
        imageTrueFalse.QuestionScrollView = Animated(game.ImageTrueFalse, "QuestionScrollView");
        imageTrueFalse.QuestionText = Label(imageTrueFalse.QuestionScrollView, "QuestionText");
        imageTrueFalse.TrueButton = TrueFalseButton(game.ImageTrueFalse, "TrueButton", "True", imageTrueFalse);
        imageTrueFalse.FalseButton = TrueFalseButton(game.ImageTrueFalse, "FalseButton", "False", imageTrueFalse);

        GameObject gameplay = Root("Gameplay");
        // The chained assignment links both ways: GameController gets the round controller here,
        // and the round controller gets GameController on the next line.
        GameplayMixedRoundController round = game.gameplayMixedRoundController = gameplay.AddComponent<GameplayMixedRoundController>();
        round.gameController = game;
        // The overlay starts inactive and is shared: the rate popup below is given this same
        // object.
        round.UntouchableOverlay = Child(gameplay, "UntouchableOverlay", false);
        round.AnswerResult = Child(gameplay, "AnswerResult", false);
        // AnswerResult is made with Child, not Animated, so its Animator is added here by hand and
        // no state is played.
        round.AnswerResult.AddComponent<Animator>();
        MixedRoundAnswerResultController result = round.AnswerResult.AddComponent<MixedRoundAnswerResultController>();
        result.GameController = game;
        result.GameplayMixedRoundController = round;
        result.QuestionIndexText = Label(round.AnswerResult, "QuestionIndexText");
        result.ResultText = Label(round.AnswerResult, "ResultText");
        result.PointsText = Label(round.AnswerResult, "PointsText");
        result.RoundScoreText = Label(round.AnswerResult, "RoundScoreText");
        // Next has no caption, so it gets no Label child. The NextButtonText label added under it
        // becomes its only Text, which Player.Walk prints as the button's label and the result
        // controller holds.
        result.NextButtonText = Label(Clickable(round.AnswerResult, "Next", null, go => result.OnClickNext()), "NextButtonText");
        // Only Retry is kept in a field; Cancel is reachable only through its handler.
        result.RetryButton = Clickable(round.AnswerResult, "Retry", "Retry", go => result.OnClickRetry());
        Clickable(round.AnswerResult, "Cancel", "Cancel", go => result.OnClickCancel());
        round.ScorePanel = Child(gameplay, "ScorePanel", false);
        MixedRoundScorePanelController score = round.ScorePanel.AddComponent<MixedRoundScorePanelController>();
        score.GameController = game;
        score.GameplayMixedRoundController = round;
        score.RoundScoreSlider = Child(round.ScorePanel, "RoundScoreSlider").AddComponent<Slider>();
        // The slider's Background and Fill Area children are bare objects with no components here.
        Child(score.RoundScoreSlider.gameObject, "Background");
        Child(score.RoundScoreSlider.gameObject, "Fill Area");
        score.RoundScoreText = Label(round.ScorePanel, "RoundScoreText");
        score.NextLevelText = Label(round.ScorePanel, "NextLevelText");
        // Play again calls the score panel's OnClickRetry and Continue calls its OnClickNext, the
        // same pair of handlers the answer result panel uses.
        Clickable(round.ScorePanel, "PlayAgain", "Play again", go => score.OnClickRetry());
        Clickable(round.ScorePanel, "Continue", "Continue", go => score.OnClickNext());

        // RatePopup is an active root, but its Animator plays not-visible at once, so Player.Walk
        // hides it until that state changes.
        GameObject ratePopup = Root("RatePopup");
        RatePopupController rate = round.RatePopupController = ratePopup.AddComponent<RatePopupController>();
        ratePopup.AddComponent<Animator>().Play("not-visible");
        // This is the same overlay object the round controller holds, not a copy.
        rate.UntouchableOverlay = round.UntouchableOverlay;
        rate.QuestionText = Label(ratePopup, "QuestionText", "Do you like the game?");
        rate.LikeButtonsPanel = Child(ratePopup, "LikeButtonsPanel");
        Clickable(rate.LikeButtonsPanel, "LikeYes", "Yes", go => rate.OnClickLikeYes());
        Clickable(rate.LikeButtonsPanel, "LikeNo", "No", go => rate.OnClickLikeNo());
        rate.RateButtonsPanel = Child(ratePopup, "RateButtonsPanel");
        Clickable(rate.RateButtonsPanel, "RateYes", "Rate now", go => rate.OnClickRateYes());
        Clickable(rate.RateButtonsPanel, "RateLater", "Later", go => rate.OnClickRateLater());
        Clickable(rate.RateButtonsPanel, "RateNever", "Never", go => rate.OnClickRateNever());
        rate.SorryButtonsPanel = Child(ratePopup, "SorryButtonsPanel");
        Clickable(rate.SorryButtonsPanel, "Close", "Close", go => rate.OnClickClose());

        // Shop() must run before Open because it adds the IAPManager root to the active roots,
        // which Open then activates.
        shop = Shop();
        game.Shop = shop.gameObject;
        // Open stays last so every field and handler above is set before any root becomes active.
        Open();
    }

    /// <summary>
    /// Each call makes a new inactive AnswerButton prefab for one ABCD screen, plus a pool under
    /// that screen that copies it, so TextABCD and ImageABCD never share buttons. The prefab has a
    /// Button, so Player.Click skips the handler on a copy whose Button is not interactable.
    /// </summary>
    static void AnswerButtons(ABCDController screen) {
        GameObject answers = Child(screen.gameObject, "Answers");
        GameObject button = Prefab("AnswerButton");
        button.AddComponent<Clickable>().onClick = go => go.GetComponent<TextAnswerButton>().HandleClick();
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        // The label is a child Text named Label, which Player.Walk prints as the button's caption.
        button.AddComponent<TextAnswerButton>().buttonText = Label(button, "Label");
        screen.answerButtonParent = answers.transform;
        screen.answerButtonObjectPool = Pool(screen.gameObject, "AnswerPool", button);
    }

    /// <summary>
    /// Builds a captioned true/false button on the screen and points it at the screen's controller;
    /// the handler looks up TrueFalseButton on the clicked object.
    /// </summary>
    static GameObject TrueFalseButton(GameObject screen, string name, string caption, TrueFalseController controller) {
        GameObject button = Clickable(screen, name, caption, go => go.GetComponent<TrueFalseButton>().HandleClick());
        button.AddComponent<Animator>();
        button.AddComponent<TrueFalseButton>().trueFalseController = controller;
        return button;
    }

    /// <summary>A keyboard slot or tile prefab; its click sound is the menu's click.</summary>
    static GameObject KeyboardButton(string name, System.Action<GameObject> onClick) {
        GameObject button = Prefab(name);
        button.AddComponent<Clickable>().onClick = onClick;
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        button.AddComponent<AudioSource>();
        Text label = Label(button, "Label");
        // FindObjectOfType must find a SoundManager, or reading MenuClickSound throws; Player.Boot
        // creates one before loading any scene.
        AudioClip click = Object.FindObjectOfType<SoundManager>().MenuClickSound;
        // The name picks the script. "Slot" gets KeyboardAnswerButton, and any other name, such as
        // "Tile", gets KeyboardAvailableButton, which matches the handlers passed in Build.
        if (name == "Slot") {
            KeyboardAnswerButton slot = button.AddComponent<KeyboardAnswerButton>();
            slot.buttonText = label;
            slot.ClickSound = click;
        }
        else {
            KeyboardAvailableButton tile = button.AddComponent<KeyboardAvailableButton>();
            tile.buttonText = label;
            tile.ClickSound = click;
        }
        return button;
    }
}
