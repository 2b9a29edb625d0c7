using UnityEngine;

public class GenerateMesh : MonoBehaviour {

	MeshFilter meshF;

	// Use this for initialization
	void Start () {
		meshF = GetComponent<MeshFilter>();
		Mesh mesh = meshF.mesh;
		// A 10 by 10 grid with random depth up to 2 deep; only the first 100 vertices are filled.
		Vector3[] vertices = new Vector3[200];
		Vector2[] uv = new Vector2[100];

		for (int i = 0; i < 10; i++) {
			for (int j = 0; j < 10; j ++) {
				vertices[(i)*10+j] = new Vector3(j, i, -Random.value * 2);
				uv[i*10+j] = new Vector2(j, i);
			}
		}
		mesh.vertices = vertices;
		mesh.uv = uv;

		int[] tris = new int[9*9*6];

		for (int i = 0; i < 9; i++) {
			for (int j = 0; j < 9; j ++) {
				// Each of the 9 by 9 cells writes its two triangles into six slots of its own.
				tris[(i*9+j)*6] = (i+1)*10 + j;
				tris[(i*9+j)*6+1] = i*10 + j + 1;
				tris[(i*9+j)*6+2] = i*10 + j;
				tris[(i*9+j)*6+4] = (i+1)*10 + j;
				tris[(i*9+j)*6+5] = (i+1)*10 + j + 1;
				tris[(i*9+j)*6+3] = i*10 + 1 + j;
			}
		}
		mesh.triangles = tris;
		mesh.RecalculateNormals();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
