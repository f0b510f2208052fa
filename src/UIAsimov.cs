/*
 * Turns a gazed object into a timed button: gazing whitens it, starts the progress bar and a
 * coroutine that clicks UIGameObject after ProgressBarDuration, while looking away restores the
 * colour, resets the bar and stops the coroutine, so the click fires only after unbroken gaze.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIAsimov : MonoBehaviour {

  public UIProgressBar bar;
  public GameObject UIGameObject;
  public float ProgressBarDuration = 4f;

  Color colorUp;
  Color colorOver;

  IEnumerator coroutine;

  void Awake() {
    colorUp = new Color(0.6f,0.75f,0.9f,1f);
    colorOver = new Color(1f,1f,1f,1f);
  }

  void Start() {
  }

  public void SetGazedAt(bool gazedAt) {
    GetComponent<Renderer>().material.color = gazedAt ? colorOver : colorUp;

    if (gazedAt) {
      bar.StartProgress(ProgressBarDuration);
      coroutine = WaitAndDoPointerClick(ProgressBarDuration);
      StartCoroutine(coroutine);
    } else {
      bar.Reset();
      StopCoroutine(coroutine);
    }
  }

  IEnumerator WaitAndDoPointerClick(float waitTime) {
    yield return new WaitForSeconds(waitTime);
    PointerEventData data = new PointerEventData(EventSystem.current);
    ExecuteEvents.Execute(UIGameObject, data, ExecuteEvents.pointerClickHandler);

  }

  public void Enable() {
    GetComponent<Renderer>().enabled = true;
    GetComponent<BoxCollider>().enabled = true;
  }
  /// <summary>
  /// Turning off the collider as well as the renderer keeps gaze from hitting the hidden button.
  /// </summary>
  public void Disable() {
    GetComponent<Renderer>().enabled = false;
    GetComponent<BoxCollider>().enabled = false;
  }

  public void Select() {
    // A missing key reads as 0, so the first vote stores 1; saving at once keeps the count on
    // disk.
    int votes = PlayerPrefs.GetInt("votesAsimov");
    PlayerPrefs.SetInt("votesAsimov", votes + 1);
    PlayerPrefs.Save();
  }
}
