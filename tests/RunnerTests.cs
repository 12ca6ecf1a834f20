/*
 * Drives the runner in SampleScene through steering, jumps, difficulty bars, obstacles, the ramp's
 * slow motion, camera scrolling, hits, and the game-over and win screens. Input comes from
 * Host.Move, Host.HoldJump and InputAction.Fire, and contacts come from Host.Touch and Host.Leave.
 * Time advances in Host frames at 50 a second, so 100 frames make the 2 s named by the blink
 * helper. Some effects are checked straight after an input or touch and others only after the next
 * frame, and each test keeps that order.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.U2D;
using Xunit;

public class RunnerTests
{
    static Rigidbody2D Body => Game.Get<Rigidbody2D>("Player");

    [Fact]
    public void J5_RunnerSpeedsUpSteersAndKeepsPaceWithTheCamera()
    {
        PlayerController runner = Game.Grounded("SampleScene", 2f);
        // Steering right raises incMove from 0 to 0.3 after 5 frames and to 1 by 18, when the x
        // velocity reaches 9 + 4 + 3 = 16.
        Host.Move(1f);
        Host.Frames(5);
        Assert.Equal(0.3f, runner.incMove, 3);
        Host.Frames(13);
        Assert.Equal(1f, runner.incMove);
        Assert.Equal(9f + 4f + 3f, Body.velocity.x, 3);
        Host.Move(-1f);
        Host.Frame();
        // Steering left flips the runner through localScale.x = -1.
        Assert.Equal(-1f, runner.transform.localScale.x);
        Host.Move(0f);
        Host.Frame();
        // With no input the speed falls back to 9, the speed at which the camera scrolls at
        // DifPoint 2.
        Assert.Equal(9f, Body.velocity.x, 3);
    }

    [Fact]
    public void NearEitherEdgeOfTheCameraTheRunnerIsPushedBackIn()
    {
        PlayerController runner = Game.Grounded("SampleScene");
        Transform camera = GameObject.Find("CameraContainer").transform;
        foreach (float side in new[] { 1f, -1f })
        {
            Host.Move(side);
            Host.Frames(40);
            // After 40 frames of steering, the runner is placed 6.5 units from the camera on that
            // side. Two frames later its x velocity must be under 10 on the right, or over 2 on
            // the left.
            runner.transform.position = camera.position + new Vector3(6.5f * side, 0f, 0f);
            Host.Frames(2);
            Assert.True(side * (Body.velocity.x - 6f) < 4f);
        }
    }

    [Fact]
    public void J6_JumpTapAndHoldFromTheGround()
    {
        PlayerController runner = Game.Grounded("SampleScene");
        SkatingSFX sound = Game.Get<SkatingSFX>("Player");
        // Fire runs the handler at once, so the jump flags and the 24 upward are visible before
        // any frame.
        InputAction.Fire("Jump", InputActionPhase.Started);
        Assert.True(runner.Jumping);
        Assert.True(Game.Get<Animator>("Player").GetBool("BeginJump"));
        Assert.Equal(24f, Body.velocity.y, 3);
        Host.Frames(3);
        // A release after 3 frames keeps the y velocity at 24, and the jump sound is then 3 × 0.02
        // = 0.06 s in.
        InputAction.Fire("Jump", InputActionPhase.Performed);
        Assert.Equal(24f, Body.velocity.y, 3);
        Assert.Equal(0.06f, sound.jumpAudioSource.time, 3);

        // A held jump gives 72, three times the tap's 24. Three frames later the woosh sound is
        // 0.06 s in.
        Host.HoldJump();
        Assert.Equal(72f, Body.velocity.y, 3);
        Assert.True(runner.uhold);
        Host.Frames(3);
        Assert.Equal(0.06f, sound.wooshAudioSource.time, 3);
        Assert.False(sound.landAudioSource.isPlaying);
        // The land sound starts only on the frame after JumpDetect touches Ground.
        Host.Touch("JumpDetect", "Ground");
        Host.Frame();
        Assert.True(sound.landAudioSource.isPlaying);

        // Onto the next ground piece before leaving the last one: still on the ground.
        new GameObject("NextGround") { tag = "Front" }.AddComponent<Collider2D>();
        Host.Touch("JumpDetect", "NextGround");
        Host.Leave("JumpDetect", "Ground");
        Host.Frame();
        InputAction.Fire("Jump", InputActionPhase.Started);
        Assert.True(runner.Jumping);
    }

    [Fact]
    public void AJumpPressOffTheGroundDoesNothing()
    {
        PlayerController runner = Game.Grounded("SampleScene");
        Host.Leave("JumpDetect", "Ground");
        Host.Frame();
        InputAction.Fire("Jump", InputActionPhase.Started);
        Assert.False(runner.Jumping);
        Assert.Equal(0f, Body.velocity.y);
    }

    [Fact]
    public void J7_DifBarsRaiseDifficultyAndCameraSpeed()
    {
        PlayerController runner = Game.Load("SampleScene");
        // Counting the frame Load runs, 20 frames have passed. A DifBar touch at this point adds
        // nothing; one frame later it adds 1 and hides the bar.
        Host.Frames(19);
        Host.Touch("Player", "DifBar");
        Assert.Equal(0f, runner.DifPoint);
        Host.Frame();
        GameObject bar = GameObject.Find("DifBar");
        Host.Touch("Player", "DifBar");
        Assert.Equal(1f, runner.DifPoint);
        Assert.False(bar.activeSelf);
        Host.Frame();
        // At DifPoint 1 the camera scrolls at 7.5.
        Assert.Equal(7.5f, Game.Get<Rigidbody2D>("CameraContainer").velocity.x);
        Host.Frames(19);
        // Touching the hidden bar again adds nothing.
        Host.Touch("Player", "DifBar");
        Assert.Equal(1f, runner.DifPoint);
    }

    [Fact]
    public void J8_ObstacleSlowsTheRunnerThenBlinksAway()
    {
        PlayerController runner = Game.Grounded("SampleScene", 2f);
        Host.Move(1f);
        Host.Frames(20);
        GameObject obstacle = GameObject.Find("Obstacle");
        // The hit registers inside Touch, before any frame: Collided is set and the box collider
        // is off.
        Host.Touch("Player", "Obstacle");
        Assert.True(obstacle.GetComponent<ObstacleCollide>().Collided);
        Assert.False(obstacle.GetComponent<BoxCollider2D>().enabled);
        Host.Frame();
        // From the next frame the runner goes 0.5 below the 16 of full steering for 20 frames,
        // then returns to 16.
        Assert.Equal(16f - 0.5f, Body.velocity.x, 3);
        Host.Frames(19);
        Assert.Equal(16f - 0.5f, Body.velocity.x, 3);
        Host.Frame();
        Assert.Equal(16f, Body.velocity.x, 3);

        // Counting frames from the touch (1 + 19 + 1 + 39 + 1 + 71 + 927): the sprite is on at 60,
        // off at 61 and on again by 132. The obstacle is still active at 1059 and inactive at
        // 1060.
        Host.Frames(39);
        Assert.True(obstacle.GetComponent<SpriteRenderer>().enabled);
        Host.Frame();
        Assert.False(obstacle.GetComponent<SpriteRenderer>().enabled);
        Host.Frames(71);
        Assert.True(obstacle.GetComponent<SpriteRenderer>().enabled);
        Host.Frames(1060 - 61 - 71 - 1);
        Assert.True(obstacle.activeSelf);
        Host.Frame();
        Assert.False(obstacle.activeSelf);
    }

    [Fact]
    public void J9_RampLaunchesIntoSlowMotionAndBack()
    {
        PlayerController runner = Game.Grounded("SampleScene");
        // RampTrig acts on the next frame: DifControls turns on, the runner is past x 0 and the
        // enemy's AI is off.
        Host.Touch("Player", "RampTrig");
        Host.Frame();
        Assert.True(runner.DifControls);
        Assert.True(runner.transform.position.x > 0f);
        Assert.False(Game.Get<EnemyAi>("Enemy").enabled);
        // RampBase stops the runner at once. The next frame launches it at (22, 19), plays the
        // camera's sound and scrolls the camera at 10.
        Host.Touch("Player", "RampBase");
        Assert.Equal(0f, Body.velocity.x);
        Host.Frame();
        Assert.Equal(22f, Body.velocity.x, 3);
        Assert.Equal(19f, Body.velocity.y, 3);
        Assert.True(Game.Get<AudioSource>("CameraContainer").isPlaying);
        Assert.Equal(10f, Game.Get<Rigidbody2D>("CameraContainer").velocity.x);
        // After 200 frames the camera has zoomed below size 2.5 with PixelPerfectCamera off. Time
        // scale, the slider and the music pitch have all dropped below 0.2 together.
        Host.Frames(200);
        Assert.True(Game.Get<Camera>("Main Camera").orthographicSize < 2.5f);
        Assert.False(Game.Get<PixelPerfectCamera>("Main Camera").enabled);
        Assert.True(Time.timeScale < 0.2f);
        Assert.Equal(Time.timeScale, Game.Get<UnityEngine.UI.Slider>("TimeSlider").value);
        Assert.True(Game.Get<AudioSource>("Music").pitch < 0.2f);

        // Leaving the base starts the trick at once; RampEnd sets the velocity to exactly (2, -1)
        // and clears camLock.
        Host.Leave("Player", "RampBase");
        Assert.True(Game.Get<Animator>("Player").GetBool("StartTrick"));
        Host.Touch("Player", "RampEnd");
        Assert.Equal(new Vector2(2f, -1f), Body.velocity);
        Assert.False(runner.camLock);
        Host.Frames(200);
        // 200 frames later the camera size is back to 4.5 and time scale to 1, and
        // PixelPerfectCamera and the enemy's AI are on again.
        Assert.Equal(4.5f, Game.Get<Camera>("Main Camera").orthographicSize, 3);
        Assert.Equal(1f, Time.timeScale, 3);
        Assert.True(Game.Get<PixelPerfectCamera>("Main Camera").enabled);
        Assert.True(Game.Get<EnemyAi>("Enemy").enabled);

        // Landing one unit behind the camera ends DifControls on the next frame.
        runner.transform.position = GameObject.Find("CameraContainer").transform.position - new Vector3(1f, 0f, 0f);
        Host.Touch("JumpDetect", "Ground");
        Host.Frame();
        Assert.False(runner.DifControls);
    }

    [Fact]
    public void J10_CameraScrollsHaltsAndReturnsTheEnemy()
    {
        PlayerController runner = Game.Load("SampleScene");
        CameraMovement camera = Game.Get<CameraMovement>("CameraContainer");
        runner.DifPoint = 2f;
        float x = camera.transform.position.x;
        Host.Frames(10);
        // Ten frames at 9 units a second and 0.02 s a frame move the camera 9 × 0.2 = 1.8 units.
        Assert.Equal(x + 10 * 9f * 0.02f, camera.transform.position.x, 3);
        camera.HaltEnemy = true;
        Host.Frame();
        Assert.False(Game.Get<EnemyAi>("Enemy").enabled);
        Transform enemy = GameObject.Find("Enemy").transform;
        // The enemy, lifted 3 while halted, is back at y 0 after 34 frames with ResumeEnemy still
        // set; the flag clears 2 frames later.
        enemy.position = enemy.position + new Vector3(0f, 3f, 0f);
        camera.HaltEnemy = false;
        Host.Frames(34);
        Assert.True(camera.ResumeEnemy);
        Assert.Equal(0f, enemy.position.y, 3);
        Host.Frames(2);
        Assert.False(camera.ResumeEnemy);
        runner.CoverShow = true;
        Host.Frame();
        Assert.Equal(0f, camera.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void J11_HitsCostHalfAHeartWithInvulnerability()
    {
        PlayerController runner = Game.Load("SampleScene");
        UnityEngine.UI.Image heart = Game.Get<UnityEngine.UI.Image>("Heart");
        Assert.Equal("HeartFull", heart.sprite.name);
        // The hit sound plays inside Touch; Health drops from 2 to 1 and the heart turns half on
        // the next frame.
        Host.Touch("DinoHitBox", "Enemy");
        Assert.True(Game.Get<AudioSource>("DinoHitBox").isPlaying);
        Host.Frame();
        Assert.Equal(1, runner.Health);
        Assert.Equal("HeartHalf", heart.sprite.name);
        // A second hit straight away costs nothing. The runner blinks, off 10 frames after the
        // first hit and on at 20, and a third hit then still leaves Health at 1.
        Host.Touch("DinoHitBox", "Enemy");
        Host.Frames(9);
        Assert.False(Game.Get<SpriteRenderer>("Player").enabled);
        Host.Frames(10);
        Assert.True(Game.Get<SpriteRenderer>("Player").enabled);
        Host.Touch("DinoHitBox", "Enemy");
        Host.Frame();
        Assert.Equal(1, runner.Health);
        // DeathBox empties the heart even with health left.
        Host.Touch("DinoHitBox", "DeathBox");
        Host.Frame();
        Assert.Equal("HeartEmpty", heart.sprite.name);
    }

    [Fact]
    public void HitsDuringARampJumpAreIgnored()
    {
        PlayerController runner = Game.Load("SampleScene");
        Host.Touch("Player", "RampTrig");
        // Touching RampTrig first makes a hit in the same frame cost nothing.
        Host.Touch("DinoHitBox", "Enemy");
        Host.Frame();
        Assert.Equal(2, runner.Health);
    }

    [Fact]
    public void J12_GameOverScreenThenAJumpRestarts()
    {
        PlayerController runner = Game.Load("SampleScene");
        Transform fired = GameObject.Find("Fired").transform;
        Host.Touch("DinoHitBox", "DeathBox");
        Host.Frame();
        Assert.True(runner.CoverShow);
        // Death freezes the body in x and y and removes Warning from the scene along with showing
        // the cover.
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY, Body.constraints);
        Assert.Null(GameObject.Find("Warning"));
        // step counts frames since the death touch, with the frame already run as step 1. Each of
        // the first five children of Fired must be off two steps before its entry here and on two
        // steps after, 25 steps apart.
        int[] shownAt = { 90, 115, 140, 165, 190 };
        for (int step = 2; step <= 200; step++)
        {
            Host.Frame();
            for (int i = 0; i < 5; i++)
                if (step == shownAt[i] - 2 || step == shownAt[i] + 2)
                    Assert.Equal(step > shownAt[i], fired.GetChild(i).gameObject.activeSelf);
            // The sound of Fired is playing at step 100 and has stopped by 200, while the
            // runner's, the enemy's and the cloak's sounds are all at volume 0.
            if (step == 100) Assert.True(fired.GetComponent<AudioSource>().isPlaying);
        }
        Assert.False(fired.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Game.Get<SkatingSFX>("Player").idleAudioSource.volume);
        Assert.Equal(0f, Game.Get<AudioSource>("Enemy").volume);
        Assert.All(Game.Get<LightningSFX>("Cloak").GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
        // The prompt, child 5, comes on 105 frames later, at step 305.
        BlinksEveryTwoSecondsThenAJumpRestarts(runner, fired.GetChild(5).gameObject, 105);
    }

    [Fact]
    public void J13_WinScreenThenAJumpRestarts()
    {
        PlayerController runner = Game.Load("SampleScene");
        Transform win = GameObject.Find("Win").transform;
        Host.Touch("Player", "WinBox");
        Host.Frame();
        Assert.True(runner.PlayWin && runner.CoverShow);
        // At frame 88 after the touch the first child is still clear. At 138 the three alphas are
        // 0.48, 0.28 and 0.08, each 0.2 apart.
        Host.Frames(87);
        Assert.Equal(0f, win.GetChild(0).GetComponent<SpriteRenderer>().color.a);
        Host.Frames(50);
        float[] alphas = { 0.48f, 0.28f, 0.08f };
        for (int i = 0; i < 3; i++) Assert.Equal(alphas[i], win.GetChild(i).GetComponent<SpriteRenderer>().color.a, 2);
        Assert.True(win.GetComponent<AudioSource>().isPlaying);
        Host.Frames(100);
        Assert.False(win.GetComponent<AudioSource>().isPlaying);
        // 1 + 87 + 50 + 100 = 238 frames have passed, so the prompt comes on at frame 305, the
        // same frame as on the game-over screen.
        BlinksEveryTwoSecondsThenAJumpRestarts(runner, win.GetChild(3).gameObject, 305 - 238);
    }

    /// <summary>The prompt comes on after the given frames and goes off 2 s later; then a jump
    /// press reloads the level.</summary>
    static void BlinksEveryTwoSecondsThenAJumpRestarts(PlayerController runner, GameObject prompt, int framesToFirstBlink)
    {
        Host.Frames(framesToFirstBlink);
        Assert.True(prompt.activeSelf);
        Host.Frames(100);
        Assert.False(prompt.activeSelf);
        // A jump press while the prompt is off still restarts. After one frame a new
        // PlayerController is in a freshly loaded SampleScene.
        InputAction.Fire("Jump", InputActionPhase.Started);
        Host.Frame();
        Assert.NotSame(runner, GameObject.Find("Player").GetComponent<PlayerController>());
        Assert.Equal("SampleScene", Game.Scene);
    }
}
