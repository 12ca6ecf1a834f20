/*
 * Builds each scene's objects in code, in place of Unity's scene files. Register maps each scene
 * name to a builder, and the stubbed SceneManager runs that builder when the scene loads. Tutorial
 * and SampleScene both build the shared runner rig first. Obj creates an object with a position,
 * tag and parent, and gives tagged objects a trigger collider. Audio, Button, Projectile and
 * Lightning add sound sources and prefabs, and Set writes serialized fields by reflection.
 * Scripts, Host and Program later find these objects by name, tag or child index, so those values
 * must match what they look up.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes, as Unity loads them from the project's scene files (not written):
/// every object, component, child, tag, prefab and serialized field the scripts look up. Clips and
/// sprites are blank placeholders with a name and, for clips, a length in seconds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Loop.LoadNow runs a builder before any Awake or OnEnable, which come only after the
        // whole scene exists.
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("Tutorial", () => { Runner(); Tutorial(); });
        // Runner runs first because Level looks up CameraContainer, which Runner creates.
        SceneManager.Register("SampleScene", () => { Runner(); Level(); });
    }

    static void Menu()
    {
        Button<PlayGame>("PlayButton");
        Button<QuitGame>("QuitButton");
    }

    /// <summary>The runner rig that the tutorial and the level share.</summary>
    static void Runner()
    {
        GameObject player = Obj("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        // The field is written by reflection because it may be private. A misspelt name makes
        // GetField return null and Set throw.
        Set(player.AddComponent<PlayerController>(), "PlayerAnimCon", player.AddComponent<Animator>());
        player.AddComponent<PlayerLoad>();
        SkatingSFX skating = player.AddComponent<SkatingSFX>();
        // Each length is the clip's length in seconds; the stubbed AudioSource stops a clip that
        // does not loop at that length.
        skating.idleAudioSource = Audio(player, "SkateIdle", 2f);
        skating.jumpAudioSource = Audio(player, "Jump", 0.4f);
        skating.landAudioSource = Audio(player, "Land", 0.4f);
        skating.wooshAudioSource = Audio(player, "Woosh", 0.6f);
        player.AddComponent<DistanceTracker>();
        // A child of the player set half a unit below it; Host sends ground entries and exits to
        // it by name.
        Obj("JumpDetect", 0f, -0.5f, player).AddComponent<PlayerJumpDetect>();
        GameObject hitBox = Obj("DinoHitBox");
        hitBox.AddComponent<HitDetect>();
        Audio(hitBox, "Hit", 0.5f);
        GameObject camera = Obj("CameraContainer");
        camera.AddComponent<Rigidbody2D>();
        camera.AddComponent<CameraMovement>();
        Audio(camera, "SlowDown", 1f);
        // Camera.main in the stub finds only an enabled camera on an object with this tag.
        GameObject mainCamera = Obj("Main Camera", tag: "MainCamera");
        mainCamera.transform.position = new Vector3(0f, 0f, -10f);
        mainCamera.AddComponent<Camera>().orthographicSize = 4.5f;
        mainCamera.AddComponent<CamFX>();
        mainCamera.AddComponent<PixelPerfectCamera>();
        GameObject slider = Obj("TimeSlider");
        slider.AddComponent<Slider>().value = 1f;
        slider.AddComponent<TimeWarp>();
        // Any tag other than Untagged gives the object a trigger collider in Obj.
        Obj("DeathBox", 0f, -4.5f, tag: "DeathBox");
        Obj("DisScoreTxt").AddComponent<Text>();
        Obj("Ground", 0f, -1f, tag: "Front");
    }

    static void Tutorial()
    {
        Obj("Canvas").AddComponent<Animator>();
        Obj("Area2");
        GameObject cover = Obj("EndCover");
        // Starts fully transparent.
        cover.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        cover.AddComponent<ShowCover>();
        Obj("TutorialGen").AddComponent<TutorialGen>().TutorialAreaObj = GameObject.Prefab("TutorialTileArea");
        Obj("LoadNext", 40f, 0f, tag: "LoadNext");
        Obj("PrepLoad", 100f, 0f, tag: "PrepLoad");
    }

    static void Level()
    {
        // Requires that Runner has already run in this load.
        Transform camera = GameObject.Find("CameraContainer").transform;
        GameObject container = Obj("EnemyContainer", -5f, 0f);
        container.AddComponent<MatchPlayerY>();
        // Host finds "Enemy" by name every frame to fire its animation events and node triggers.
        GameObject enemy = Obj("Enemy", -5f, 0f, container, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        EnemyAi ai = enemy.AddComponent<EnemyAi>();
        Set(ai, "EnemyAnimCon", enemy.AddComponent<Animator>());
        ai.Projectile = Projectile();
        ai.Lightning = Lightning();
        ai.ProjSpeed = 8;
        EnemySFX enemySound = enemy.AddComponent<EnemySFX>();
        // This source has no clip; the EnemySFX clips below are held in the script's own fields.
        Audio(enemy, null, 0f);
        enemySound.IdleFloat = new AudioClip("IdleFloat", 2f);
        enemySound.CloakOff = new AudioClip("CloakOff", 0.8f);
        enemySound.CloakOn = new AudioClip("CloakOn", 0.8f);
        enemySound.DashClip = new AudioClip("Dash", 1f);
        Obj("ProjectSpawn", -4.5f, 0.5f, enemy);
        // These boxes are children of the camera container. The four with tags get colliders,
        // while CamDLTrigBox and CamULTrigBox have none. Host checks four of them by distance to
        // the enemy, not by collider.
        Obj("CamURTrigBox", 6f, 3f, camera.gameObject, "CURTB");
        Obj("CamDLTrigBox", -6f, -3f, camera.gameObject);
        Obj("CamDRTrigBox", 6f, -3f, camera.gameObject, "CDRTB");
        Obj("CamULTrigBox", -6f, 3f, camera.gameObject);
        Obj("EnemyBasePosition", -5f, 0f, camera.gameObject, "EnBasePos");
        Obj("FinalDashBox", 2f, 0f, camera.gameObject, "FinDashBox");

        GameObject cloak = Obj("Cloak", -5f, 0f);
        cloak.AddComponent<Animator>();
        cloak.AddComponent<LightningSFX>();
        Audio(cloak, "CloakHum", 1f);
        // Disabled with playOnAwake set, so in the stub it starts playing only when it is enabled.
        Audio(cloak, "Strike", 1f, onAwake: true).enabled = false;
        Audio(cloak, "Buzz", 1f, true, true).enabled = false;
        // Must stay the cloak's first child, because Program reads child 1 as the lightning
        // strike.
        GameObject warning = Obj("Warning", -5f, -3f, cloak);
        // MainModule holds a reference to the system, so setting fields on this local copy changes
        // the system itself.
        ParticleSystem.MainModule particles = warning.AddComponent<ParticleSystem>().main;
        particles.loop = false;
        // A single 3-second run that does not loop.
        particles.duration = 3f;
        warning.AddComponent<SpriteRenderer>();

        GameObject music = Obj("Music");
        // Only the main music is audible at first; the tutorial music and extra drum loop at
        // volume 0.
        Audio(music, "Music", 96f, true, true).volume = 0.35f;
        music.AddComponent<MusicControl>();
        Audio(Obj("TutorialMusic"), "TutorialMusic", 32f, true, true).volume = 0f;
        Audio(Obj("ExtraDrum"), "ExtraDrum", 16f, true, true).volume = 0f;

        HeartUpdate heart = Obj("Heart").AddComponent<HeartUpdate>();
        heart.gameObject.AddComponent<Image>();
        heart.h_Empty = new Sprite("HeartEmpty");
        heart.h_Half = new Sprite("HeartHalf");
        heart.h_Full = new Sprite("HeartFull");
        GameObject fired = Obj("Fired");
        Audio(fired, "Fired", 2f);
        fired.AddComponent<Fired>();
        // Six parts, all hidden at the start.
        for (int i = 0; i < 6; i++) Obj("FiredPart" + i, parent: fired).SetActive(false);
        GameObject win = Obj("Win");
        Audio(win, "Win", 2f);
        win.AddComponent<Win>();
        // Three white parts, fully transparent.
        for (int i = 0; i < 3; i++) Obj("WinPart" + i, parent: win).AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        Obj("PressJump", parent: win).SetActive(false);
        Button<GoToMenu>("MenuButton");
        GameObject map = Obj("MiniMap");
        GameObject tracker = Obj("MapTracker", 0f, -2f);
        tracker.AddComponent<MiniMap>();
        // Twenty-eight hidden map marks and 28 tracker nodes, with mark i and node i both at x =
        // i, the nodes at y = -2.
        for (int i = 0; i < 28; i++)
        {
            Obj("Mark" + i, i, 0f, map).SetActive(false);
            Obj("Node" + i, i, -2f, tracker).AddComponent<MapColDetect>();
        }

        // Two bars share the name DifBar, so a lookup by name reaches only one of them.
        Obj("DifBar", 20f, 0f, tag: "DifBar");
        Obj("DifBar", 40f, 0f, tag: "DifBar");
        // The Obstacle tag gives it a BoxCollider2D. That class derives from Collider2D, so
        // GetComponent<Collider2D> in Host.Touch still finds it.
        GameObject obstacle = Obj("Obstacle", 30f, -0.5f, tag: "Obstacle");
        obstacle.AddComponent<ObstacleCollide>();
        obstacle.AddComponent<SpriteRenderer>();
        GameObject ramp = Obj("Ramp", 60f, 0f);
        ramp.AddComponent<RampLaunch>();
        Obj("RampTrig", 58f, 0f, ramp, "RampTrig");
        Obj("RampBase", 60f, 0f, ramp, "RampBase");
        Obj("RampEnd", 75f, 0f, tag: "RampEnd");
        Obj("WinBox", 300f, 0f, tag: "WinBox");
        Obj("Clouds", 0f, 3f).AddComponent<AreaMove>();
    }

    /// <summary>An object in the scene; one that others touch (a tag other than Untagged) has a
    /// trigger collider, an obstacle's being a box.</summary>
    static GameObject Obj(string name, float x = 0f, float y = 0f, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0f);
        if (parent != null) go.transform.parent = parent.transform;
        // Other tagged objects get a plain trigger collider.
        if (tag == "Obstacle") go.AddComponent<BoxCollider2D>();
        else if (tag != "Untagged") go.AddComponent<Collider2D>();
        return go;
    }

    static GameObject Button<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject button = Obj(name);
        Audio(button, null, 0f);
        // T must declare fields named Hover and Click, or Set throws.
        T script = button.AddComponent<T>();
        Set(script, "Hover", new AudioClip("Hover", 0.2f));
        Set(script, "Click", new AudioClip("Click", 0.5f));
        return button;
    }

    static AudioSource Audio(GameObject go, string clip, float length, bool loop = false, bool onAwake = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // A null name gives a source with no clip, as the buttons and enemy use.
        source.clip = clip == null ? null : new AudioClip(clip, length);
        source.loop = loop;
        source.playOnAwake = onAwake;
        return source;
    }

    static GameObject Projectile()
    {
        // Built once per level load and stored on EnemyAi as the object to copy for each shot.
        GameObject shot = GameObject.Prefab("WizardProjectile");
        shot.tag = "Enemy";
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<Collider2D>();
        Audio(shot, null, 0f);
        ProjMove move = shot.AddComponent<ProjMove>();
        move.Appear = new AudioClip("Appear", 0.3f);
        move.Travel = new AudioClip("Travel", 1f);
        move.Disappear = new AudioClip("Disappear", 0.3f);
        return shot;
    }

    static GameObject Lightning()
    {
        GameObject bolt = GameObject.Prefab("Lightning");
        bolt.tag = "Enemy";
        bolt.AddComponent<Collider2D>();
        // The bolt's own animator; Host watches its "ending" bool and then sends
        // DestroyGameObject.
        bolt.AddComponent<DeleteSelf>().thisAnimCon = bolt.AddComponent<Animator>();
        return bolt;
    }

    /// <summary>Sets a serialized field, private ones included, as Unity's scene loader does.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
}
