// Stand-in for Unity's assets, renderers, animation, particles, audio, GL drawing and WWW (plain, not Unity; nothing is rendered or heard).
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Blank placeholders with a name.</summary>
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        static readonly List<string> ids = new List<string>();
        /// <summary>
        /// Always returns a new shader with the name, never null, unlike Unity, which returns null
        /// for an unknown shader.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }

        public void SetColor(int nameID, Color value) => props[Key(nameID)] = value;
        public Color GetColor(int nameID) => props.TryGetValue(Key(nameID), out var v) ? (Color)v : Color.white;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? (Texture)v : null;
        public void SetInt(string name, int value) => props[name] = value;
        /// <summary>
        /// Does nothing and reports success, unlike Unity, where SetPass activates the pass for
        /// drawing.
        /// </summary>
        public bool SetPass(int pass) => true;

        static string Key(int id) => "#" + id;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class Animator : Behaviour
    {
        string state;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }   // no particles are simulated
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;

        /// <summary>
        /// The object made here stays for good, unlike Unity, which disposes of the one-shot source
        /// once the clip ends.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>No drawing: keeps the vertices of the last Begin..End for a run to read.</summary>
    public static class GL
    {
        public const int LINES = 1;
        public static List<Vector3> vertices = new List<Vector3>();
        static List<Vector3> drawing;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) => drawing = new List<Vector3>();
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) => drawing.Add(v);
        public static void End() => vertices = drawing;
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>Posts the form for real with HttpClient, which honours the HTTP_PROXY setting.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> reply;

        public WWW(string url, WWWForm form) { reply = Post(url, form); }

        static async Task<string> Post(string url, WWWForm form)
        {
            var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone => reply.IsCompleted;
        public string text => reply.IsCompletedSuccessfully ? reply.Result : "";
        public string error => reply.IsFaulted ? reply.Exception.InnerException.Message : null;
    }
}

namespace UnityEngine.Rendering
{
    public enum CullMode { Off, Front, Back }
}
