/*
 * Keeps a cliff-height animation hidden until a crash is triggered. The visible animation then
 * plays once from frame 1 after a 0.7-second delay, together with a cliff-drop sound, while the
 * car's crash starts at once. PlayAnimation fires at most once until Reset clears the triggered
 * flag. DisableTrigger blocks any further triggers and cancels a pending delay. Start must run
 * before Reset, since both use mc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GAF.Assets;
using GAFInternal.Core;

public class UICliffHeight : MonoBehaviour {
    public GameObject CliffHeight;
    public GlobalAudio globalAudio;
    public GameObject CarCliff;

    private IGAFMovieClip mc;
    /// <summary>
    /// DisableTrigger is the only place this is cleared, and nothing here sets it back.
    /// </summary>
    private bool isTriggerable = true;
    private bool isTriggered;
    private IEnumerator waitAndPlayAnimationCoroutine;

    // Use this for initialization
    void Start () {
        mc = CliffHeight.GetComponent<IGAFMovieClip> ();
        mc.setAnimationWrapMode( GAFWrapMode.Once );
        mc.stop ();
        CliffHeight.GetComponent<MeshRenderer> ().enabled = false;
    }

    public void DisableTrigger() {
        isTriggerable = false;
        // The field stays null until the first trigger, so there may be nothing to stop.
        if (waitAndPlayAnimationCoroutine != null) {
            StopCoroutine(waitAndPlayAnimationCoroutine);
        }
    }

    public void Reset() {
        if (waitAndPlayAnimationCoroutine != null) {
            StopCoroutine(waitAndPlayAnimationCoroutine);
        }
        mc.setAnimationWrapMode( GAFWrapMode.Once );
        // Returns the clip to frame 1 and hides it, so the next trigger starts from the beginning.
        mc.gotoAndStop (1);
        isTriggered = false;
        CliffHeight.GetComponent<MeshRenderer> ().enabled = false;
    }

    public void PlayAnimation() {
        if (!isTriggered && isTriggerable) {
            isTriggered = true;

            CarCliff.GetComponent<CarCliff>().PlayCliffCrash();
            // The crash has already begun, and the animation and sound follow 0.7 seconds later.
            waitAndPlayAnimationCoroutine = WaitAndPlayAnimation(0.7f);
            StartCoroutine(waitAndPlayAnimationCoroutine);
        }
    }

    private IEnumerator WaitAndPlayAnimation(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        CliffHeight.GetComponent<MeshRenderer>().enabled = true;
        mc.gotoAndPlay(1);
        globalAudio.PlayCliffDrop();
    }
}
