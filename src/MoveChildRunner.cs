/*
 * Moves this object forward on a Chronos Timeline clock once StartRunning's delay has passed, and
 * stops it four seconds after EnterBulletTime. Gazing at it grows the CarBox object, and looking
 * away shrinks it and then deactivates it. Reset puts back the pose captured in Start and stops
 * movement.
 */
using System.Collections;
using Chronos;
using DG.Tweening;
using UnityEngine;

public class MoveChildRunner : MonoBehaviour {

    public float delayTime;
    public GameObject CarBox;
    public float speed = 0.095f;
    float fadeOutDelay = 0.3f;

    bool isRunning = false;
    Timeline timeline;
    Tween carboxTween;
    bool isUIActive = false;
    Vector3 origPosition;
    Quaternion origRotation;

    void Start () {
        origPosition = transform.position;
        origRotation = transform.localRotation;
        timeline = GetComponent<Timeline>();
    }

    public void Reset() {        
        transform.position = origPosition;
        transform.localRotation = origRotation;

        isRunning = false;
    }

    public void SetGazedAt(bool gazedAt) {
        if (gazedAt) {
            ShowUI();
        } else {
            HideUI();
        }
    }

    public void ShowUI() {
        activateUI();
        // Stops any running scale tween so only one tween drives CarBox's scale.
        carboxTween.Kill();
        carboxTween = CarBox.transform.DOScale(new Vector3(0.4f, 0.4f, 0.2f), 0.3f);
        carboxTween.SetEase(Ease.OutSine);
    }

    public void HideUI() {
        carboxTween.Kill();
        // Shrinks to zero over 0.3 s after a 0.3 s delay; CarBox is deactivated only when this
        // finishes, so a ShowUI in between kills it first and the box stays active.
        carboxTween = CarBox.transform.DOScale(0, 0.3f);
        carboxTween.SetEase(Ease.OutQuad);
        carboxTween.SetDelay(fadeOutDelay);
        carboxTween.OnComplete(deactivateUI);
    }

    void activateUI() {
        isUIActive = true;
        CarBox.SetActive(true);
    }

    void deactivateUI() {
        isUIActive = false;
        CarBox.SetActive(false);
    }
    
    void Update () {
        if (isRunning) {
            // Timeline deltaTime follows the Chronos clock, so slowing that clock slows the
            // runner; speed is units per second.
            transform.Translate(Vector3.forward * speed * timeline.deltaTime);
        }
    }

    public void StartRunning () {
        StartCoroutine(WaitAndRun(delayTime));
    }

    IEnumerator WaitAndRun (float waitTime) {
        // WaitForSeconds counts Unity's scaled time, not the Timeline.
        yield return new WaitForSeconds (waitTime);
        isRunning = true;
    }

    public void EnterBulletTime () {
        // Movement keeps going for four more seconds while the animation is slowed almost to a
        // stop at once.
        StartCoroutine(WaitAndStop(4f));

        // Slow down the animation too. (For smoothing the transition into bullet time)
        GetComponent<Animator>().speed = 0.002f;
    }

    IEnumerator WaitAndStop (float waitTime) {
        yield return new WaitForSeconds (waitTime);
        isRunning = false;
    }
}
