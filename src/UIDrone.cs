/*
 * Makes an object a gaze button with no vote counting. Gazing at it turns it white and starts a
 * progress bar. If the gaze holds for ProgressBarDuration seconds, a click is sent to
 * UIGameObject. Looking away restores the tint, resets the bar and cancels the pending click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIDrone : MonoBehaviour {
    public UIProgressBar bar;
    public GameObject UIGameObject;
    public float ProgressBarDuration = 4;

    private Color colorUp;
	private Color colorOver;

    private IEnumerator coroutine;

    void Awake() {
        colorUp = new Color(0.6f, 0.75f, 0.9f, 1.0f);
        colorOver = new Color(1f, 1f, 1f, 1f);
    }

    // Use this for initialization
    void Start () {
    }

	public void SetGazedAt(bool gazedAt) {
        GetComponent<Renderer>().material.color = gazedAt? colorOver : colorUp;

        if (gazedAt) {
            bar.StartProgress(ProgressBarDuration);
            // Each gaze-in replaces the stored coroutine, so StopCoroutine later cancels only the
            // latest one.
            coroutine = WaitAndDoPointerClick(ProgressBarDuration);
            StartCoroutine(coroutine);
        }
        else {
            bar.Reset();
            StopCoroutine(coroutine);
        }
    }

    private IEnumerator WaitAndDoPointerClick(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // A fresh PointerEventData on the current EventSystem is sent to UIGameObject's click
        // handlers.
        ExecuteEvents.Execute(UIGameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    public void Enable() {
        GetComponent<Renderer>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Disable() {
        GetComponent<Renderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }
}
