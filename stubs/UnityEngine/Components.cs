// Stand-in for Unity's built-in components: animation, audio, light, particles, meshes, plain physics,
// the camera, the immediate-mode GUI and the UI Slider and Text. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, time, length;
        public WrapMode wrapMode;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, length = clip.length });
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public bool isPlaying => states.Exists(s => s.playing);
        public bool Play() => Play(clip.name);

        // Stops the other states; the state plays on from its time.
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            // Every other state stops whatever the mode, unlike Unity, where StopSameLayer stops
            // only states on the same layer.
            states.ForEach(s => s.playing = false);
            state.playing = true;
            return true;
        }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Where(s => s.playing))
            {
                s.time += deltaTime * s.speed;
                if (s.wrapMode == WrapMode.Loop) s.time = (s.time % s.length + s.length) % s.length;
                else if (s.time > s.length || s.time < 0) { s.playing = false; s.time = 0; }
            }
        }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when a non-looping
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Does nothing here, while Unity plays the clip once over the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Light : Behaviour { }
    public class Renderer : Component { }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
    }

    // Alive for duration seconds of scaled time after its object was enabled.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float startTime;
        internal override void OnActivated() => startTime = Time.time;
        /// <summary>
        /// The argument is ignored and no particles are counted, whereas Unity's IsAlive checks for
        /// live particles.
        /// </summary>
        public bool IsAlive(bool withChildren) => Time.time - startTime < duration;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            // Force mode adds the force unscaled, as VelocityChange would, whereas Unity scales
            // Force by the step time and divides it by mass.
            velocity += transform.rotation * force / (mode == ForceMode.Impulse ? mass : 1);
        }
    }

    // An axis-aligned box at its object's position.
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = new Vector3(1, 1, 1);
        Vector3 Min => transform.position + center - size / 2;
        Vector3 Max => transform.position + center + size / 2;

        internal bool Overlaps(Collider o)
        {
            Vector3 min = Min, max = Max, otherMin = o.Min, otherMax = o.Max;
            for (int i = 0; i < 3; i++)
                if (min[i] >= otherMax[i] || otherMin[i] >= max[i]) return false;
            return true;
        }

        public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 min = Min, max = Max;
            float near = 0, far = maxDistance;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (MathF.Abs(d) < 1e-9f) { if (o < min[i] || o > max[i]) return false; continue; }
                float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = i; }
                far = MathF.Min(far, t2);
                if (near > far) return false;
            }
            if (axis < 0) return false; // the ray starts inside
            Vector3 normal = Vector3.zero;
            if (axis == 0) normal.x = -MathF.Sign(ray.direction.x);
            if (axis == 1) normal.y = -MathF.Sign(ray.direction.y);
            if (axis == 2) normal.z = -MathF.Sign(ray.direction.z);
            hit = new RaycastHit { point = ray.origin + ray.direction * near, normal = normal, distance = near, collider = this };
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Live<Collider>().Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            bool found = false;
            var ray = new Ray(origin, direction);
            foreach (Collider c in Colliders())
                if (c.Raycast(ray, out RaycastHit h, maxDistance) && (!found || h.distance < hit.distance))
                    (hit, found) = (h, true);
            return found;
        }

        // Moves the bodies, then sends OnTriggerEnter for each pair that starts to overlap.
        internal static void Step(float deltaTime)
        {
            // Bodies keep a constant velocity, with no gravity, drag or collision response, unlike
            // Unity's default Rigidbody.
            foreach (Rigidbody body in Engine.Live<Rigidbody>()) body.transform.position += body.velocity * deltaTime;
            var colliders = Colliders();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // No Rigidbody is required here, while Unity sends trigger messages only when
                    // one of the pair has one.
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b)) now.Add((a, b));
                }
            var entered = now.Where(p => !overlaps.Contains(p) && !overlaps.Contains((p.Item2, p.Item1))).ToList();
            overlaps.Clear();
            overlaps.UnionWith(now);
            foreach ((Collider a, Collider b) in entered)
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter", b);
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send("OnTriggerEnter", a);
            }
        }
    }

    // A pinhole camera looking along its forward axis onto the Screen.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera current;
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        float Focal => Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + p.x / p.z * Focal, Screen.height / 2f + p.y / p.z * Focal, p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, Focal);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class GUI
    {
        // What was drawn in the last frame, for the host to show.
        public static readonly List<Rect> drawn = new List<Rect>();
        public static void DrawTexture(Rect position, Texture image) => drawn.Add(position);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
