/*
 * Loads SampleScene and checks the music layers, the distance text, the minimap and the drifting
 * scenery. Positions, slider values and contacts are set directly, and the results are read one or
 * more frames later.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
    [Fact]
    public void J18_MusicLayersFollowDifficultyHealthAndTime()
    {
        PlayerController runner = Game.Load("SampleScene", 2f);
        AudioSource music = Game.Get<AudioSource>("Music"), tutorial = Game.Get<AudioSource>("TutorialMusic"), drum = Game.Get<AudioSource>("ExtraDrum");
        // 300 frames is 6 s; at DifPoint 2 the main music settles at 0.44 and the drum at 0.075.
        Host.Frames(300);
        Assert.Equal(0.44f, music.volume, 3);
        Assert.Equal(0.075f, drum.volume, 3);
        Assert.Equal(0f, tutorial.volume, 3);
        music.time = 70f;
        Host.Frame();
        // The tutorial layer loops every 32 s and the drum every 16 s, in step with the music: at
        // about 70 s both read about 6.
        Assert.Equal(music.time % 32f, tutorial.time, 3);
        Assert.Equal(music.time % 16f, drum.time, 3);
        Game.Get<Slider>("TimeSlider").value = 0.5f;
        Host.Frames(3);
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, new[] { music.pitch, tutorial.pitch, drum.pitch });
        // A hit brings the tutorial layer to 0.25; death then raises it to 0.5 and silences the
        // other two layers.
        Host.Touch("DinoHitBox", "Enemy");
        Host.Frames(600);
        Assert.Equal(0.25f, tutorial.volume, 3);
        Host.Touch("DinoHitBox", "DeathBox");
        Host.Frames(300);
        Assert.Equal(0.5f, tutorial.volume, 3);
        Assert.Equal(0f, music.volume);
        Assert.Equal(0f, drum.volume);
    }

    [Fact]
    public void J19_DistanceShowsTheRunnersWholeX()
    {
        PlayerController runner = Game.Load("SampleScene");
        runner.transform.position = new Vector3(12.9f, 0f, 0f);
        Host.Frame();
        // 12.9 shows as 12m: the whole part is shown, without rounding.
        Assert.Equal("12m", Game.Get<Text>("DisScoreTxt").text);
    }

    [Fact]
    public void J20_MinimapFollowsTheCameraAndMarksTouchedNodes()
    {
        Game.Load("SampleScene");
        GameObject.Find("CameraContainer").transform.position = new Vector3(12.7f, 0f, 0f);
        Host.Frame();
        // A camera at 12.7 puts the tracker at 12.
        Assert.Equal(12f, GameObject.Find("MapTracker").transform.position.x);
        Transform marks = GameObject.Find("MiniMap").transform;
        Host.Touch("Node5", "Ground");
        Host.Frame();
        Assert.True(marks.GetChild(5).gameObject.activeSelf);
        Assert.False(marks.GetChild(4).gameObject.activeSelf);
        Host.Leave("Node5", "Ground");
        Host.Frame();
        Assert.False(marks.GetChild(5).gameObject.activeSelf);
    }

    [Fact]
    public void J21_SceneryDriftsLeftATenthAStep()
    {
        Game.Load("SampleScene");
        float x = Game.Get<Transform>("Clouds").position.x;
        Host.Frames(10);
        // Ten frames move the clouds 1 unit left, 0.1 per frame.
        Assert.Equal(x - 1f, Game.Get<Transform>("Clouds").position.x, 3);
    }
}
