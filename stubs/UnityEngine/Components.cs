// Stand-in for Unity's built-in components (UnityEngine.dll): animation with clips and events,
// audio, renderer, camera, particles and sphere physics, as far as the scripts of src/ use them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer, StopAll }

    public enum WrapMode { Default, Loop }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent e) => events.Add(e);
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationState
    {
        public int layer;
        public float time, speed = 1;
        public WrapMode wrapMode;
        internal AnimationClip clip;
        internal bool playing;

        public float length => clip?.length ?? 0;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public List<AnimationClip> clips = new List<AnimationClip>();
        Dictionary<string, AnimationState> states;
        bool begun;

        Dictionary<string, AnimationState> States =>
            states ??= clips.ToDictionary(c => c.name, c => new AnimationState { clip = c, wrapMode = c.wrapMode });

        /// <summary>An empty state when no such clip was added.</summary>
        public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : new AnimationState();

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
            states = null;
        }

        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (!States.TryGetValue(name, out var s))
                return false;
            foreach (var other in states.Values.Where(o => o != s && (mode == PlayMode.StopAll || o.layer == s.layer)))
                Stop(other);
            s.playing = true;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the clip switches at once, unlike Unity, which blends over
        /// fadeLength.
        /// </summary>
        public void CrossFade(string name, float fadeLength) => Play(name);

        static void Stop(AnimationState s)
        {
            s.playing = false;
            s.time = 0;
        }

        /// <summary>Moves the playing states on, sending each event passed to this object.</summary>
        internal void Advance(float dt)
        {
            if (!begun && playAutomatically && clip != null)
                Play(clip.name);
            begun = true;
            foreach (var s in States.Values.Where(s => s.playing).ToList())
            {
                float before = s.time;
                s.time += dt * s.speed;
                foreach (var e in s.clip.events.Where(e => e.time > before && e.time <= s.time))
                    if (s.playing)
                        gameObject.SendMessage(e.functionName);
                if (s.playing && s.time >= s.length)
                {
                    if (s.wrapMode == WrapMode.Loop && s.length > 0)
                        s.time -= s.length;
                    else
                        Stop(s);
                }
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// This only sets the flag: isPlaying stays true until Stop, unlike Unity, where it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        /// <summary>
        /// Colors set here stay in this dictionary and never reach color, unlike Unity, where
        /// SetColor("_Color", c) changes material.color.
        /// </summary>
        public void SetColor(string propertyName, Color c) => colors[propertyName] = c;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>A pinhole camera with a 60 degree vertical field of view; screen y points up.</summary>
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var focal = Screen.height / 2 / System.MathF.Tan(30 * Mathf.Deg2Rad);
            return new Vector3(Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float minSize, maxSize;
    }

    /// <summary>Its emitter's particles hit the first collider ahead within range.</summary>
    public class WorldParticleCollider : Component
    {
        public float range = 100;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) =>
            Raycast(origin, direction, out _, distance);

        /// <summary>The nearest solid sphere the ray enters within distance; spheres that hold the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit { distance = distance };
            var d = direction.normalized;
            foreach (var s in Engine.Colliders().Where(s => !s.isTrigger))
            {
                var toCentre = s.transform.position - origin;
                float r2 = s.radius * s.radius, along = Vector3.Dot(toCentre, d), off = toCentre.sqrMagnitude - along * along;
                if (toCentre.sqrMagnitude <= r2 || along < 0 || off > r2)
                    continue;
                var enter = along - System.MathF.Sqrt(r2 - off);
                if (enter > hit.distance)
                    continue;
                hit.distance = enter;
                hit.collider = s;
            }
            return hit.collider != null;
        }
    }
}
