/*
 * Gaze-dwell button that starts hidden: Start calls Disable, so it stays invisible and unhittable
 * until Enable is called. While gazed at it turns white, fills its progress bar and, after
 * ProgressBarDuration seconds, sends a pointer click to UIGameObject. Gaze exit reverts the
 * colour, resets the bar and cancels the pending click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class UICliff : MonoBehaviour
{

  /// <summary>
  /// Callers may overwrite this before SetGazedAt, which reads it for both the bar and the click
  /// delay.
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
    // Hidden at startup, so the menu owner decides when the button appears.
    Disable ();
  }

  // Update is called once per frame
  void Update ()
  {
  }

  public void SetGazedAt (bool gazedAt)
  {
    GetComponent<Renderer> ().material.color = gazedAt ? colorOver : colorUp;

    if (gazedAt) {
      bar.StartProgress (ProgressBarDuration);
      coroutine = WaitAndDoPointerClick (ProgressBarDuration);
      StartCoroutine (coroutine);
    } else {
      bar.Reset ();
      // Stopping the stored coroutine cancels the click, so looking away before the dwell ends
      // never selects.
      StopCoroutine (coroutine);
    }
  }

  private IEnumerator WaitAndDoPointerClick (float waitTime)
  {
    yield return new WaitForSeconds (waitTime);
    ExecuteEvents.Execute (UIGameObject, new PointerEventData (EventSystem.current), ExecuteEvents.pointerClickHandler);
  }

  public void Enable () {
    GetComponent<Renderer>().enabled = true;
    GetComponent<BoxCollider>().enabled = true;
  }
  public void Disable () {
    GetComponent<Renderer>().enabled = false;
    // Disabling the collider as well as the renderer stops gaze raycasts from hitting a hidden
    // button.
    GetComponent<BoxCollider>().enabled = false;
  }
}
