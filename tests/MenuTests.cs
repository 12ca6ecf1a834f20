/*
 * Checks that each menu button acts only after a delay: nothing has changed 20 frames after the
 * press, and the scene switch or the quit has happened 10 frames later.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void J1_PlayWaitsForTheClickThenLoadsTheTutorial()
    {
        Game.Load("Menu");
        GameObject button = GameObject.Find("PlayButton");
        AudioSource sound = button.GetComponent<AudioSource>();
        button.SendMessage("OnHover");
        Assert.Equal("Hover", sound.clip.name);
        button.SendMessage("OnPress");
        // A hover after the press must not replace the Click sound with Hover.
        button.SendMessage("OnHover");
        Assert.Equal("Click", sound.clip.name);
        Host.Frames(20);
        Assert.Equal("Menu", Game.Scene);
        Host.Frames(10);
        Assert.Equal("Tutorial", Game.Scene);
    }

    [Fact]
    public void J2_QuitWaitsForTheClickThenQuits()
    {
        Game.Load("Menu");
        GameObject.Find("QuitButton").SendMessage("OnPress");
        Host.Frames(20);
        Assert.False(Loop.QuitCalled);
        Host.Frames(10);
        Assert.True(Loop.QuitCalled);
    }

    [Fact]
    public void J3_MenuButtonWaitsForTheClickThenLoadsTheMenu()
    {
        Game.Load("SampleScene");
        GameObject.Find("MenuButton").SendMessage("OnPress");
        Host.Frames(20);
        Assert.Equal("SampleScene", Game.Scene);
        Host.Frames(10);
        Assert.Equal("Menu", Game.Scene);
    }
}
