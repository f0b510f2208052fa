/*
 * Tints this object's material once at start with baseColor plus an independent random offset on
 * each channel.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour {

	public Color baseColor;
	public float rangeR;
	public float rangeG;
	public float rangeB;
	public float rangeA;

	private Color randomColor;

	// Use this for initialization
	void Start () {
		Renderer rend = GetComponent<MeshRenderer>();

		float r = baseColor.r;
		float g = baseColor.g;
		float b = baseColor.b;
		float a = baseColor.a;
		// Each offset lies within half the range either way, e.g. red 0.5 with rangeR 0.2 gives
		// 0.4 to 0.6.
		float randomR = r + Random.Range(-0.5f*rangeR,0.5f*rangeR);
		float randomG = g + Random.Range(-0.5f*rangeG,0.5f*rangeG);
		float randomB = b + Random.Range(-0.5f*rangeB,0.5f*rangeB);
		float randomA = a + Random.Range(-0.5f*rangeA,0.5f*rangeA);

		randomColor = new Color(randomR, randomG, randomB, randomA);

		rend.material.color = randomColor;
	}

	// Update is called once per frame
	void Update () {

	}
}
