/*
 * On Start, loads the assigned mesh with six axis points at distance 5. It draws one triangle from
 * the +X, +Y and +Z points.
 */
using UnityEngine;

public class DrawTriangle : MonoBehaviour {
    public MeshFilter MeshFilter;

    public void SetData()
    { 
    }
	// Use this for initialization
	void Start () {
        Mesh m = MeshFilter.mesh;
        m.vertices = new Vector3[] { new Vector3(5, 0, 0), new Vector3(0, 5, 0), new Vector3(0, 0, 5), new Vector3(-5, 0, 0), new Vector3(0, -5, 0), new Vector3(0, 0, -5) };
        m.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 5), new Vector2(5, 5), new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1) };
        // Triangles are assigned after vertices because their indices must refer to existing
        // vertices.
        m.triangles = new int[] { 0, 1, 2 };
	} 
}
