/*
 * Moves this object forward on a Chronos Timeline clock after StartRunning's delay and stops it
 * four seconds after EnterBulletTime.
 */
using System.Collections;
using Chronos;
using UnityEngine;

public class MoveDog : MonoBehaviour {

    public float delayTime;
    public GameObject CarBox;

    bool isRunning = false;
    Timeline timeline;

    public float speed = 0.095f;

    void Start () {
        timeline = GetComponent<Timeline>();
    }

    public void StartRunning () {
        StartCoroutine(WaitAndRun(delayTime));
    }

    IEnumerator WaitAndRun (float waitTime) {
        yield return new WaitForSeconds (waitTime);
        isRunning = true;
    }

    public void EnterBulletTime () {
        // The animation slows at once, but forward movement only stops after four seconds of Unity
        // scaled time.
        StartCoroutine(WaitAndStop(4f));
        GetComponent<Animator>().speed = 0.002f;
    }

    IEnumerator WaitAndStop (float waitTime) {
        yield return new WaitForSeconds (waitTime);
        isRunning = false;
    }
    
    void Update () {
        if (isRunning) {
            transform.Translate(Vector3.forward * speed * timeline.deltaTime);
        }
    }
}
