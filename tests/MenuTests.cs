/*
 * Drives the main menu scene with scripted clicks, keys and waits, starting from the prefs and
 * statics the Play constructor resets. Tests that need saved progress set prefs before
 * Program.Start; the others change state mid-run and wait briefly for the menu to react.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpensFromThePrefsAndUnlocksLevelsUpToTheSavedOne()
    {
        PlayerPrefs.SetInt("levels", 3);
        PlayerPrefs.SetInt("lives", 4);
        PlayerPrefs.SetInt("music", 1);
        // Set away from the expected 2, so the assertion shows that opening the menu resets
        // Currentlives instead of keeping it or reading the saved 4 lives.
        MenuUserInterface.Currentlives = 5;
        Program.Start("MainMenu");
        Assert.Equal(2, MenuUserInterface.Currentlives);
        Assert.Equal("4 Lives", Text("LivesText"));
        // With saved level 3, the button suffixed 4 must be interactable and the one suffixed 5
        // must not.
        Assert.True(Program.Find("LevelsToiteract4").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Program.Find("LevelsToiteract5").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(Active("MusicOff") && !Active("MusicOn") && AudioListener.pause);
    }

    [Fact]
    public void ShowroomCyclesCarsAndShowsALockedCar()
    {
        Program.Start("MainMenu");
        // At 0.9 seconds the showroom must still be hidden; the extra 0.1 seconds below bring the
        // wait to one second.
        Run("click MenuUI play", "wait 0.9");
        Assert.False(Active("ShowroomPanel"));
        Run("wait 0.1", "click MenuUI prev");
        // Prev from the default car 1 wraps to 6.
        Assert.Equal(6, MenuUserInterface.CarSelected);
        Run("click MenuUI next", "click MenuUI next", "wait 0.5");
        Assert.True(Active("ShowroomPanel") && !Active("MenuPanel") && Active("Lock") && !Active("Play"));
        // Two nexts from 6 land on car 2, whose threshold under the next test's formula is 3 * (2
        // - 1) = 3.
        Assert.Equal("Complete Level 3", Text("LevelNeededTounlock"));
        float x = Program.Find("cam").transform.position.x;
        Assert.True(x > 10 && x < 20);
    }

    [Fact]
    public void CarsTwoToSixOpenAtLevelsThreeSixNineTwelveFifteen()
    {
        Program.Start("MainMenu");
        for (int car = 2; car <= 6; car++)
        {
            MenuUserInterface.CarSelected = car;
            // One below the threshold 3 * (car - 1), for example 5 for car 3, so the car must show
            // as locked; the wait lets the menu reread the prefs.
            PlayerPrefs.SetInt("levels", 3 * (car - 1) - 1);
            Run("wait 0.05");
            Assert.True(Active("Lock") && !Active("Play"));
            Assert.Equal("Complete Level " + 3 * (car - 1), Text("LevelNeededTounlock"));
            PlayerPrefs.SetInt("levels", 3 * (car - 1));
            Run("wait 0.05");
            Assert.True(Active("Play") && !Active("Lock"));
        }
    }

    [Fact]
    public void MenuNavigatesBetweenPanelsAndQuitsOnYes()
    {
        Program.Start("MainMenu");
        Run("click MenuUI levels");
        Assert.True(Active("LevelsPanel") && !Active("MenuPanel") && !Active("ShowRoom"));
        Run("click MenuUI back");
        Assert.True(Active("ShowRoom") && !Active("LevelsPanel"));
        Run("key escape", "wait 0.05");
        Assert.True(Active("MenuPanel") && !Active("ShowRoom"));
        Run("click MenuUI exit");
        Assert.True(Active("ExitPanel"));
        Run("click MenuUI no");
        Assert.True(Active("MenuPanel") && !Active("ExitPanel"));
        Run("click MenuUI exit", "click MenuUI cross");
        Assert.False(Active("ExitPanel"));
        Run("click MenuUI exit", "click MenuUI yes");
        // Yes must end play; the Play constructor sets this back to true for the next test.
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void MusicToggleIsSavedAndPausesTheListener()
    {
        Program.Start("MainMenu");
        Run("click MenuUI music");
        Assert.True(PlayerPrefs.GetInt("music") == 1 && AudioListener.pause && Active("MusicOff"));
        Run("click MenuUI music");
        Assert.True(PlayerPrefs.GetInt("music") == 0 && !AudioListener.pause && Active("MusicOn"));
    }

    [Fact]
    public void StoreLinksOpenTheirUrls()
    {
        Program.Start("MainMenu");
        string opened = Log(false, "click Link1", "click Link2", "click MenuUI more", "click MenuUI rate");
        // Split yields one more piece than there are matches, so four URL opens give five pieces.
        Assert.Equal(4, opened.Split("open URL https://").Length - 1);
    }

    [Fact]
    public void LevelSelectLoadsGamePlayAtThatLevel()
    {
        PlayerPrefs.SetInt("levels", 2);
        Program.Start("MainMenu");
        // Picking level 3 with level 2 saved must write ShowInterstitial to standard error.
        Assert.Contains("ShowInterstitial", Log(true, "click LevelToSelect 3"));
        Assert.True(Active("Loading"));
        Run("wait 0.05");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.True(Active("LevelsToEnable3"));
    }

    [Fact]
    public void SetLivesRereadsThePrefs()
    {
        Program.Start("MainMenu");
        PlayerPrefs.SetInt("lives", 7);
        Run("click SetLives");
        Assert.Equal("7 Lives", Text("LivesText"));
        Assert.Equal(7, MenuUserInterface.ReusableLives);
    }
}
