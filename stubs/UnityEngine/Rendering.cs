// Stand-in for the Unity engine: rendering, animation and sound components that keep state only, and a
// simple perspective camera. A plain re-implementation from the members the game calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader under any name, even one that does not exist, unlike Unity, which
        /// returns null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        /// <summary>
        /// Does nothing in this stub, while Unity turns the named global shader keyword off.
        /// </summary>
        public static void DisableKeyword(string keyword) { }
    }

    public class Font : Object { }
    public class Mesh : Object { }
    public class Sprite : Object { public Rect rect; }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.properties) properties[p.Key] = p.Value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string n) => properties.TryGetValue(n, out var v) ? (Color)v : Color.white;
        public void SetColor(string n, Color c) => properties[n] = c;
    }

    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string n, Color c) => values[n] = c;
        internal void CopyTo(MaterialPropertyBlock o) { o.values.Clear(); foreach (var p in values) o.values[p.Key] = p.Value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        private readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
        private bool instanced;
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
        /// <summary>
        /// The material index is ignored here: the block stands for the whole renderer. In Unity,
        /// this overload applies the block only to the material at that index.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => properties.CopyTo(block);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones; }
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }
    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 p) => positions[index] = p;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float c) { constant = c; }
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
            public MinMaxCurve startLifetime { get => ps.startLifetime; set => ps.startLifetime = value; }
        }
        public struct ShapeModule
        {
            internal ParticleSystem ps;
            public Vector3 scale { get => ps.shapeScale; set => ps.shapeScale = value; }
            public Vector3 rotation { get => ps.shapeRotation; set => ps.shapeRotation = value; }
        }

        [SerializeField] private float duration = 5f;
        [SerializeField] private bool loop;
        [SerializeField] private MinMaxGradient startColor = Color.white;
        [SerializeField] private MinMaxCurve startLifetime = 5f;
        [SerializeField] private Vector3 shapeScale = Vector3.one, shapeRotation;
        private float playedAt = -1f;
        private bool playing;

        public MainModule main => new MainModule { ps = this };
        public ShapeModule shape => new ShapeModule { ps = this };
        public bool isPlaying => playing && (loop || Time.time - playedAt < duration + startLifetime.constant);
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            playing = true; playedAt = Time.time;
            if (withChildren) foreach (var c in Children()) c.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (var c in Children()) c.Stop(false);
        }
        /// <summary>
        /// An empty body: in Unity, Clear removes all particles that are alive.
        /// </summary>
        public void Clear() { }
        /// <summary>
        /// Emits no particles and ignores count. It only marks the system as playing from now if it
        /// was not already.
        /// </summary>
        public void Emit(int count) { if (!playing) { playing = true; playedAt = Time.time; } }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) => isPlaying || withChildren && Children().Any(c => c.IsAlive(false));
        private IEnumerable<ParticleSystem> Children() => GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
    }

    /// <summary>An animator controller; stands for its default state: the behaviours on that state.</summary>
    public class RuntimeAnimatorController : Object { public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0]; }
    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public IReadOnlyDictionary<string, object> Parameters => parameters;
        public void SetBool(string n, bool v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) ? (float)v : 0f;
        public void SetInteger(string n, int v) => parameters[n] = v;
        private static readonly Dictionary<int, string> hashes = new Dictionary<int, string>();
        /// <summary>
        /// Uses string.GetHashCode rather than Unity's hash, and stores each name so that
        /// SetInteger can find it by its id.
        /// </summary>
        public static int StringToHash(string name) { hashes[name.GetHashCode()] = name; return name.GetHashCode(); }
        /// <summary>
        /// An id that StringToHash never produced here throws KeyNotFoundException, where Unity
        /// only warns that the parameter does not exist.
        /// </summary>
        public void SetInteger(int id, int v) => SetInteger(hashes[id], v);
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) ? (int)v : 0;
        /// <summary>
        /// Does nothing here, while Unity advances the animator by dt seconds.
        /// </summary>
        public void Update(float dt) { }
        // Enabled, the animator enters its default state: that state's behaviours hear of it.
        internal override void OnEnabledChangedInternal(bool on)
        {
            if (on && runtimeAnimatorController != null)
                foreach (var behaviour in runtimeAnimatorController.behaviours)
                    behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        private float Focal => Screen.height / 2f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Focal, d = l.z;
            if (Mathf.Abs(d) < 1e-6f) d = 1e-6f;
            return new Vector3(Screen.width / 2f + l.x / d * f, Screen.height / 2f + l.y / d * f, l.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            float f = Focal;
            var dir = new Vector3((s.x - Screen.width / 2f) / f, (s.y - Screen.height / 2f) / f, 1f);
            return new Ray(transform.position, transform.rotation * dir);
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white, fogColor = Color.gray;
        public static bool fog;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float startedAt = -1f;
        // Clips are blank placeholders with no length: only a looping source plays on.
        public bool isPlaying => startedAt >= 0 && loop;
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1f;
    }
}
