/*
 * Stand-in for Unity's rendering and effect components. Nothing is drawn; each keeps the state
 * the scripts set and read: particle play state and simulation space, light colour, camera depth
 * mode, material floats, renderer materials, mesh data and sprites.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    public class ParticleSystem : Component
    {
        ParticleSystemSimulationSpace space;

        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public MainModule main => new MainModule(this);

        // Like Unity's module, a struct that writes through to its particle system.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public ParticleSystemSimulationSpace simulationSpace
            {
                get => system.space;
                set => system.space = value;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
    }

    public static class Shader
    {
        internal static readonly List<string> names = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public class Material : Object
    {
        internal readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
    }

    public class Renderer : Component
    {
        Material[] materialArray = new Material[0];

        /// <summary>
        /// Unlike Unity, which gives a renderer its own copy of its shared material on first read,
        /// this returns the stored material itself, so renderers handed the same Material share its
        /// floats.
        /// </summary>
        public Material material
        {
            get
            {
                if (materialArray.Length == 0) materialArray = new[] { new Material() };
                return materialArray[0];
            }
            set => materialArray = new[] { value };
        }

        // A copy of the array, as in Unity; the setter stores a copy of the one it is given.
        public Material[] materials
        {
            get => (Material[])materialArray.Clone();
            set => materialArray = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        int[] indices = new int[0];
        List<Vector3> normalList = new List<Vector3>();
        List<Vector2> uvList = new List<Vector2>();

        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set => points = (Vector3[])value.Clone();
        }

        public Vector3[] normals => normalList.ToArray();
        public Vector2[] uv => uvList.ToArray();
        public int[] triangles => (int[])indices.Clone();

        public void SetVertices(List<Vector3> inVertices) => points = inVertices.ToArray();
        public void SetNormals(List<Vector3> inNormals) => normalList = new List<Vector3>(inNormals);
        public void SetUVs(int channel, List<Vector2> uvs) => uvList = new List<Vector2>(uvs);
        /// <summary>
        /// The submesh argument is ignored and each call replaces the one index list, unlike Unity,
        /// which keeps triangles per submesh.
        /// </summary>
        public void SetTriangles(List<int> inTriangles, int submesh) => indices = inTriangles.ToArray();
    }

    public class MeshFilter : Component
    {
        Mesh meshData;

        public Mesh mesh
        {
            get => meshData ?? (meshData = new Mesh());
            set => meshData = value;
        }
    }

    public class Sprite : Object { }
}
