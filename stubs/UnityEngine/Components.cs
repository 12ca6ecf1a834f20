// Stand-in for the Unity engine, not the engine: the built-in components that the game's scripts
// call (body, colliders, sprites, camera, animator, audio, particles, UI), with only the members
// they use. Members marked host-side are for the host (example/ and tests/).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        /// <summary>Adds force / mass (1) over one fixed step to the velocity.</summary>
        public void AddForce(Vector2 force)
        {
            velocity.x += force.x * Loop.Step;
            velocity.y += force.y * Loop.Step;
        }

        internal void Move(float step)
        {
            Vector3 p = transform.position;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) == 0) p.x += velocity.x * step;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) == 0) p.y += velocity.y * step;
            transform.position = p;
        }
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        FreezePositionX = 1,
        FreezePositionY = 2,
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Sprite : Object
    {
        /// <summary>Host-side: a blank placeholder sprite.</summary>
        public Sprite(string name) => this.name = name;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Loop.All<Camera>().Find(c => c.enabled && c.gameObject.tag == "MainCamera");
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        /// <summary>Host-side: the controller is not rebuilt, so the host plays its states.</summary>
        public void Play(string stateName) => state = stateName;

        internal override Component Clone()
        {
            var c = (Animator)base.Clone();
            c.parameters = new Dictionary<string, object>(parameters);
            return c;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; }

        /// <summary>Host-side: a blank placeholder clip of that length in seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>A playing source's time grows by 0.02 x pitch each frame, ignoring timeScale; a clip
    /// that does not loop stops at its length. With playOnAwake it plays when enabled.</summary>
    public class AudioSource : Behaviour
    {
        float _volume = 1f;
        public AudioClip clip;
        public float pitch = 1f, time;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }

        /// <summary>Held between 0 and 1.</summary>
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }

        public void Play()
        {
            time = 0f;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            time = 0f;
            isPlaying = false;
        }

        internal override void Enabled(bool on)
        {
            if (!on) Stop();
            else if (playOnAwake) Play();
        }

        internal void Advance(float step)
        {
            if (!isPlaying) return;
            time += step * pitch;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }

    /// <summary>A playing system's time grows by deltaTime x simulationSpeed each frame; one that
    /// does not loop stops at its duration.</summary>
    public class ParticleSystem : Component
    {
        float speed = 1f, length = 5f;
        bool looping = true;
        public float time;
        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play(bool withChildren)
        {
            if (!isPlaying) time = 0f;
            isPlaying = true;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            time += deltaTime * speed;
            if (!looping && time >= length)
            {
                isPlaying = false;
                time = 0f;
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) => this.system = system;

            public float simulationSpeed { get => system.speed; set => system.speed = value; }
            public float duration { get => system.length; set => system.length = value; }
            public bool loop { get => system.looping; set => system.looping = value; }
        }
    }
}

namespace UnityEngine.U2D
{
    public class PixelPerfectCamera : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
