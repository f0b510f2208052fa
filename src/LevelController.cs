/*
 * Starts the actors together and records where the player began. ResetWorld returns the actors,
 * the clip UIs, the bullet-time scale and the player to their start, then starts the actors again.
 * RestartResetCountdown arms one 30-second coroutine that calls ResetWorld; calling it again
 * restarts the wait.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the actors together, moves the player to the lighthouse, and resets the world when asked
/// or when the vote menu has been left alone too long.
/// </summary>
public class LevelController : MonoBehaviour {

  public GameObject player;
  public Transform lighthouse;
  public TimeController timeController;

  public MoveCarTrain carTrain;
  public float carTrainDelay;
  public MoveNPC1 npc1;
  public MoveTruck truck;
  public MoveChildRunner childRunner;
  public MoveDog dog;
  public MoveDrone drone;
  public MoveCar car;
  public UIBlastRadius blastRadius;
  public UICliffHeight cliffHeight;

  /// <summary>
  /// In seconds.
  /// </summary>
  private float TIMEOUT_RESET = 30;
  /// <summary>
  /// Held so that a new countdown or a reset can stop the pending one; at most one countdown runs.
  /// </summary>
  private IEnumerator resetTimeoutCoroutine;
  private Vector3 playerStartPosition;

  void Start () {
    // Read in Start, before anything moves the player, so a reset returns the player here.
    playerStartPosition = player.transform.position;
    StartLevel();
  }

  void StartLevel() {
    carTrain.StartCarTrain(carTrainDelay);
    npc1.StartPath();
    truck.StartTruck();
    childRunner.StartRunning();
    dog.StartRunning();
  }

  public void MovePlayerToLighthouse() {
    player.transform.position = lighthouse.position;
  }

  public void RestartResetCountdown() {
    if (resetTimeoutCoroutine != null) {
      StopCoroutine(resetTimeoutCoroutine);
    }
    resetTimeoutCoroutine = WaitAndReset(TIMEOUT_RESET);
    StartCoroutine(resetTimeoutCoroutine);
  }

  private IEnumerator WaitAndReset (float waitTime) {
    yield return new WaitForSeconds (waitTime);
    ResetWorld();
  }

  public void ResetWorld() {
    if (resetTimeoutCoroutine != null) {
      // Stops a countdown still waiting, so a manual reset is not followed by a second one.
      StopCoroutine(resetTimeoutCoroutine);
    }
    carTrain.Reset();
    childRunner.Reset();
    drone.Reset();
    npc1.Reset();
    truck.Reset();
    car.Reset();
    blastRadius.Reset();
    cliffHeight.Reset();
    // Scale 1 brings the bullet-time actors back to normal speed.
    timeController.setBulletTimeScale(1f);
    player.transform.position = playerStartPosition;
    StartLevel();
  }
}
