/*
 * When the car's front collider enters this trigger, calls the Dashboard action chosen by
 * messageIndex: 0 hides the logo, 1 to 3 show bubbles, 4 shows music, and other values do nothing.
 */
using UnityEngine;

public class TextMessageColliderController : MonoBehaviour {

	public GameObject dashboard;
	public int messageIndex;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider col) {
		// for Car
		if (col.gameObject.name == "cardboard-car-collision-front"){
			if (messageIndex == 0) {
				dashboard.GetComponent<Dashboard>().hideLogo();
			} else if (messageIndex == 1) {
				dashboard.GetComponent<Dashboard>().showBubble1();
			} else if (messageIndex == 2) {
				dashboard.GetComponent<Dashboard>().showBubble2();
			} else if (messageIndex == 3) {
				dashboard.GetComponent<Dashboard>().showBubble3();
			}else if (messageIndex == 4) {
				dashboard.GetComponent<Dashboard>().showMusic();
			}
		}
	}
}
