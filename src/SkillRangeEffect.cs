/*
 * Builds a flat range-indicator mesh on a child object named "mCircle" under this transform. A
 * 360-degree request becomes a square quad whose side is twice the radius, and any other angle
 * becomes a triangle fan built in 15-degree steps. init must run before Show, because both drawing
 * paths write to the child's filter and transform; Awake keeps that order and shows radius 10 at
 * 360 degrees.
 */
using System;
using UnityEngine;

public class SkillRangeEffect : MonoBehaviour
{
	private void Awake()
	{
		this.init();
		this.Show(10f, 360f);
	}
	private void init()
	{
		this.myTransform = base.transform;
		this.m_circle = new GameObject();
		this.m_circle.name = "mCircle";
		this.transCircle = this.m_circle.transform;
		// Parenting makes the indicator move and turn with this object.
		this.transCircle.parent = this.myTransform;
		this.filter = this.m_circle.AddComponent<MeshFilter>();
		MeshRenderer meshRenderer = this.m_circle.AddComponent<MeshRenderer>();
		// The material is read only here, so assigning mat later does not reach the renderer.
		meshRenderer.material = this.mat;
	}
	private void Show(float raidus, float angle)
	{
		if (angle == 360f)
		{
			this.DrawCircle360(raidus);
		}
		else
		{
			this.DrawCircle(raidus, angle);
		}
	}
	public void Hide()
	{
		UnityEngine.Object.Destroy(this.m_circle);
	}
	private void DrawCircle360(float raidus)
	{
		// Doubling makes the ±0.5 corners land at ±radius, so radius 10 gives a 20 by 20 square.
		raidus *= 2f;
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[]
		{
			new Vector3(0.5f, 0f, 0.5f) * raidus,
			new Vector3(0.5f, 0f, -0.5f) * raidus,
			new Vector3(-0.5f, 0f, -0.5f) * raidus,
			new Vector3(-0.5f, 0f, 0.5f) * raidus
		};
		Vector2[] uvs = new Vector2[]
		{
			new Vector2(1f, 1f),
			new Vector2(1f, 0f),
			new Vector2(0f, 0f),
			new Vector2(0f, 1f)
		};
		// Two triangles, 0-1-2 and 2-3-0, split the quad along one diagonal.
		int[] triangles = new int[]
		{
			0,
			1,
			2,
			2,
			3,
			0
		};
		this.transCircle.localPosition = new Vector3(0f, 0f, 0f);
		this.transCircle.rotation = this.myTransform.rotation;
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		this.filter.mesh = mesh;
	}
	private void DrawCircle(float raidus, float angle)
	{
		int stepAngle = 15;
		Mesh mesh = new Mesh();
		// Plus two for the centre and the end vertex; for example, angle 100 gives floor(6.67)=6
		// and so 8 vertices.
		int vertexCount = (int)Mathf.Floor(angle / stepAngle);
		vertexCount += 2;
		Vector3[] vertices = new Vector3[vertexCount];
		Matrix4x4 localToWorldMatrix = this.myTransform.localToWorldMatrix;
		Vector2[] uvs = new Vector2[vertexCount];
		// The centre is the world-space translation of this transform.
		Vector3 center = new Vector3(localToWorldMatrix.m03, localToWorldMatrix.m13, localToWorldMatrix.m23);
		vertices[0] = center;
		uvs[0] = center;
		uvs[1] = new Vector2(1f, 1f);
		for (int i = 2; i < vertexCount; i++)
		{
			uvs[i] = new Vector2(1f, 1f);
		}
		for (int i = 1; i < vertexCount; i++)
		{
			// The child is used as a probe: it is reset, turned, and its forward direction is
			// scaled by the radius.
			this.transCircle.position = center;
			this.transCircle.rotation = this.myTransform.rotation;
			// The last rim vertex turns by the full angle, so the arc ends exactly at angle even
			// when angle is not a multiple of 15; at 100, vertex 7 sits at 100 and not at 90.
			if (i != vertexCount - 1)
			{
				this.transCircle.Rotate(new Vector3
				{
					x = 0f,
					y = (float)stepAngle * (float)(i - 1),
					z = 0f
				});
				vertices[i] = this.transCircle.position + this.transCircle.forward * raidus;
			}
			else
			{
				this.transCircle.Rotate(new Vector3
				{
					x = 0f,
					y = angle,
					z = 0f
				});
				vertices[i] = this.transCircle.position + this.transCircle.forward * raidus;
			}
		}
		// One fan triangle per pair of neighbouring rim vertices; at 100 the last one, 0-6-7,
		// spans 75 to 100 degrees.
		int triangleCount = (int)Mathf.Floor(angle / stepAngle);
		int[] triangles = new int[triangleCount * 3];
		for (int j = 0; j < triangleCount; j++)
		{
			triangles[j * 3] = 0;
			triangles[j * 3 + 1] = j + 1;
			triangles[j * 3 + 2] = j + 2;
		}
		// Returns the probe to the parent's origin and rotation once sampling is done.
		this.transCircle.localPosition = new Vector3(0f, 0f, 0f);
		this.transCircle.rotation = this.myTransform.rotation;
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		this.filter.mesh = mesh;
	}
	public Material mat;
	private GameObject m_circle;
	private Transform transCircle;
	private MeshFilter filter;
	private Transform myTransform;
}
