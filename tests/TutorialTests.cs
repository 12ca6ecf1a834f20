/*
 * Drives the tutorial scene frame by frame through the Host and Game helpers, checking the canvas
 * animator flags, the leapfrogging of the two areas and the end cover that loads the next scene.
 * The second test checks that a jump tapped before left and right leaves UpPress unset.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void J4_TutorialAreasPressesAndCoverLeadToTheLevel()
    {
        PlayerController runner = Game.Grounded("Tutorial");
        Animator canvas = Game.Get<Animator>("Canvas");
        Host.Touch("Player", "LoadNext");
        Host.Frame();
        Assert.True(canvas.GetBool("BeginTutorial"));
        Assert.Equal(125f, GameObject.Find("Area2").transform.position.x);
        Assert.Equal(0f, GameObject.Find("Area1").transform.position.x);
        Host.Touch("Player", "LoadNext");
        Host.Frame();
        // A second LoadNext alone leaves Area2 in place.
        Assert.Equal(125f, GameObject.Find("Area2").transform.position.x);
        // With PrepLoad first, each area moves forward by 125, so Area2 goes from 125 to 250 and
        // Area1 from 0 to 125.
        Host.Touch("Player", "PrepLoad");
        Host.Touch("Player", "LoadNext");
        Host.Frames(2);
        Assert.Equal(250f, GameObject.Find("Area2").transform.position.x);
        Assert.Equal(125f, GameObject.Find("Area1").transform.position.x);

        Host.Move(-1f);
        Host.Frame();
        Host.Move(1f);
        Host.Frame();
        Host.Move(0f);
        Host.TapJump();
        Host.Frame();
        Assert.True(canvas.GetBool("LeftPress") && canvas.GetBool("RightPress") && canvas.GetBool("UpPress"));
        Host.HoldJump();
        Host.Frame();
        // UpHold stays false until JumpDetect touches Ground and the canvas plays HoldUpAnim.
        Assert.False(canvas.GetBool("UpHold"));
        Host.Touch("JumpDetect", "Ground");
        Host.Frame();
        canvas.Play("HoldUpAnim");
        Host.HoldJump();
        Host.Frame();
        Assert.True(canvas.GetBool("UpHold"));

        canvas.Play("EndTutorialAnim");
        Host.Frame();
        canvas.Play("TutorialOffAnim");
        Host.Frame();
        Assert.True(runner.CoverShow);
        Host.Frames(10);
        Assert.Equal(0.15f, Game.Get<SpriteRenderer>("EndCover").color.a, 3);
        Host.Frames(90);
        // About 100 frames after the cover shows, the scene is still Tutorial, and it switches
        // within two more frames.
        Assert.Equal("Tutorial", Game.Scene);
        Host.Frames(2);
        Assert.Equal("SampleScene", Game.Scene);
    }

    [Fact]
    public void UpBeforeLeftAndRightDoesNotCount()
    {
        Game.Grounded("Tutorial");
        Host.Touch("Player", "LoadNext");
        Host.TapJump();
        Host.Move(-1f);
        Host.Frame();
        Host.Move(1f);
        Host.Frame();
        Assert.True(Game.Get<Animator>("Canvas").GetBool("RightPress"));
        Assert.False(Game.Get<Animator>("Canvas").GetBool("UpPress"));
    }
}
