/*
 * Sets the BulletTimeActors clock group's time scale, from number keys 1 to 5 or the public
 * bullet-time methods.
 */
using UnityEngine;
using Chronos;

public class TimeController : MonoBehaviour {

  Clock clock;
  public GlobalAudio globalAudio;
  public GameObject childRunner;
  public GameObject dog;

	// Update is called once per frame
	void Update () {

    // Slowing down the clock group cascades to all of its child clocks.
    clock = Timekeeper.instance.Clock("BulletTimeActors");

    // Keys give reverse, freeze, one tenth, normal and double speed.
    if (Input.GetKeyDown ("1")) { clock.localTimeScale = -1f;
    } else if (Input.GetKeyDown ("2")) { clock.localTimeScale = 0f;
    } else if (Input.GetKeyDown ("3")) { clock.localTimeScale = 0.1f;
    } else if (Input.GetKeyDown ("4")) { clock.localTimeScale = 1f;
    } else if (Input.GetKeyDown ("5")) { clock.localTimeScale = 2f;
    }
	}

  /// <summary>
  /// Reads the clock cached by Update, so Update must have run at least once before any of these
  /// methods is called.
  /// </summary>
  public void enterBulletTime() {
    clock.LerpTimeScale(0.005f, 0f);
    childRunner.GetComponent<MoveChildRunner>().EnterBulletTime();
    dog.GetComponent<MoveDog>().EnterBulletTime();
  }

  public void exitBulletTime() {
    clock.LerpTimeScale(0.02f, 5f);
  }

  public void setBulletTimeScale(float timeScale) {
    clock.LerpTimeScale(timeScale, 0f);
  }

  public void returnToRealTime() {
    clock.LerpTimeScale(1f, 1f);
    globalAudio.PlaySlowmoExit();
  }

  public void pause() {
    clock.LerpTimeScale(0.0f, 0f);
  }

}
