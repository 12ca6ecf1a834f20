/*
 * Plays the whole game from the menu to the quit button by driving it frame by frame. Main
 * registers the scene builders, seeds Random and loads Menu. It then alternates input and trigger
 * messages sent through Host with Run calls, which step frames until a count runs out or a
 * condition holds. After each frame Report compares what it watches with the text stored in seen,
 * so only changes are printed. Report also advances the tutorial canvas animator through its
 * states. Scenes.Register has to come before Loop.Load, because loading looks the builder up by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game on "Menu" and plays through it as a person would, doing only the engine's and
/// the keyboard's part; it prints a line for each thing that happens, read from the scripts' state.
/// </summary>
public static class Program
{
    // The tutorial canvas's controller (not rebuilt): each parameter moves it on to the next state.
    static readonly string[] CanvasCues = { "BeginTutorial", "LeftPress", "RightPress", "UpPress", "UpHold", "EndTutorial" };
    /// <summary>
    /// CanvasStates[i] is played once CanvasCues[i] turns true, so both arrays must keep the same
    /// length and order; for example, cue "UpHold" at index 3 plays "HoldUpAnim".
    /// </summary>
    static readonly string[] CanvasStates = { "LeftAnim", "RightAnim", "UpAnim", "HoldUpAnim", "EndTutorialAnim", "TutorialOffAnim" };
    /// <summary>
    /// Last text printed for each label, so Watch stays silent until that label's value changes.
    /// </summary>
    static readonly Dictionary<string, string> seen = new Dictionary<string, string>();
    /// <summary>
    /// The object found by name in the last Report; when a different one is found, a scene load has
    /// happened.
    /// </summary>
    static GameObject sceneMarker;
    /// <summary>
    /// Index of the next canvas cue to wait for; it is never reset, so the tutorial sequence plays
    /// only once per run.
    /// </summary>
    static int canvasStage;

    public static void Main()
    {
        Scenes.Register();
        // A fixed seed gives the same UnityEngine.Random sequence on every run.
        UnityEngine.Random.InitState(3);
        Loop.Load("Menu");
        Run(10);
        Send("PlayButton", "OnHover");
        Send("PlayButton", "OnPress");
        // Waits up to 6000 frames for the load that the press requested, then throws.
        Run(() => Scene == "Tutorial");

        // Trigger entries are sent by hand, because the stub's bodies move without collisions.
        Host.Touch("JumpDetect", "Ground");
        Host.Touch("Player", "LoadNext");
        Run(10);
        // Holds left and then right, 10 frames each, and releases in between.
        foreach (float x in new[] { -1f, 1f })
        {
            Host.Move(x);
            Run(10);
            Host.Move(0f);
        }
        Host.TapJump();
        Run(5);
        Host.HoldJump();
        Run(5);
        // Lands again after HoldJump sent the runner off the ground.
        Host.Touch("JumpDetect", "Ground");
        Run(() => Scene == "SampleScene");

        Host.Touch("JumpDetect", "Ground");
        Host.Move(1f);
        Run(30);
        Host.Touch("Player", "DifBar");
        Host.Touch("Player", "Obstacle");
        Run(20);
        Host.Move(0f);
        Say("distance " + GameObject.Find("DisScoreTxt").GetComponent<UnityEngine.UI.Text>().text);
        // Plays until health drops below 1. On each frame where iFrames is below 1 and a
        // projectile or lightning bolt exists, its first match (ProjMove objects before DeleteSelf
        // ones) is sent into the hit box.
        Run(() =>
        {
            PlayerController runner = GameObject.Find("Player").GetComponent<PlayerController>();
            if (runner.Health < 1) return true;
            GameObject attacker = UnityEngine.Object.FindObjectsOfType<ProjMove>().Select(p => p.gameObject)
                .Concat(UnityEngine.Object.FindObjectsOfType<DeleteSelf>().Select(d => d.gameObject)).FirstOrDefault();
            if (runner.iFrames < 1 && attacker != null) Host.Touch("DinoHitBox", attacker.name);
            return false;
        });
        Say("distance " + GameObject.Find("DisScoreTxt").GetComponent<UnityEngine.UI.Text>().text);
        Run(250);
        Host.TapJump();
        Run(5);
        Send("MenuButton", "OnPress");
        Run(() => Scene == "Menu");
        Run(10);
        Send("QuitButton", "OnPress");
        // The quit button only sets a flag, so the run waits on that flag.
        Run(() => Loop.QuitCalled);
        Say("Application.Quit called: the game ends");
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static void Send(string button, string message)
    {
        GameObject.Find(button).SendMessage(message);
        Say(button + " " + message);
    }

    /// <summary>
    /// The count is passed as the limit, so a fixed-length run never throws unless its count is
    /// exactly 6000.
    /// </summary>
    static void Run(int frames) => Run(() => false, frames);

    static void Run(Func<bool> done, int most = 6000)
    {
        // done is checked before every frame, so a condition that already holds runs zero frames.
        for (int i = 0; i < most && !done(); i++)
        {
            Host.Frame();
            Report();
        }
        // Only the default limit counts as stuck; a condition left false after 6000 frames ends
        // the play-through.
        if (most == 6000 && !done()) throw new InvalidOperationException("the play-through is stuck in " + Scene);
    }

    static void Say(string line) => Console.WriteLine(line);

    static void Watch(string label, object value)
    {
        string text = value?.ToString();
        // For example, "Health: 3" prints once; later calls with "3" print nothing until the value
        // changes.
        if (seen.TryGetValue(label, out string was) && was == text) return;
        seen[label] = text;
        // A null value is stored but not printed, so a later non-null value still prints.
        if (text != null) Say(label + ": " + text);
    }

    /// <summary>Prints what changed since the last frame, and plays the tutorial canvas's states.</summary>
    static void Report()
    {
        GameObject marker = GameObject.Find("Player") ?? GameObject.Find("PlayButton");
        // Also fires on the first Report, while sceneMarker is still null.
        if (marker != sceneMarker) Say("scene loaded: " + Scene);
        sceneMarker = marker;
        Animator canvas = GameObject.Find("Canvas")?.GetComponent<Animator>();
        if (canvas != null)
        {
            foreach (string cue in CanvasCues) Watch("Canvas " + cue, canvas.GetBool(cue));
            // At most one stage advances per frame, strictly in order; a cue that turns true early
            // waits its turn.
            if (canvasStage < CanvasCues.Length && canvas.GetBool(CanvasCues[canvasStage]))
            {
                canvas.Play(CanvasStates[canvasStage++]);
                // canvasStage was already incremented, hence the minus one.
                Say("Canvas plays " + CanvasStates[canvasStage - 1]);
            }
        }
        PlayerController runner = GameObject.Find("Player")?.GetComponent<PlayerController>();
        GameObject heart = GameObject.Find("Heart"), enemy = GameObject.Find("Enemy"), fired = GameObject.Find("Fired");
        // Menu and Tutorial have no Heart, so the level's lines start only once the heart image
        // has a sprite.
        if (runner == null || heart == null || heart.GetComponent<UnityEngine.UI.Image>().sprite == null) return;
        Watch("DifPoint", runner.DifPoint);
        Watch("Health", runner.Health + ", heart " + heart.GetComponent<UnityEngine.UI.Image>().sprite?.name);
        Animator attack = enemy.GetComponent<Animator>();
        // Prints the first attack bool that is true, in this order, or "none".
        Watch("enemy attack", new[] { "Melee Attack", "Ranged Attack", "Storm Attack" }.FirstOrDefault(attack.GetBool) ?? "none");
        Watch("projectiles", string.Join(" ", UnityEngine.Object.FindObjectsOfType<ProjMove>().Select(p => p.gameObject.name)));
        Transform cloak = GameObject.Find("Cloak").transform;
        // The cloak's first child is always Warning from the scene build, so any second child is
        // read as the strike.
        Watch("lightning strike", cloak.childCount > 1 ? cloak.GetChild(1).gameObject.name : "none");
        // Only the first five of the six FiredPart children are counted.
        Watch("game-over screen parts shown", Enumerable.Range(0, 5).Count(i => fired.transform.GetChild(i).gameObject.activeSelf));
    }
}
