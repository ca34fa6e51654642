// Stand-in for the Unity engine (UnityEngine): value types, transforms and the engine components
// the game uses (camera, animator, renderers, audio, particles, colliders). Plain data with the
// behaviour the game reads back; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Clamp(int v, int min, int max) => Math.Clamp(v, min, max);
        public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
        public static float Clamp01(float v) => Math.Clamp(v, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public class Transform : Component
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        [SerializeField] internal Vector3 m_LocalEulerAngles;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = value; }

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only the position is kept here; Unity also keeps the world rotation and scale.
            if (worldPositionStays) position = world;
        }

        public void Rotate(Vector3 axis, float angle) => localEulerAngles += axis * angle;
    }

    public class RectTransform : Transform
    {
        [SerializeField] internal Vector2 m_AnchorMin, m_AnchorMax = Vector2.one;
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        /// <summary>
        /// Here this is just localPosition's x and y, with no regard to anchors or pivot. In Unity
        /// it is the pivot's offset from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    /// <summary>Maps screen pixels to world units linearly: the screen height spans 2 * orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Any Camera found serves here, whereas Unity picks the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z) + transform.position;
        }
    }

    public struct AnimatorStateInfo
    {
        public int shortNameHash;
        public float normalizedTime;
    }

    /// <summary>Keeps its parameters and the state last played; the state's normalizedTime advances
    /// by speed each second. endEvents (host-set, as the clips' events) name the method a state's
    /// clip calls on this GameObject when it ends.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public readonly Dictionary<int, string> endEvents = new Dictionary<int, string>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        AnimatorStateInfo state;

        public static int StringToHash(string name) => name.Aggregate(17, (h, c) => unchecked(h * 31 + c));
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var v) ? v : 0;
        public void Play(int stateNameHash) => state = new AnimatorStateInfo { shortNameHash = stateNameHash };
        public void Play(string stateName) => Play(StringToHash(stateName));
        /// <summary>
        /// layerIndex is ignored, since this stub keeps one state for all layers.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => state;
        void Update()
        {
            bool running = state.normalizedTime < 1;
            state.normalizedTime += Time.deltaTime * speed;
            if (running && state.normalizedTime >= 1 && endEvents.TryGetValue(state.shortNameHash, out var method))
                gameObject.SendMessage(method);
        }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SkinnedMeshRenderer : Component
    {
        public Material sharedMaterial;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Debug.Log("PlayOneShot " + clip?.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called. In Unity it also turns false once a
        /// non-looping system has finished.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component { }
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
    }

    public static class Physics2D
    {
        /// <summary>Fills results with the active box colliders whose box holds the point.</summary>
        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
        {
            int count = 0;
            foreach (var box in Engine.Live().OfType<BoxCollider2D>())
            {
                Vector2 center = (Vector2)box.transform.position + box.offset;
                // The box is neither scaled nor rotated by its transform here, as it would be in
                // Unity; only position and offset count.
                if (count < results.Length && box.isActiveAndEnabled
                    && Math.Abs(point.x - center.x) <= box.size.x / 2 && Math.Abs(point.y - center.y) <= box.size.y / 2)
                    results[count++] = box;
            }
            return count;
        }
    }
}
