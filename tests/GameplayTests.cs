/*
 * Each test sets the static choices and saved values that the GamePlay scene reads, loads a scene
 * with Program.Start, and drives it with the host's typed commands. It then checks which objects
 * are active, what the labels read, and the saved and static values that result. Waits run as
 * 0.05-second frames, so a delay in the scripts needs a matching "wait" before its effects can be
 * checked. Active, Text, Run and Log come from the Play base class.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : Play
{
    [Fact]
    public void GameplayOpensTheChosenLevelAndCar()
    {
        MenuUserInterface.Level = 2;
        MenuUserInterface.CarSelected = 3;
        PlayerPrefs.SetInt("music", 1);
        Program.Start("GamePlay");
        // Level 2 and car 3 show only LevelsToEnable2 and CarsToEnable3. The tutorial stays hidden
        // above level 1, and a saved music value of 1 pauses the audio listener.
        Assert.True(Active("LevelsToEnable2") && Active("CarsToEnable3") && !Active("tutorial"));
        Assert.True(Active("ObjEnableDisable1") && !Active("ObjEnableDisable2") && AudioListener.pause);
        // The second lives label shows the count after an "x ".
        Assert.Equal("x 2", Text("lives2"));
        Assert.True(Active("ContAndrewardVideoButton1") && !Active("ContAndrewardVideoButton2"));
        MenuUserInterface.Level = 1;
        // Reloading at level 1 shows the tutorial, and the camera button then closes it.
        Program.Start("GamePlay");
        Assert.True(Active("tutorial"));
        Run("click GuiControl camera");
        Assert.False(Active("tutorial"));
    }

    [Fact]
    public void LevelsAboveFifteenSwapTheSceneObjects()
    {
        MenuUserInterface.Level = 16;
        Program.Start("GamePlay");
        // Above level 15, the first object is hidden and the other two are shown.
        Assert.True(!Active("ObjEnableDisable1") && Active("ObjEnableDisable2") && Active("ObjEnableDisable3"));
    }

    [Fact]
    public void LivesPickTheButtonAndLabelAndTheSavedLivesOnlyGoDown()
    {
        PlayerPrefs.SetInt("lives", 1);
        Program.Start("GamePlay");
        // Loading with one saved life leaves the saved value at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("lives"));
        MenuUserInterface.Currentlives = 0;
        Program.Start("GamePlay");
        // With 0 current lives, the second fail button is the one shown, and the saved value drops
        // to 0.
        Assert.True(Active("ContAndrewardVideoButton2") && !Active("ContAndrewardVideoButton1") && !Active("ContAndrewardVideoButton3"));
        Assert.Equal("0", Text("lives1"));
        Assert.Equal(0, PlayerPrefs.GetInt("lives"));
        MenuUserInterface.Currentlives = -1;
        Program.Start("GamePlay");
        Assert.True(Active("ContAndrewardVideoButton3") && !Active("ContAndrewardVideoButton2"));
        Assert.Equal("-1", Text("lives1"));
        Assert.Equal("x -1", Text("lives2"));
        // At -1 current lives, the labels read -1, but the saved value stays at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("lives"));
    }

    [Fact]
    public void PauseHoldsTheCompletePanelUntilResume()
    {
        Program.Start("GamePlay");
        // Finish is entered and the game paused before the one-second completion. With timeScale
        // at 0, the 2 seconds of frames add no scaled time, so the completion never comes due
        // while paused.
        Run("enter Finish", "click GuiControl pause", "wait 2");
        Assert.True(Active("GamePausePanel") && !Active("HUD") && GameDesign.isGamePause && Time.timeScale == 0);
        Assert.False(Active("GameCompletePanel"));
        Run("click GuiControl resume");
        Assert.True(Active("HUD") && !Active("GamePausePanel") && !GameDesign.isGamePause && Time.timeScale == 1);
        // After resume, the one second that was held back passes and the complete panel shows.
        Run("wait 1");
        Assert.True(Active("GameCompletePanel"));
    }

    [Fact]
    public void EscapeTogglesThePauseFlagUntilTheLevelIsComplete()
    {
        Program.Start("GamePlay");
        // Each escape needs a frame before GetKeyDown sees it.
        Run("key escape", "wait 0.05");
        Assert.True(GameDesign.isGamePause);
        Run("key escape", "wait 0.05");
        Assert.False(GameDesign.isGamePause);
        // Once Finish has been entered, escape stops toggling the flag, even before the complete
        // panel shows.
        Run("enter Finish", "key escape", "wait 0.05");
        Assert.False(GameDesign.isGamePause);
    }

    [Fact]
    public void GearTogglesDriveAndReverse()
    {
        Program.Start("GamePlay");
        Run("click GuiControl gear");
        Assert.True(Active("RGear") && Active("Reverse") && !Active("DGear") && !Active("Race"));
        Run("click GuiControl gear");
        Assert.True(Active("DGear") && Active("Race") && !Active("RGear") && !Active("Reverse"));
    }

    [Fact]
    public void FinishCompletesTheLevelAfterOneSecond()
    {
        MenuUserInterface.Level = 3;
        PlayerPrefs.SetInt("levels", 2);
        Program.Start("GamePlay");
        // A crash after Finish does not fail the level. The stub controller's MissionFail leaves
        // the car controller disabled.
        Run("enter Finish", "hit Hurdle", "wait 1");
        Assert.True(Active("GameCompletePanel") && !Active("HUD") && !Active("GameFailPanel") && Active("levwlss1"));
        Assert.False(Program.Find("Player").GetComponent<RCCCarControllerV2>().enabled);
        // The saved level rises from 2 to 3, one past the level just completed.
        Assert.Equal(3, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void CompleteKeepsAHigherSavedLevel()
    {
        MenuUserInterface.Level = 3;
        PlayerPrefs.SetInt("levels", 4);
        Program.Start("GamePlay");
        Run("enter Finish", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("levels"));
    }

    [Fact]
    public void CrashFailsTheLevelAndFlashesTheObstacle()
    {
        Program.Start("GamePlay");
        // A crash before Finish fails the level. After 0.25 seconds the obstacle shows the swapped
        // material, a heavier body and a stopped animator.
        Run("hit Hurdle", "enter Finish", "wait 0.25");
        GameObject hurdle = Program.Find("Hurdle");
        Assert.Equal("materialToAssign", hurdle.GetComponent<Renderer>().material.name);
        Assert.Equal(10, hurdle.GetComponent<Rigidbody>().mass);
        Assert.False(hurdle.GetComponent<Animator>().enabled);
        Run("wait 0.25");
        // By 0.5 seconds the original material is back, and by 1 second the fail panel shows.
        Assert.Equal("Hurdle", hurdle.GetComponent<Renderer>().material.name);
        Run("wait 0.5");
        Assert.True(Active("GameFailPanel") && !Active("HUD") && !Active("GameCompletePanel"));
    }

    [Fact]
    public void FailAdShowsOnceUntilContinue()
    {
        Program.Start("GamePlay");
        // There are three crashes. The second comes before continue and shows no new ad, so the ad
        // is expected twice.
        string ads = Log(true, "hit Hurdle", "wait 1", "hit Hurdle", "wait 1", "click GuiControl continue", "wait 5.05", "hit Hurdle", "wait 1");
        // Splitting on the ad name gives one more piece than the number of times the name was
        // logged.
        Assert.Equal(2, ads.Split("ShowHeyzappAmobStartapp").Length - 1);
    }

    [Fact]
    public void ContinueSpendsALifeAndRespawnsAtTheCheckpoint()
    {
        Program.Start("GamePlay");
        // At 4.9 seconds after continue, the loading object and the fail panel are still up.
        Run("enter Checkpoint", "hit Hurdle", "wait 1.2", "click GuiControl continue", "wait 4.9");
        Assert.True(Active("loading") && Active("GameFailPanel"));
        Run("wait 0.6");
        // By 5.5 seconds the player is back at the checkpoint's z of 50, with one life spent.
        Assert.Equal(new Vector3(0, 0, 50), Program.Find("Player").transform.position);
        Assert.Equal(1, MenuUserInterface.Currentlives);
        Assert.False(Active("GameFailPanel"));
    }

    [Fact]
    public void RewardVideoGivesALifeOrShowsTheFailureChild()
    {
        MenuUserInterface.Currentlives = 0;
        Program.Start("GamePlay");
        // From 0 lives, the first rewarded video gives one life and brings back the first fail
        // button.
        Run("hit Hurdle", "wait 1", "click GuiControl watchvideo", "wait 1");
        Assert.Equal(1, MenuUserInterface.Currentlives);
        Assert.True(Active("ContAndrewardVideoButton1") && !Active("ContAndrewardVideoButton2"));
        Run("click GuiControl watchvideo");
        // Clearing GameDesign.isRewardShown before the wait makes the second video count as not
        // watched, so GameFailPanel2 shows.
        GameDesign.isRewardShown = false;
        Run("wait 1");
        Assert.True(Active("GameFailPanel2"));
        Run("click GuiControl close");
        Assert.False(Active("GameFailPanel2"));
    }

    [Fact]
    public void NextOpensTheLevelPanelAndBackReturnsToTheShowroom()
    {
        Program.Start("GamePlay");
        // Next needs one frame to load the menu scene, which opens on its level panel.
        Run("click GuiControl next", "wait 0.05");
        Assert.Equal("MainMenu", Engine.scene);
        Assert.True(Active("LevelsPanel"));
        Run("click MenuUI back", "wait 1");
        // After back and a second of frames, the menu is on the showroom and GameDesign.isnext is
        // cleared.
        Assert.True(Active("ShowroomPanel") && !Active("LevelsPanel") && !GameDesign.isnext);
    }

    [Fact]
    public void RetryResetsLivesAndHomeOpensTheMenu()
    {
        MenuUserInterface.Currentlives = 0;
        Program.Start("GamePlay");
        Run("click GuiControl retry", "wait 0.05");
        // Retry at 0 lives restores 2 lives and the first fail button.
        Assert.Equal(2, MenuUserInterface.Currentlives);
        Assert.True(Active("ContAndrewardVideoButton1"));
        Run("click GuiControl home", "wait 0.05");
        Assert.Equal("MainMenu", Engine.scene);
    }

    [Fact]
    public void InappRewardSavesFiveLivesAndReloads()
    {
        MenuUserInterface.Currentlives = 0;
        Program.Start("GamePlay");
        // InappReward is no button handler, so the test calls it directly and then lets one frame
        // pass.
        Program.Find("Scripts").GetComponent<GameDesign>().InappReward();
        Run("wait 0.05");
        Assert.Equal(5, PlayerPrefs.GetInt("lives"));
        Assert.Equal("5", Text("lives1"));
        Assert.True(Active("ContAndrewardVideoButton1"));
    }
}
