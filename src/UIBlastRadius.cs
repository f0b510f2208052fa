/*
 * Drives a GAF movie clip that plays once: Start stops and hides it, PlayAnimation shows it and
 * plays from frame 1, and Reset rewinds to frame 1 and hides it.
 */
using UnityEngine;
using GAFInternal.Core;

public class UIBlastRadius : MonoBehaviour {

    public GameObject BlastRadius;
    IGAFMovieClip mc;

	// Use this for initialization
	void Start () {
    mc = BlastRadius.GetComponent<IGAFMovieClip>();
    mc.setAnimationWrapMode(GAFWrapMode.Once);
    mc.stop ();
    BlastRadius.GetComponent<MeshRenderer>().enabled = false;
	}


  public void Reset() {
    mc.setAnimationWrapMode(GAFWrapMode.Once);
    mc.gotoAndStop (1);
    BlastRadius.GetComponent<MeshRenderer>().enabled = false;
  }

  public void PlayAnimation() {
    BlastRadius.GetComponent<MeshRenderer>().enabled = true;
    mc.gotoAndPlay (1);
  }

	// Update is called once per frame
	void Update () {

	}
}
