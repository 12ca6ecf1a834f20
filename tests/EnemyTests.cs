/*
 * Drives the enemy's three attacks through a loaded SampleScene: the dash between trigger boxes,
 * the projectile volleys and the lightning storm under the cloak. It also covers the attack picker
 * and the sounds tied to animation events. Each test forces an attack by clearing Idle and raising
 * one start flag. It then steps frames through Host and reads the enemy's public flags, its
 * Animator bools and the objects it spawns, using Host.Until wherever the frame count depends on
 * movement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Looked up by name on each use, so after every Game.Load they reach the freshly loaded enemy.
    /// </summary>
    static EnemyAi Enemy => Game.Get<EnemyAi>("Enemy");
    static Animator Anim => Game.Get<Animator>("Enemy");

    /// <summary>
    /// World position of the first active object of that name; if none is active, Find gives null
    /// and this throws.
    /// </summary>
    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void J14_DashRunsThroughTheNodesAndHome()
    {
        Game.Load("SampleScene");
        Transform container = GameObject.Find("EnemyContainer").transform, runner = GameObject.Find("Player").transform;
        // With Idle cleared and startDash raised, the next frame starts the melee dash directly,
        // as the Melee Attack bool then shows.
        Enemy.Idle = false;
        Enemy.startDash = true;
        Host.Frame();
        Assert.True(Anim.GetBool("Melee Attack"));
        // Phase 1 must leave the enemy at the x of CamDLTrigBox, to three decimals.
        Assert.True(Host.Until(() => Enemy.dashPhase1));
        Assert.Equal(At("CamDLTrigBox").x, At("Enemy").x, 3);
        // Lifting the runner half a unit mid-dash checks that the container keeps y 0 while the
        // dash runs and takes the new height only on the frame after Dashing clears.
        runner.position = runner.position + new Vector3(0f, 0.5f, 0f);
        Host.Frames(24);
        Assert.True(Enemy.dashPhase1);
        Assert.Equal(0f, container.position.y);
        Host.Frames(2);
        Assert.True(Enemy.dashPhase2);
        Assert.True(Host.Until(() => Enemy.dashPhase3));
        Assert.Equal(At("CamULTrigBox").x, At("Enemy").x, 3);
        // The dash's end sets Attack Fin and clears Melee Attack by the frame in which Dashing
        // turns false.
        Assert.True(Host.Until(() => !Enemy.Dashing));
        Assert.True(Anim.GetBool("Attack Fin"));
        Assert.False(Anim.GetBool("Melee Attack"));
        Host.Frame();
        Assert.Equal(0.5f, container.position.y);
    }

    [Fact]
    public void AboveDifficultyFourTheFinalDashFollowsTheRunnerToItsBox()
    {
        // With DifPoint 5 the picker has chosen the dash by the end of the loading frame, so
        // startDash is already true.
        PlayerController runner = Game.Load("SampleScene", 5f);
        Assert.True(Enemy.startDash);
        // Once the enemy has left its parent its y tracks the runner's, giving 0.5 one frame after
        // the lift.
        Assert.True(Host.Until(() => Enemy.transform.parent == null));
        runner.transform.position = runner.transform.position + new Vector3(0f, 0.5f, 0f);
        Host.Frame();
        Assert.Equal(0.5f, At("Enemy").y);
        Assert.True(Host.Until(() => Anim.GetBool("Attack Fin")));
        Assert.True(System.Math.Abs(At("FinalDashBox").x - At("Enemy").x) < 0.5f);
    }

    [Fact]
    public void J15_VolleysOfProjectilesFanOutFlyAndExpire()
    {
        Game.Load("SampleScene");
        // Reseeding after Load but before the first shooting frame fixes the random choices behind
        // projCycle 2 and three shots per volley.
        Random.InitState(13);
        Enemy.Idle = false;
        Enemy.startShoot = true;
        Host.Frame();
        Assert.True(Anim.GetBool("Ranged Attack"));
        Assert.Equal(2, Enemy.projCycle);
        // Shots are named volley then shot: 11 to 13 form the first volley and 21 starts the
        // second. age counts frames from when 11 appears.
        Assert.True(Host.Until(() => GameObject.Find("11") != null));
        int age = 0;
        for (; Enemy.i < Enemy.projNum; age++) Host.Frame();
        Assert.Equal(3, Enemy.projNum);
        ProjMove[] shots = { Game.Get<ProjMove>("11"), Game.Get<ProjMove>("12"), Game.Get<ProjMove>("13") };
        // The volley fans out 30 degrees apart, from -15 to -75, each shot at 8 + 6 = 14.
        Assert.Equal(new[] { -15f, -45f, -75f }, shots.Select(s => s.Rotation));
        Assert.All(shots, s => Assert.Equal(8f + 6f, s.Speed));
        Assert.All(shots, s => Assert.Same(GameObject.Find("ProjectSpawn").transform, s.transform.parent));
        Host.Frames(20);
        age += 20;
        ProjMove first = shots[0];
        // Turning (1, 0, 0) by -15 degrees about z gives about (0.966, -0.259, 0), so the y
        // velocity should be about -0.259 × 14 = -3.62.
        Vector3 aim = Quaternion.Euler(0f, 0f, -15f) * new Vector3(1f, 0f, 0f);
        Assert.Equal(aim.x, first.transform.right.x, 3);
        Assert.Equal(aim.y * 14f, first.GetComponent<Rigidbody2D>().velocity.y, 2);
        Assert.Equal("Travel", first.projAudSource.clip.name);
        // Pitch rises with speed: 0.6 + 14 / 40 - 0.125 = 0.825.
        Assert.Equal(0.6f + 14f / 40f - 0.125f, first.projAudSource.pitch, 4);
        // The 500-frame cap ends the wait if shot 11 never goes, and the range check then fails.
        for (; GameObject.Find("11") != null && age < 500; age++) Host.Frame();
        // 8 s at 50 frames a second is 400 frames, give or take 2; the second volley has begun by
        // then.
        Assert.InRange(age, 8 * 50 - 2, 8 * 50 + 2);
        Assert.NotNull(GameObject.Find("21"));
        Assert.True(Host.Until(() => Anim.GetBool("Attack Fin")));
        Assert.False(Anim.GetBool("Ranged Attack"));
        Host.Frame();
        Assert.True(Enemy.Idle);
    }

    [Fact]
    public void AProjectileTouchingFrontIsDestroyed()
    {
        Game.Load("SampleScene");
        Enemy.Idle = false;
        Enemy.startShoot = true;
        Assert.True(Host.Until(() => GameObject.Find("11") != null));
        // Destroy removes an object only at the end of a frame, so the check follows one
        // Host.Frame.
        Host.Touch("11", "Ground");
        Host.Frame();
        Assert.Null(GameObject.Find("11"));
    }

    [Fact]
    public void J16_StormStrikesUnderTheCloakThenTheCloakReturns()
    {
        Game.Load("SampleScene");
        Transform cloak = GameObject.Find("Cloak").transform;
        LightningSFX sound = cloak.GetComponent<LightningSFX>();
        AudioSource[] sources = cloak.GetComponents<AudioSource>();
        ParticleSystem warning = Game.Get<ParticleSystem>("Warning");
        Enemy.Idle = false;
        Enemy.cloakAtk = true;
        Host.Frames(2);
        Assert.True(Anim.GetBool("Storm Attack"));
        Assert.True(Enemy.cloakMove);
        Assert.True(warning.isPlaying);
        Host.Frames(10);
        // The cloak's third AudioSource fades in with PartTimer, at volume 0.6 + PartTimer / 100.
        Assert.Equal(0.6f + sound.PartTimer / 100f, sources[2].volume, 4);
        Assert.True(sources[2].isPlaying);

        var strikes = new List<string>();
        while (Enemy.cloakAtk)
        {
            // Waits for a bolt, taken as the cloak's second child, or for the attack to end, which
            // breaks the loop.
            Assert.True(Host.Until(() => cloak.childCount > 1 || !Enemy.cloakAtk));
            if (cloak.childCount < 2) break;
            GameObject bolt = cloak.GetChild(1).gameObject;
            strikes.Add(bolt.name);
            Assert.False(warning.isPlaying);
            Assert.True(cloak.position.y > 2.5f);
            Host.Frame();
            Assert.True(sources[1].isPlaying);
            // A bolt is still under the cloak 23 frames after it is first seen and is gone two
            // frames later.
            Host.Frames(22);
            Assert.Same(cloak, bolt.transform.parent);
            Host.Frames(2);
            Assert.Null(GameObject.Find(bolt.name));
        }
        // Bolts count down to Light1: three strikes would be named Light3, Light2 and Light1.
        Assert.Equal("Light1", strikes.Last());
        Assert.Equal(Enumerable.Range(1, strikes.Count).Reverse().Select(n => "Light" + n), strikes);
        Host.Frames(60);
        Assert.True(System.Math.Abs(At("Enemy").x - cloak.position.x) < 1f);
        Assert.False(cloak.GetComponent<Animator>().GetBool("Spin"));
        Assert.True(Enemy.Idle);
    }

    [Fact]
    public void AttacksNeverComeThreeTimesRunningAndDifficultyThreeNeverDashes()
    {
        string[] attacks = { "Storm Attack", "Ranged Attack", "Melee Attack" };
        foreach (float difficulty in new[] { 4f, 3f })
        {
            Game.Load("SampleScene", difficulty);
            var chosen = new List<string>();
            while (chosen.Count < 40)
            {
                // Each frame, the first raised attack bool is recorded. Every bool and attack flag
                // is then reset and Idle restored, so the picker chooses again without the attack
                // playing out.
                Loop.Frame();
                string attack = attacks.FirstOrDefault(Anim.GetBool);
                if (attack == null) continue;
                chosen.Add(attack);
                foreach (string a in attacks) Anim.SetBool(a, false);
                Enemy.startDash = Enemy.Dashing = Enemy.cloakAtk = false;
                Enemy.Idle = true;
            }
            // Indexes 2 to 39 compare each choice with the two before it, covering every run of
            // three among the 40.
            Assert.DoesNotContain(Enumerable.Range(2, 38), i => chosen[i] == chosen[i - 1] && chosen[i] == chosen[i - 2]);
            // At difficulty 3, Melee Attack never comes up in 40 picks; at 4 it comes up at least
            // once.
            Assert.Equal(difficulty == 3f, !chosen.Contains("Melee Attack"));
        }
    }

    [Fact]
    public void J17_EnemySoundsFollowTheAnimationEvents()
    {
        PlayerController runner = Game.Load("SampleScene");
        GameObject enemy = GameObject.Find("Enemy");
        EnemySFX sfx = enemy.GetComponent<EnemySFX>();
        AudioSource source = sfx.AudSource;
        enemy.SendMessage("COn");
        Host.Frame();
        Assert.Equal(("CloakOn", false, 0.6f), (source.clip.name, source.loop, source.volume));
        // IdleHover leaves CloakOn playing at first, but 41 frames later the same message switches
        // to the looping IdleFloat.
        enemy.SendMessage("IdleHover");
        Assert.Equal("CloakOn", source.clip.name);
        Host.Frames(41);
        enemy.SendMessage("IdleHover");
        Host.Frame();
        Assert.Equal(("IdleFloat", true, 0.4f), (source.clip.name, source.loop, source.volume));
        enemy.SendMessage("DashOn");
        Host.Frame();
        Assert.Equal(("Dash", true, 1f), (source.clip.name, source.loop, source.volume));
        // DashOff stops the source and clears its loop at once, before any frame runs.
        enemy.SendMessage("DashOff");
        Assert.False(source.isPlaying || source.loop);
        enemy.SendMessage("COff");
        Host.Frame();
        Assert.Equal(("CloakOff", false, 0.5f), (source.clip.name, source.loop, source.volume));
        Assert.True(source.isPlaying);
        // With the cover shown, COn still sets the clip but leaves the volume at 0.
        runner.CoverShow = true;
        enemy.SendMessage("COn");
        Host.Frame();
        Assert.Equal(0f, source.volume);
    }
}
