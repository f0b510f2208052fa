/*
 * Randomizes this object's scale and rotation once in Awake, before any Start method reads them.
 */
using UnityEngine;

public class RandomTransform : MonoBehaviour {

	public float rangeScaleX;
	public float rangeScaleY;
	public float rangeScaleZ;
	public float rangeRotationX;
	public float rangeRotationY;
	public float rangeRotationZ;

	// Use this for initialization
	void Awake () {
		Renderer rend = GetComponent<MeshRenderer>();

		float scaleX = transform.localScale.x;
		float scaleY = transform.localScale.y;
		float scaleZ = transform.localScale.z;
		// Scale varies around the existing value, e.g. 2 with range 1 gives 1.5 to 2.5.
		float randomScaleX = scaleX + Random.Range(-0.5f*rangeScaleX,0.5f*rangeScaleX);
		float randomScaleY = scaleY + Random.Range(-0.5f*rangeScaleY,0.5f*rangeScaleY);
		float randomScaleZ = scaleZ + Random.Range(-0.5f*rangeScaleZ,0.5f*rangeScaleZ);
    transform.localScale = new Vector3(randomScaleX,randomScaleY,randomScaleZ);

		Vector3 euler = transform.eulerAngles;
		// Rotation replaces the existing angles rather than adding to them, so range 90 gives -45
		// to 45 degrees whatever the prior angle.
		euler.x = Random.Range(-0.5f*rangeRotationX, 0.5f*rangeRotationX);
		euler.y = Random.Range(-0.5f*rangeRotationY, 0.5f*rangeRotationY);
		euler.z = Random.Range(-0.5f*rangeRotationZ, 0.5f*rangeRotationZ);
		transform.eulerAngles = euler;

	}

	// Update is called once per frame
	void Update () {

	}
}
