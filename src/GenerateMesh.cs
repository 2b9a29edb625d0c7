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

		int[] tris = new int[300];

		for (int i = 0; i < 9; i++) {
			for (int j = 0; j < 9; j ++) {
				// Each cell writes six indices starting at cell index times 3, so neighbouring
				// cells overlap their triangle slots.
				tris[(i*10+j)*3] = (i+1)*10 + j;
				tris[(i*10+j)*3+1] = i*10 + j + 1;
				tris[(i*10+j)*3+2] = i*10 + j;
				tris[(i*10+j)*3+4] = (i+1)*10 + j;
				tris[(i*10+j)*3+5] = (i+1)*10 + j + 1;
				tris[(i*10+j)*3+3] = i*10 + 1 + j;
			}
		}
		mesh.triangles = tris;
		mesh.RecalculateNormals();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
