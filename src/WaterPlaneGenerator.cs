/*
 * Builds a flat square mesh once at Start and assigns it to the MeshFilter on the same object. The
 * square spans size on X and Z, centred on the origin, and is cut into gridSize by gridSize cells
 * with upward normals and UVs running from 0 to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterPlaneGenerator : MonoBehaviour
{
    public float size = 1f;
    public int gridSize = 16;

    private MeshFilter meshFilter;

    private void Start()
    {
        meshFilter = GetComponent<MeshFilter>();
        meshFilter.mesh = GenerateMesh();
    }

    private Mesh GenerateMesh()
    {
        Mesh mesh = new Mesh();
        
        List<Vector3> points = new List<Vector3>();
        List<Vector3> normals = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();

        // Create vertices and UVs
        for (int i = 0; i < gridSize + 1; i++)
        {
            for (int j = 0; j < gridSize + 1; j++)
            {
                points.Add(new Vector3(-size * 0.5f + size * (i / (float)gridSize), 0, -size * 0.5f + size * (j / (float)gridSize)));
                normals.Add(Vector3.up);
                uvs.Add(new Vector2(i / (float)gridSize, j / (float)gridSize));
            }
        }

        // Create triangles
        List<int> triangles = new List<int>();
        int vertCount = gridSize + 1;

        // Vertex (i, j) is stored at index i*vertCount + j. The loop bound skips the last row, the
        // modulo test skips the last column, and each remaining vertex adds two triangles for its
        // cell. With gridSize 2, vertCount is 3 and i runs 0 to 5; 2 and 5 are skipped, giving 4
        // cells and 24 indices.
        for (int i = 0; i < vertCount * vertCount - vertCount; i++)
        {
            if ((i + 1) % vertCount != 0)
            {
                triangles.AddRange(new List<int>()
                {
                    i + 1 + vertCount,
                    i + vertCount,
                    i,
                    i,
                    i + 1,
                    i + vertCount + 1
                });
            }
        }

        mesh.SetVertices(points);
        mesh.SetNormals(normals);
        mesh.SetUVs(0, uvs);
        mesh.SetTriangles(triangles, 0);

        return mesh;
    }
}
