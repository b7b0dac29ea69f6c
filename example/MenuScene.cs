// MenuScene as the Unity editor would hold it: the main menu, the category and level lists, the
// image level list and the shop.
using UnityEngine;
using UnityEngine.UI;
using static SceneEditor;

public static class MenuScene {

    /// <summary>
    /// Builds the main menu, category, level and image level screens, then wires the controllers'
    /// cross-references. The final Open activates only MainMenu and the IAPManager root that Shop
    /// creates.
    /// </summary>
    public static void Build() {
        // Declared null so the ShopButton lambda can capture the variable; it is assigned after
        // Shop() runs, before any click can happen.
        ShopController shop = null;

        GameObject mainMenu = Root("MainMenu");
        MainMenuController menu = mainMenu.AddComponent<MainMenuController>();
        MainMenuAnimationsController menuAnimations = mainMenu.AddComponent<MainMenuAnimationsController>();
        menuAnimations.YellowContainer = Animated(mainMenu, "YellowContainer");
        menuAnimations.BlueContainer = Animated(mainMenu, "BlueContainer");
        menuAnimations.PurpleContainer = Animated(mainMenu, "PurpleContainer");
        menuAnimations.GreenContainer = Animated(mainMenu, "GreenContainer");
        menuAnimations.ShopButtonContainer = Animated(mainMenu, "ShopButtonContainer");
        Clickable(menuAnimations.YellowContainer, "Start", "Start", go => menu.OnClickStart());
        Clickable(menuAnimations.BlueContainer, "Rate", "Rate", go => menu.OnClickRate());
        Clickable(menuAnimations.PurpleContainer, "MoreQuizzes", "More quizzes", go => menu.OnClickMoreQuizzes());
        // Sound has no caption. When its Image holds a sprite, Player.Walk shows it by that
        // sprite's name in brackets, such as "[sounds-on]".
        GameObject sound = Clickable(menuAnimations.GreenContainer, "Sound", null, go => go.GetComponent<SoundButton>().OnClick());
        sound.AddComponent<Image>();
        SoundButton soundButton = sound.AddComponent<SoundButton>();
        soundButton.soundsOnSprite = Sprite("sounds-on");
        soundButton.soundsOffSprite = Sprite("sounds-off");
        Clickable(menuAnimations.ShopButtonContainer, "ShopButton", "Shop", go => shop.Show());

        // CategoryChoice starts inactive; the menu and category controllers both hold it through
        // the wiring below.
        GameObject categoryChoice = Root("CategoryChoice", false);
        CategoryChoiceController categories = categoryChoice.AddComponent<CategoryChoiceController>();
        CategoryChoiceAnimationsController categoryAnimations = categoryChoice.AddComponent<CategoryChoiceAnimationsController>();
        categoryAnimations.HeadingButtonContainer = Animated(categoryChoice, "HeadingButtonContainer");
        categoryAnimations.Category1Container = Animated(categoryChoice, "Category1Container");
        categoryAnimations.Category2Container = Animated(categoryChoice, "Category2Container");
        categoryAnimations.Category3Container = Animated(categoryChoice, "Category3Container");
        // Each helper call sets CategoryButton.CategoryId to the third argument, for example
        // "general" for the General button.
        CategoryButton(categoryAnimations.Category1Container, "General", "General Science", "general");
        CategoryButton(categoryAnimations.Category2Container, "Discoveries", "Discoveries", "discoveries");
        CategoryButton(categoryAnimations.Category3Container, "Famous", "Famous Scientists", "famous");

        GameObject levelChoice = Root("MixedLevelChoice", false);
        MixedLevelChoiceController levels = levelChoice.AddComponent<MixedLevelChoiceController>();
        MixedLevelChoiceAnimationsController levelAnimations = levelChoice.AddComponent<MixedLevelChoiceAnimationsController>();
        // The LogoImage object is held twice: the animations controller keeps it as an animated
        // GameObject, and the level controller keeps its Image component.
        levelAnimations.LogoImage = Animated(levelChoice, "LogoImage");
        levels.LogoImage = levelAnimations.LogoImage.AddComponent<Image>();
        levelAnimations.HeadingButtonContainer = Animated(levelChoice, "HeadingButtonContainer");
        levels.CategoryNameContainer = Child(levelAnimations.HeadingButtonContainer, "CategoryNameContainer");
        levels.CategoryNameContainer.AddComponent<Image>();
        levels.CategoryNameText = Label(levels.CategoryNameContainer, "CategoryNameText");
        levels.CategoryPointsText = Label(levelAnimations.HeadingButtonContainer, "CategoryPointsText");
        levels.levelButtonParent = Child(levelChoice, "Levels").transform;
        // The pool copies this whole Level object, so each copy carries its Animator and its
        // LevelButton child.
        GameObject level = Prefab("Level");
        level.AddComponent<Animator>();
        GameObject levelButton = Clickable(level, "LevelButton", null, go => go.GetComponent<MixedLevelButton>().HandleClick());
        MixedLevelButton levelButtonScript = levelButton.AddComponent<MixedLevelButton>();
        levelButtonScript.buttonImage = levelButton.AddComponent<Image>();
        // Name is the first Text child, so Player.Walk prints it as the button's label. Unlocked
        // is then walked on its own and printed as "Unlocked: ..." when its text is not empty.
        levelButtonScript.nameText = Label(levelButton, "Name");
        levelButtonScript.unlockedText = Label(levelButton, "Unlocked");
        levels.levelButtonObjectPool = Pool(levelChoice, "LevelPool", level);
        levels.MixedLevelChoice = levelChoice;
        levels.CategoryChoice = categoryChoice;
        levels.animationsController = levelAnimations;

        GameObject imageLevelChoice = Root("ImageLevelChoice", false);
        ImageLevelChoiceController imageLevels = imageLevelChoice.AddComponent<ImageLevelChoiceController>();
        imageLevels.headingText = Label(imageLevelChoice, "Heading");
        imageLevels.imageLevelButtonParent = Child(imageLevelChoice, "ImageLevels").transform;
        GameObject imageLevelButton = Prefab("ImageLevelButton");
        imageLevelButton.AddComponent<Clickable>().onClick = go => go.GetComponent<ImageLevelButton>().OnClick();
        // One Image serves as buttonImage and is also what Player.Walk reads for the sprite name.
        imageLevelButton.AddComponent<ImageLevelButton>().buttonImage = imageLevelButton.AddComponent<Image>();
        imageLevels.imageLevelButtonObjectPool = Pool(imageLevelChoice, "ImageLevelPool", imageLevelButton);

        shop = Shop();

        // The wiring waits until here because menu.Shop needs the shop object, which exists only
        // after Shop() runs.
        menu.MainMenu = mainMenu;
        menu.CategoryChoice = categoryChoice;
        menu.ShopButtonContainer = menuAnimations.ShopButtonContainer;
        menu.Shop = shop.gameObject;
        menu.animationsController = menuAnimations;
        categories.CategoryChoice = categoryChoice;
        categories.MixedLevelChoice = levelChoice;
        categories.MainMenu = mainMenu;
        categories.animationsController = categoryAnimations;
        // Open comes after all wiring, so the two active roots see every field set when they
        // activate.
        Open();
    }

    static void CategoryButton(GameObject container, string name, string caption, string categoryId) {
        // The handler looks up CategoryButton on the clicked object, which is the same object the
        // component is added to on the next line.
        GameObject button = Clickable(container, name, caption, go => go.GetComponent<CategoryButton>().HandleClick());
        button.AddComponent<CategoryButton>().CategoryId = categoryId;
    }
}
