/*
 * Spins four propellers and moves the body forward each frame while a flag is set; Reset clears
 * the flag and restores the pose saved in Start.
 */
using UnityEngine;

public class MoveDrone : MonoBehaviour {

  public GameObject prop0;
  public GameObject prop1;
  public GameObject prop2;
  public GameObject prop3;

  float speed = .015f;
  float rot;
  Vector3 euler;
  bool isMoving;

  Vector3 origPosition;
  Quaternion origRotation;

  void Start () {
    origPosition = transform.position;
    origRotation = transform.localRotation;
  }

  public void Reset() {
    isMoving = false;
    transform.position = origPosition;
    transform.localRotation = origRotation;
  }

  public void StartMoving() {
    isMoving = true;
  }

  public void StopMoving() {
    isMoving = false;
  }
	
	// Update is called once per frame
	void Update () {

    if (isMoving) {
  		// 1500 degrees per second about local Y; the forward step below is a fixed 0.015 units per
  		// frame.
  		rot = Time.deltaTime * 1500;
  		euler = new Vector3(0, rot, 0);
      prop0.transform.Rotate(euler);
      prop1.transform.Rotate(euler);
      prop2.transform.Rotate(euler);
      prop3.transform.Rotate(euler);
      transform.Translate(0, 0, speed);
    }
	}
}
