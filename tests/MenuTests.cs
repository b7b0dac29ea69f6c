/*
 * Checks the menu scene after Game.Boot: the main menu, the category and level lists, the shop,
 * the sound, rate and store buttons, and the category lookups on GameDataManager. Buttons are
 * pressed through Game.Click and Game.Escape. Results are read from the Game.Screen text, from
 * Player.reports (reported events such as sounds, loaded scenes and opened URLs) and from Unity
 * objects found in the scene. Player.reports is cleared before steps whose reports must be told
 * apart from earlier ones.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

    [Fact]
    public void BootShowsTheMainMenuWithItsBanner() {
        Game.Boot();

        Assert.True(Object.FindObjectOfType<MainMenuController>().gameObject.activeSelf);
        Assert.Contains("banner shown", Player.reports);
        Assert.Contains("[Start 1] Start", Game.Screen);
    }

    [Fact]
    public void StartShowsTheCategoriesAndEscapeGoesBack() {
        Game.Boot();
        // Start swaps the main menu for the category list, and Escape swaps it back without
        // quitting.
        Game.Click("Start");
        Assert.DoesNotContain("[Start 1]", Game.Screen);
        Assert.Contains("[General 1] General Science", Game.Screen);

        Game.Escape();
        Assert.DoesNotContain("[General 1]", Game.Screen);
        Assert.Contains("[Start 1] Start", Game.Screen);
        Assert.Contains("[ShopButton 1] Shop", Game.Screen);
        Assert.DoesNotContain("quit", Player.reports);
    }

    [Fact]
    public void EscapeClosesAnOpenShopAndOtherwiseQuits() {
        Game.Boot();
        // Escape is pressed twice here: the first press only closes the shop, and the second, with
        // nothing open, quits.
        Game.Click("ShopButton");
        Game.Escape();
        Assert.DoesNotContain("[CloseShop 1]", Game.Screen);
        Assert.False(Player.quit);

        Game.Escape();
        Assert.Contains("quit", Player.reports);
        Assert.True(Player.quit);
    }

    [Fact]
    public void RateAndMoreQuizzesOpenTheStore() {
        Game.Boot();
        // Each button reports the store address it opens.
        Game.Click("Rate");
        Game.Click("MoreQuizzes");

        Assert.Contains("url market://details?id=com.lanrilix.sciencequiz", Player.reports);
        Assert.Contains("url market://search?q=pub:Example+Publisher", Player.reports);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes() {
        Game.Boot();
        // Muting sets the listener volume to 0 and changes the button's icon. A later click must
        // then make no sound, which is checked after clearing the reports.
        Game.Click("Sound");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("[Sound 1] [sounds-off]", Game.Screen);
        Player.reports.Clear();
        Game.Click("Rate");
        Assert.DoesNotContain("sound menu-click", Player.reports);

        // Unmuting brings back the click sound, and this click already reports it.
        Game.Click("Sound");
        Assert.Contains("sound menu-click", Player.reports);
        Assert.Contains("[Sound 1] [sounds-on]", Game.Screen);
    }

    [Fact]
    public void CategoryShowsItsLevelsLockedUntilThePointsReachTheirNeed() {
        GameDataManager data = Game.Boot();
        // A fresh save starts the category at 0 points, so only level 1 is open.
        Game.OpenCategory("discoveries");
        Assert.Contains("CategoryNameText: Discoveries", Game.Screen);
        Assert.Contains("CategoryPointsText: 0", Game.Screen);
        Assert.Contains("[LevelButton 1] Level 1 [level-unlocked]", Game.Screen);
        Assert.Contains("[LevelButton 2] Level 2 [level-locked]", Game.Screen);
        Color heading = Object.FindObjectOfType<MixedLevelChoiceController>().CategoryNameContainer.GetComponent<Image>().color;
        // The heading colour is checked by its red channel only, to three decimal places.
        Assert.Equal(0x6B / 255f, heading.r, 3);

        Player.reports.Clear();
        // Clicking a locked level plays the locked sound and leaves the list as it was.
        Game.Click("LevelButton", 2);
        Assert.Contains("sound menu-locked", Player.reports);
        Assert.Contains("[LevelButton 2] Level 2 [level-locked]", Game.Screen);

        Game.Escape();
        Assert.Contains("[Discoveries 1] Discoveries", Game.Screen);

        // Level 2 needs 20 points: 19 keeps it locked and 20 opens it. The list is reopened each
        // time so that it reads the new points.
        data.categoryPoints["discoveries"] = 19;
        Game.Click("Discoveries");
        Assert.Contains("[LevelButton 2] Level 2 [level-locked]", Game.Screen);
        Game.Escape();
        data.categoryPoints["discoveries"] = 20;
        Game.Click("Discoveries");
        Assert.Contains("CategoryPointsText: 20", Game.Screen);
        Assert.Contains("[LevelButton 2] Level 2 [level-unlocked]", Game.Screen);
    }

    [Fact]
    public void ImageLevelListShowsOneButtonPerImageQuestion() {
        GameDataManager data = Game.Boot();
        // The image level list is found among the root objects, given category general-1 and
        // activated by hand. Player.Settle then lets it build its buttons, and general-1 yields
        // four.
        GameObject imageLevels = StandIn.Roots().Single(go => go.name == "ImageLevelChoice");
        imageLevels.GetComponent<ImageLevelChoiceController>().SetCategory(data.GetCategory("general-1"));
        imageLevels.SetActive(true);
        Player.Settle();

        Assert.Contains("Heading: Level 1", Game.Screen);
        Assert.Equal(4, Game.Count("[ImageLevelButton "));
    }

    [Fact]
    public void GetCategoryAndGetParentCategoryWalkTheTree() {
        GameDataManager data = Game.Boot();

        // famous-2 needs 20 points, while an unknown id and a top-level category both give null.
        Assert.Equal("Famous Scientists", data.GetCategory("famous").name);
        Assert.Equal(20, data.GetCategory("famous-2").categoryPointsNeeded);
        Assert.Null(data.GetCategory("unknown"));
        Assert.Equal("discoveries", data.GetParentCategory(data.GetCategory("discoveries-2")).id);
        Assert.Null(data.GetParentCategory(data.GetCategory("general")));
    }
}
