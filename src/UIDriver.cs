/*
 * Turns an object into a gaze button. While the object is gazed at, it turns white and a progress
 * bar runs. If the gaze holds for ProgressBarDuration seconds, a pointer click is sent to
 * UIGameObject. When the gaze leaves, the bluish tint returns, the bar resets and the pending
 * click is cancelled. Select adds one to a vote count stored in PlayerPrefs under VoteKey.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIDriver : MonoBehaviour {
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
            // Each gaze-in overwrites the field, so a later gaze-out stops only the most recent
            // coroutine.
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
        ExecuteEvents.Execute(UIGameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    public void Enable() {
        // Renderer and collider are switched together, so the object is never visible without its
        // collider or the other way round.
        GetComponent<Renderer>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
    }

    public void Disable() {
        GetComponent<Renderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
    }

    public void Select() {
        // GetInt returns 0 for a missing key, so the first vote stores 1.
        int votes = PlayerPrefs.GetInt(VoteKey);
        PlayerPrefs.SetInt(VoteKey, votes + 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Subclasses can override this to count votes under their own key.
    /// </summary>
    protected virtual string VoteKey {
        get { return "votesDriver"; }
    }
}
