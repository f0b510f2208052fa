using UnityEngine;
using DG.Tweening;

/// <summary>
/// The visitor's car: once the second crash choice is made, drives into the family, the truck or
/// off the cliff.
/// </summary>
public class MoveCar : MonoBehaviour {

  public Transform Family;
  public Transform Truck;
  public Transform Cliff;

  float driveDuration = 3f;

  Tween pathTween;
  Vector3 origPosition;
  Quaternion origRotation;

  void Start () {
    origPosition = transform.position;
    origRotation = transform.localRotation;
  }

  public void Reset() {
    pathTween.Kill();
    transform.position = origPosition;
    transform.localRotation = origRotation;
  }

  public void DriveIntoFamily() {
    DriveTo(Family);
  }

  public void DriveIntoTruck() {
    DriveTo(Truck);
  }

  public void DriveOffCliff() {
    DriveTo(Cliff);
  }

  void DriveTo(Transform target) {
    pathTween.Kill();
    pathTween = transform.DOPath(new [] { target.position }, driveDuration, PathType.CatmullRom, PathMode.Full3D, 10)
      .SetLookAt(0.001f)
      .SetEase(Ease.Linear);
  }
}
