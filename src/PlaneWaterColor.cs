using UnityEngine;

/// <summary>
/// Colours each vertex from red at local y 0 to green at y 1; Lerp clamps y outside that range.
/// </summary>
public class PlaneWaterColor : MonoBehaviour {

	// Use this for initialization
	void Start () {

    Mesh mesh = GetComponent<MeshFilter>().mesh;
    Vector3[] vertices = mesh.vertices;
    Color[] colors = new Color[vertices.Length];
    for (int i = 0; i < vertices.Length; i++) {
        colors[i] = Color.Lerp(Color.red, Color.green, vertices[i].y);
    }

    // assign the array of colors to the Mesh.
    mesh.colors = colors;
  }
	
	// Update is called once per frame
	void Update () {
		
	}
}
