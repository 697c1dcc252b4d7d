/*
 * Checks gameplay scripts: hurdle events toggling its collider, GUI buttons loading scenes, and
 * touch panning and pinch zoom of the map camera.
 */
using UnityEngine;
using Xunit;

public class OtherScriptsTests : Play
{
    [Fact]
    public void HurdleEventsTurnItsColliderOffAndOn()
    {
        Program.Start("GamePlay");
        Run("event Hurdle EventHurdleoff");
        Assert.False(Program.Find("Hurdle").GetComponent<BoxCollider>().enabled);
        Run("event Hurdle EventHurdleon");
        Assert.True(Program.Find("Hurdle").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void GamePlayGuiLoadsByBuildIndex()
    {
        Program.Start("GamePlay");
        Run("click GUIButton home", "wait 0.05");
        Assert.Equal("MainMenu", Engine.scene);
        // Each button starts from a fresh GamePlay scene and is clicked after the gear; both must
        // reload GamePlay.
        foreach (string button in new[] { "restart", "next" })
        {
            Program.Start("GamePlay");
            Run("click GuiControl gear", "click GUIButton " + button, "wait 0.05");
            Assert.True(Engine.scene == "GamePlay" && Active("DGear"));
        }
    }

    [Fact]
    public void TouchCameraPansWithOneFingerAndPinchZoomsWithTwo()
    {
        Program.Start("GamePlay");
        Transform map = Program.Find("MapCamera").transform;
        Run("touch 500,500", "wait 0.05", "touch 400,500", "wait 0.05");
        // A 100-pixel one-finger drag to the left must leave the camera at x = 1, checked to three
        // decimal places.
        Assert.Equal(1, map.position.x, 3);
        // The two fingers spread from 100 to 200 pixels apart.
        Run("touch 450,500 550,500", "wait 0.05", "touch 400,500 600,500", "wait 0.05");
        Assert.Equal(2.5f, Program.Find("MapCamera").GetComponent<Camera>().orthographicSize, 3);
    }
}
