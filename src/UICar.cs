/*
 * Gaze-dwell button: while gazed at, the object turns white and fills its progress bar, and a
 * coroutine sends a pointer click to UIGameObject after ProgressBarDuration seconds. When gaze
 * leaves, the colour reverts, the bar resets and the pending click is cancelled. Enable and
 * Disable switch the renderer and the box collider together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class UICar : MonoBehaviour
{

  /// <summary>
  /// Seconds of continuous gaze before the click is sent. The bar gets the same value so it fills
  /// exactly when the click fires.
  /// </summary>
  public float ProgressBarDuration = 4.0f;
  public UIProgressBar bar;
  public GameObject UIGameObject;

  private IEnumerator coroutine;
  private Color colorUp, colorOver;

  void Awake ()
  {
    colorUp = new Color (0.6f, 0.75f, 0.9f, 1.0f);
    colorOver = new Color (1f, 1f, 1f, 1);
  }

  // Use this for initialization
  void Start ()
  {
  }

  // Update is called once per frame
  void Update ()
  {
  }

  public void SetGazedAt (bool gazedAt)
  {
    // Renderer.material gives this renderer its own material instance, so the tint does not change
    // other objects sharing the material.
    GetComponent<Renderer> ().material.color = gazedAt ? colorOver : colorUp;
    if (gazedAt) {
      bar.StartProgress (ProgressBarDuration);
      // The coroutine is kept in a field so that gaze exit can stop this same pending click.
      coroutine = WaitAndDoPointerClick (ProgressBarDuration);
      StartCoroutine (coroutine);
    } else {
      bar.Reset ();
      StopCoroutine (coroutine);
    }
  }

  private IEnumerator WaitAndDoPointerClick (float waitTime)
  {
    yield return new WaitForSeconds (waitTime);
    // The click is executed on UIGameObject rather than on this object, so that object's click
    // handlers run as if the user had clicked.
    ExecuteEvents.Execute (UIGameObject, new PointerEventData (EventSystem.current), ExecuteEvents.pointerClickHandler);
  }
  public void Enable () {
    GetComponent<Renderer>().enabled = true;
    // With the collider off, raycasts no longer hit the object, so it cannot be gazed at while
    // hidden.
    GetComponent<BoxCollider>().enabled = true;
  }
  public void Disable () {
    GetComponent<Renderer>().enabled = false;
    GetComponent<BoxCollider>().enabled = false;
  }
}
