/*
 * Builds a two-vertex line mesh between two points, using each vertex's x and z as its texture
 * coordinate.
 */
using UnityEngine;

public class Line
{
	public static Mesh fromTo(Vector3 from, Vector3 to)
	{
		Mesh mesh = new Mesh();
		Vector3[] vertices = new Vector3[]
		{
			from,
			to
		};
		Vector2[] uv = new Vector2[vertices.Length];
		for (int i = 0; i < uv.Length; i++)
		{
			uv[i] = new Vector2(vertices[i].x, vertices[i].z);
		}
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.SetIndices(new int[]
		{
			0,
			1
		}, MeshTopology.Lines, 0);
		return mesh;
	}
}
