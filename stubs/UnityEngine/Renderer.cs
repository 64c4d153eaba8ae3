// Stands in for the engine's renderers and meshes: Renderer and its kinds, LineRenderer, TrailRenderer, MeshFilter, Mesh.
using System.Collections.Generic;

namespace UnityEngine
{
    // Keeps its materials and switches; draws nothing.
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        /// <summary>
        /// In this stub, visibility only means enabled and active in the hierarchy, with no camera
        /// involved, unlike Unity, where it is true only while some camera renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set { shared = value != null ? (Material[])value.Clone() : new Material[0]; instanced = false; }
        }

        // The first read makes the renderer's own copies of its materials, as the engine does.
        public Material material
        {
            get
            {
                if (shared.Length == 0)
                    shared = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" } };
                Instance();
                return shared[0];
            }
            set { sharedMaterial = value; instanced = true; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])shared.Clone(); }
            set { sharedMaterials = value; instanced = true; }
        }

        void Instance()
        {
            if (instanced)
                return;
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null)
                    shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            instanced = true;
        }

        // The world box around the mesh the renderer draws; a renderer with no mesh is a point at its position.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = DrawnMesh();
                if (mesh == null || mesh.vertices.Length == 0)
                    return new Bounds(transform.position, Vector3.zero);
                Bounds local = mesh.bounds;
                Bounds world = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
                for (int corner = 1; corner < 8; corner++)
                {
                    Vector3 min = local.min, max = local.max;
                    world.Encapsulate(transform.TransformPoint(new Vector3((corner & 1) != 0 ? max.x : min.x, (corner & 2) != 0 ? max.y : min.y, (corner & 4) != 0 ? max.z : min.z)));
                }
                return world;
            }
        }

        internal virtual Mesh DrawnMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        public bool updateWhenOffscreen { get; set; }

        internal override Mesh DrawnMesh() { return sharedMesh; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public int positionCount
        {
            get { return positions.Count; }
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        /// <summary>
        /// Does nothing in this stub, since no trail points are kept; in Unity it removes all
        /// points of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        Mesh ownMesh;

        public Mesh sharedMesh { get; set; }

        // The first read makes the filter's own copy of the shared mesh.
        public Mesh mesh
        {
            get
            {
                if (ownMesh == null)
                {
                    ownMesh = sharedMesh != null ? sharedMesh.Copy() : new Mesh();
                    sharedMesh = ownMesh;
                }
                return ownMesh;
            }
            set { ownMesh = sharedMesh = value; }
        }
    }

    // Keeps its vertices, triangles and texture coordinates.
    public class Mesh : Object
    {
        Vector3[] vertexList = new Vector3[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])vertexList.Clone(); }
            set { vertexList = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); }
        }

        /// <summary>
        /// The triangles, uv and colors getters hand back the stored array itself in this stub, so
        /// writing into the returned array changes the mesh, unlike Unity, whose getters return
        /// copies.
        /// </summary>
        public int[] triangles { get; set; } = new int[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Color[] colors { get; set; } = new Color[0];

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (vertexList.Length == 0) { bounds = new Bounds(); return; }
            Bounds box = new Bounds(vertexList[0], Vector3.zero);
            foreach (Vector3 vertex in vertexList)
                box.Encapsulate(vertex);
            bounds = box;
        }

        public void Clear()
        {
            vertexList = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            colors = new Color[0];
            bounds = new Bounds();
        }

        internal Mesh Copy()
        {
            return new Mesh { name = name, vertexList = vertexList, triangles = (int[])triangles.Clone(), uv = (Vector2[])uv.Clone(), colors = (Color[])colors.Clone(), bounds = bounds };
        }
    }
}
