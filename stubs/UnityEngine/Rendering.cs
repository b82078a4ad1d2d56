// Stand-in for the Unity engine: rendering, animation and sound components that keep state only, and a
// simple perspective camera. A plain re-implementation from the members the game calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
        public static void DisableKeyword(string keyword) { }
    }

    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public static Texture2D whiteTexture => new Texture2D(1, 1);
        public void Apply() { }
    }
    public class RenderTexture : Texture { }
    public class Font : Object { }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Bounds bounds;
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void SetVertices(List<Vector3> v) => vertices = v.ToArray();
        public void SetTriangles(List<int> t, int submesh) => triangles = t.ToArray();
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.properties) properties[p.Key] = p.Value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public int renderQueue;
        public Color GetColor(string n) => properties.TryGetValue(n, out var v) ? (Color)v : Color.white;
        public void SetColor(string n, Color c) => properties[n] = c;
        public void SetColor(int id, Color c) => properties[id.ToString()] = c;
        public float GetFloat(string n) => properties.TryGetValue(n, out var v) ? (float)v : 0f;
        public void SetFloat(string n, float f) => properties[n] = f;
        public void SetFloat(int id, float f) => properties[id.ToString()] = f;
        public int GetInt(string n) => properties.TryGetValue(n, out var v) ? (int)v : 0;
        public void SetInt(string n, int i) => properties[n] = i;
        public Texture GetTexture(string n) => properties.TryGetValue(n, out var v) ? (Texture)v : null;
        public void SetTexture(string n, Texture t) => properties[n] = t;
        public void SetVector(string n, Vector4 v) => properties[n] = v;
        public bool HasProperty(string n) => true;
        public void EnableKeyword(string k) => properties["kw:" + k] = true;
        public void DisableKeyword(string k) => properties.Remove("kw:" + k);
        public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.properties) properties[p.Key] = p.Value; }
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string n, Color c) => values[n] = c;
        public void SetColor(int id, Color c) => values[id.ToString()] = c;
        public Color GetColor(string n) => values.TryGetValue(n, out var v) ? (Color)v : Color.clear;
        public void SetFloat(string n, float f) => values[n] = f;
        public void Clear() => values.Clear();
        internal void CopyTo(MaterialPropertyBlock o) { o.values.Clear(); foreach (var p in values) o.values[p.Key] = p.Value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        private readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
        private bool instanced;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; instanced = false; } }
        public Material[] sharedMaterials { get => (Material[])m_Materials.Clone(); set { m_Materials = (Material[])value.Clone(); instanced = false; } }
        /// <summary>As in Unity, the first read gives this renderer its own copies of the materials.</summary>
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set { sharedMaterials = value; instanced = true; }
        }
        private void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
        }
        public void GetPropertyBlock(MaterialPropertyBlock dest) => block.CopyTo(dest);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyTo(block);
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => properties.CopyTo(block);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones; }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
    }
    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        public bool useWorldSpace = true, loop;
        public float startWidth = 1, endWidth = 1, widthMultiplier = 1;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 p) => positions[index] = p;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] p) { positions = (Vector3[])p.Clone(); }
        public int GetPositions(Vector3[] p) { Array.Copy(positions, p, Math.Min(p.Length, positions.Length)); return positions.Length; }
    }
    public class TrailRenderer : Renderer { public float time = 5; public void Clear() { } }
    public class MeshFilter : Component { public Mesh mesh = new Mesh(), sharedMesh; }


    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
            public MinMaxCurve startSize { get => ps.startSize; set => ps.startSize = value; }
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
            public MinMaxCurve startSpeed { get => ps.startSpeed; set => ps.startSpeed = value; }
            public float simulationSpeed { get => ps.simulationSpeed; set => ps.simulationSpeed = value; }
            public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
        }
        public struct ShapeModule
        {
            internal ParticleSystem ps;
            public Vector3 scale { get => ps.shapeScale; set => ps.shapeScale = value; }
            public Vector3 rotation { get => ps.shapeRotation; set => ps.shapeRotation = value; }
            public Vector3 position { get => ps.shapePosition; set => ps.shapePosition = value; }
            public float radius { get => ps.shapeRadius; set => ps.shapeRadius = value; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value; }
        }

        [SerializeField] private float duration = 5f;
        [SerializeField] private bool loop, playOnAwake = true;
        [SerializeField] private MinMaxGradient startColor = Color.white;
        [SerializeField] private MinMaxCurve startSize = 1f, startLifetime = 5f, startSpeed = 5f, rateOverTime = 10f;
        [SerializeField] private float simulationSpeed = 1f, shapeRadius = 1f;
        [SerializeField] private Vector3 shapeScale = Vector3.one, shapeRotation, shapePosition;
        [SerializeField] private bool emissionEnabled = true;
        private float playedAt = -1f;
        private bool playing, paused;

        public MainModule main => new MainModule { ps = this };
        public ShapeModule shape => new ShapeModule { ps = this };
        public EmissionModule emission => new EmissionModule { ps = this };
        public bool isPlaying => playing && !paused && (loop || Time.time - playedAt < duration + startLifetime.constant);
        public bool isPaused => paused;
        public bool isStopped => !playing;
        public bool isEmitting => isPlaying;
        public float time => playing ? Time.time - playedAt : 0f;
        public int particleCount => isPlaying ? 1 : 0;
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            playing = true; paused = false; playedAt = Time.time;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (var c in Children()) c.Stop(false);
        }
        public void Stop(bool withChildren, ParticleSystemStopBehavior behavior) => Stop(withChildren);
        public void Pause() => paused = true;
        public void Clear() { }
        public void Emit(int count) { if (!playing) { playing = true; playedAt = Time.time; } }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying || withChildren && Children().Any(c => c.IsAlive(false));
        public void Simulate(float t) { }
        private IEnumerable<ParticleSystem> Children() => GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    /// <summary>An animator controller; stands for its default state: the behaviours on that state.</summary>
    public class RuntimeAnimatorController : Object { public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0]; }
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public float length => 1f;
        public bool IsName(string name) => state == name;
        public int shortNameHash => state?.GetHashCode() ?? 0;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private string state;
        private float stateTime;
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public IReadOnlyDictionary<string, object> Parameters => parameters;
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) ? (float)v : 0f;
        public void SetInteger(string n, int v) => parameters[n] = v;
        private static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        public static int StringToHash(string name) { hashes[name.GetHashCode()] = name; return name.GetHashCode(); }
        public void SetInteger(int id, int v) => SetInteger(hashes[id], v);
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) ? (int)v : 0;
        public void SetTrigger(string n) => parameters[n] = "trigger";
        public void ResetTrigger(string n) => parameters.Remove(n);
        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateTime = Time.time - normalizedTime; }
        public void CrossFade(string stateName, float t) => Play(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, normalizedTime = (Time.time - stateTime) * speed };
        public void Rebind() => parameters.Clear();
        public void Update(float dt) { }
        // Enabled, the animator enters its default state: that state's behaviours hear of it.
        internal override void OnEnabledChangedInternal(bool on)
        {
            if (on && runtimeAnimatorController != null)
                foreach (var behaviour in runtimeAnimatorController.behaviours)
                    behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;
        private float Focal => orthographic ? Screen.height / 2f / orthographicSize : Screen.height / 2f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Focal, d = orthographic ? 1f : l.z;
            if (Mathf.Abs(d) < 1e-6f) d = 1e-6f;
            return new Vector3(Screen.width / 2f + l.x / d * f, Screen.height / 2f + l.y / d * f, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float f = Focal, d = orthographic ? 1f : s.z;
            var l = new Vector3((s.x - Screen.width / 2f) / f * d, (s.y - Screen.height / 2f) / f * d, s.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Ray ScreenPointToRay(Vector3 s)
        {
            float f = Focal;
            if (orthographic)
                return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
            var dir = new Vector3((s.x - Screen.width / 2f) / f, (s.y - Screen.height / 2f) / f, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
        public void Render() { }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float intensity = 1f, range = 10f, spotAngle = 30f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white, fogColor = Color.gray;
        public static bool fog;
    }

    public class AudioClip : Object { public float length = 1f; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        private float startedAt = -1f;
        public bool isPlaying => startedAt >= 0 && (loop || clip == null || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Play(ulong delay) => Play();
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public void Stop() => startedAt = -1f;
        public void Pause() => startedAt = -1f;
        public void UnPause() => Play();
    }
    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }
}
