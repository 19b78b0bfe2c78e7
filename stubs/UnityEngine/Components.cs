// Stand-in for Unity's built-in components (the host engine is not rebuilt): data that the scripts
// set and read, with no physics, animation, rendering or sound. The host sends the physics messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class Collider2D : Component { }

    /// <summary>What the host hands to OnCollisionEnter.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetTrigger(string name) => bools[name] = true;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    /// <summary>A blank clip: no samples, a length of one second.</summary>
    public class AudioClip : Object
    {
        internal AudioClip(string name) { this.name = name; }
        public float length => 1f;
    }

    public class AudioSource : Behaviour
    {
        double playingUntil = -1;
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        /// <summary>The names of the clips played, for the host to read.</summary>
        public readonly List<string> played = new List<string>();

        public bool isPlaying => Host.realtime < playingUntil;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (!clip) return;
            played.Add(clip.name);
            playingUntil = Host.realtime + clip.length;
        }

        public void Stop() => playingUntil = -1;
    }

    public class AudioListener : Behaviour { }
    public class ParticleSystem : Component { }
    public class Halo : Behaviour { }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
