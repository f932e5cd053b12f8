/*
 * Animates a mesh as waves by setting each vertex height from scrolling Perlin noise every frame.
 */
using UnityEngine;

public class MakeWaterNoise : MonoBehaviour {

	public float power = 3f;
	public float scale = 1f;
	public float timeScale = 1f;
	private float offsetX;
	private float offsetY;
	private MeshFilter mf;

	void Start () {
		mf = GetComponent<MeshFilter>();

		MakeNoise();
	}	
	
	void Update() {

		MakeNoise();

		offsetX += Time.deltaTime * timeScale;
		offsetY += Time.deltaTime * timeScale;
	}

	private void MakeNoise() {
		Vector3[] vertices = mf.mesh.vertices;

		for (int i = 0; i < vertices.Length; i++) {
			// Only y changes, and x and z pick the noise sample. PerlinNoise returns about 0 to 1,
			// so heights run from about 0 to power.
			vertices[i].y = CalculateHeight(vertices[i].x, vertices[i].z) * power;
		}

		mf.mesh.vertices = vertices;
	}

	private float CalculateHeight(float x, float z) {
		float xCoord = x * scale + offsetX;
		// Both offsets grow at the same rate, so the pattern drifts diagonally; for example, x 2
		// with scale 1 and offsetX 0.5 samples 2.5.
		float yCoord = z * scale + offsetY;

		return Mathf.PerlinNoise(xCoord, yCoord);
	}
}
