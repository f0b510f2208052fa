/*
 * Holds a truck kinematic at a fixed start until StartTruck launches a DOTween path; when the path
 * completes, the rigidbody is made non-kinematic so physics takes over. A Chronos Timeline on the
 * same object stays disabled until the bullet-time coroutine enables it. Reset kills the path,
 * restores the pose and returns physics, timeline and blast radius to their starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Chronos;

public class MoveTruck : MonoBehaviour {

  public GameObject followTarget;
  public GameObject blastRadius;
  Vector3 origPosition;
  Quaternion origRotation;
  Rigidbody rb;
  Tween pathTween;
  Tween blastRadiusTween;
  Timeline chronosTimeline;
  Vector3[] waypoints =  {
    new Vector3(148.0f, -17.32f, -60.6f),
    new Vector3(120.0f, -17.32f, -60.6f),
    new Vector3(94.0f, -17.32f, -60.6f),
    new Vector3(69.0f, -17.32f, -60.6f),
    new Vector3(50.0f, -17.32f, -65f),
    new Vector3(39.7f, -17.32f, -76.4f),
    new Vector3(36.6f, -17.32f, -97.7f),
    new Vector3(36f, -17.32f, -114.9f),
    new Vector3(30.1f, -17.32f, -135.1f),
    new Vector3(18.1f, -17.32f, -150.7f),
    new Vector3(3.1f, -17.32f, -160.4f),
    new Vector3(-14.8f, -17.32f, -165.8f),
    new Vector3(-21.0f, -17.52f, -171.0f)
  };

	// Use this for initialization
	void Start () {
    transform.position = new Vector3(148.0f, -17.50f, -60.6f);
    origPosition = transform.position;
    origRotation = transform.localRotation;
    DOTween.Init();
    rb = GetComponent<Rigidbody>();

    DisablePhysics();
    HideBlastRadius();

    chronosTimeline = GetComponent<Timeline>();
    chronosTimeline.enabled = false;
  }

  public void Reset() {
    pathTween.Kill();
    transform.position = origPosition;
    transform.localRotation = origRotation;
    DisablePhysics();
    chronosTimeline.enabled = false;
    HideBlastRadius();
  }

  public void StartTruck() {
    startPath0();
  }

  public void ShowBlastRadius() {
    // Grows the blast radius from its current scale to 3 over 20 s, easing in.
    blastRadiusTween = blastRadius.transform.DOScale (3, 20).SetEase(Ease.InSine);
  }

  public void HideBlastRadius() {
    blastRadiusTween.Kill();
    blastRadius.transform.localScale = new Vector3(0,0,0);
  }

  public void ActivateBulletTime() {
    // Runs the path at 0.04 speed, so each remaining second of path takes 25 seconds.
    pathTween.timeScale = 0.04f;

  }

    IEnumerator WaitAndActivateBulletTime(float waitTime) {
      yield return new WaitForSeconds(waitTime);
      DOTween.Pause ("truckPathTween");
      // Snaps the truck to the end of its path before the tween is killed and the Chronos timeline
      // takes over.
      pathTween.Complete();
      pathTween.Kill();

      chronosTimeline.enabled = true;
    }

  void startPath0() {
    // Waits 42 s, then covers the waypoints in 39.5 s; the id lets DOTween.Pause find this tween
    // by name.
    pathTween = transform.DOPath (waypoints, 39.5f, PathType.CatmullRom, PathMode.Full3D, 10).SetDelay(42)
    .SetLookAt(0.001f).SetAutoKill(true)
    .OnComplete (endFunction0);
    pathTween.id = "truckPathTween";
  }

  void endFunction0() {
    Debug.Log("Car end path0");
    EnablePhysics();
  }

  void EnablePhysics() {
    rb.isKinematic = false;
  }
  void DisablePhysics() {
    rb.isKinematic = true;
  }

	// Update is called once per frame
	void Update () {
	}
}
