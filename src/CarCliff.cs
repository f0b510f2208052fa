using UnityEngine;

/// <summary>
/// The car that goes over the cliff; its crash is left to physics.
/// </summary>
public class CarCliff : MonoBehaviour {

  public void PlayCliffCrash() {
    GetComponent<Rigidbody>().isKinematic = false;
  }
}
