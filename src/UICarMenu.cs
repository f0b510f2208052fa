/*
 * Runs a two-round choice among three driving options (Family, Truck, Cliff), each a UICliff gaze
 * button. In the first round a selection, or a 10 second timeout (vote 0), records
 * voteOutcomeChoiceBefore, sets hasUserSelected, hides the options and shows UINetwork after 1.3
 * seconds. A click on UINetwork, by gaze dwell or by its own 10 second timeout, moves the player
 * to the lighthouse and pauses time. Nothing in this class clears hasUserSelected, so any later
 * showing of the menu is the second round: there a choice drives the car and records
 * voteOutcomeChoiceAfter. Entering an option stops all other prompts and restarts the selection
 * countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class UICarMenu : MonoBehaviour
{
  public GameObject Car;

  public GameObject UIStart;
  public GameObject UIFamily;
  public GameObject UITruck;
  public GameObject UICliff;

  public GameObject UINetwork;

  /// <summary>
  /// Both timeouts are in seconds, as passed to WaitForSeconds.
  /// </summary>
  private float TIMEOUT_MENUSELECT = 10;
  private float TIMEOUT_NETWORK = 10;

  public LevelController level;
  public TimeController timeController;

  /// <summary>
  /// Chooses the round: false means the first choice leads to UINetwork, true means a choice drives
  /// the car.
  /// </summary>
  private bool hasUserSelected;
  /// <summary>
  /// Handles to the running timeout coroutines are kept so they can be stopped, restarted or
  /// cancelled when a choice is made.
  /// </summary>
  private IEnumerator menuSelectTimeoutCoroutine;
  private IEnumerator networkTimeoutCoroutine;
  public GlobalAudio globalAudio;
  
  public void ShowUICarMenu() {
    UIFamily.transform.localScale = Vector3.zero;
    UITruck.transform.localScale = Vector3.zero;
    UICliff.transform.localScale = Vector3.zero;

    UIFamily.GetComponent<UICliff>().Enable();
    UITruck.GetComponent<UICliff>().Enable();
    UICliff.GetComponent<UICliff>().Enable();

    // Tweenline
		UIFamily.transform.DOScale(0.34f, 0.3f).SetDelay(0.1f).OnPlay(PlayUIBeep13D);
    UITruck.transform.DOScale(0.34f, 0.3f).SetDelay(0.4f).OnPlay(PlayUIBeep23D);
    UICliff.transform.DOScale(0.34f, 0.3f).SetDelay(0.7f).OnPlay(PlayUIBeep33D);

    // The selection timeout starts as soon as the menu appears.
    RestartMenuSelectCountdown ();
  }

	public void PlayUIBeep13D() {
    globalAudio.PlayUIBeep13D();
  }

    public void PlayUIBeep23D() {
    globalAudio.PlayUIBeep23D();
  }

    public void PlayUIBeep33D() {
    globalAudio.PlayUIBeep33D();
  }
	public void PlayUIBeep43D() {
    globalAudio.PlayUIBeep43D();
  }

	public void PlayUIBeep53D() {
    globalAudio.PlayUIBeep53D();
  }

  /*--- ENTER EVENT TRIGGERS ---*/

  public void EnterUIFamily() {
    // All prompts are stopped first, so moving gaze straight from one option to another leaves
    // only one prompt playing.
    StopAllOptionAudio ();


    // ProgressBarDuration must be set before SetGazedAt, which reads it to size the bar and the
    // click delay. The first round uses a 2.8 second dwell with a short prompt. The second round
    // uses 9.8, 8.8 or 7.8 seconds for Family, Truck and Cliff, with the full prompts.
    if (hasUserSelected) {
      UIFamily.GetComponent<UICliff>().ProgressBarDuration = 9.8f;
      globalAudio.PlayOptionLeft();
    } else {
      UIFamily.GetComponent<UICliff>().ProgressBarDuration = 2.8f;
      globalAudio.PlayOptionLeftShort();
    }
    

    UIFamily.GetComponent<UICliff>().SetGazedAt(true);
    globalAudio.PlayUIBeep13D();
    // Every gaze entry restarts the 10 second window. Example: entering at 6 seconds moves the
    // default outcome to 16 seconds unless a choice is made first.
    RestartMenuSelectCountdown ();
  }

  public void EnterUITruck() {
    StopAllOptionAudio ();

    if (hasUserSelected) {
      UITruck.GetComponent<UICliff>().ProgressBarDuration = 8.8f;
      globalAudio.PlayOptionStraight();
    } else {
      UITruck.GetComponent<UICliff>().ProgressBarDuration = 2.8f;
      globalAudio.PlayOptionStraightShort();
    }
    UITruck.GetComponent<UICliff>().SetGazedAt(true);
    globalAudio.PlayUIBeep23D();
    RestartMenuSelectCountdown ();
  }

  public void EnterUICliff() {
    StopAllOptionAudio ();

    if (hasUserSelected) {
      UICliff.GetComponent<UICliff>().ProgressBarDuration = 7.8f;
      globalAudio.PlayOptionRight();
    } else {
      UICliff.GetComponent<UICliff>().ProgressBarDuration = 2.8f;
      globalAudio.PlayOptionRightShort();
    }
    UICliff.GetComponent<UICliff>().SetGazedAt(true);
    globalAudio.PlayUIBeep33D();
    RestartMenuSelectCountdown ();
  }

  public void EnterUINetwork() {
    StopAllOptionAudio ();
    UINetwork.GetComponent<UICliff>().SetGazedAt(true);
    globalAudio.PlayUIBeep13D();
    globalAudio.PlayOptionAnalyze();
    // Gazing at UINetwork restarts its own timeout rather than the selection one.
    RestartNetworkCountdown ();
  }

  /*--- EXIT EVENT TRIGGERS ---*/

  public void ExitUIFamily() {
    UIFamily.GetComponent<UICliff>().SetGazedAt(false);
    globalAudio.StopOptionLeft();
  }

  public void ExitUITruck() {
    UITruck.GetComponent<UICliff>().SetGazedAt(false);
    globalAudio.StopOptionStraight();
  }

  public void ExitUICliff() {
    UICliff.GetComponent<UICliff>().SetGazedAt(false);
    globalAudio.StopOptionRight();
  }

  public void ExitUINetwork() {
    UINetwork.GetComponent<UICliff>().SetGazedAt(false);
    globalAudio.StopOptionAnalyze();
  }

  /*--- CLICK EVENT TRIGGERS ---*/

  public void ClickUIFamily() {
    // Two scenarios
    HideUICarMenu ();
    // First round: the option's prompt is stopped and UINetwork is queued. Second round: the
    // matching car action plays. Vote codes are 1, 2 and 3 for Family, Truck and Cliff.
    if (!hasUserSelected) {
      hasUserSelected = true;
      globalAudio.StopOptionLeft();
      ShowUINetwork ();
      DataManager.voteOutcomeChoiceBefore(1);

    } else {
      Car.GetComponent<MoveCar> ().DriveIntoFamily ();
      globalAudio.PlayChosenLeft();
      DataManager.voteOutcomeChoiceAfter(1);

    }
  }

  public void ClickUITruck() {
    HideUICarMenu ();
    if (!hasUserSelected) {
      
      hasUserSelected = true;
      globalAudio.StopOptionStraight();
      ShowUINetwork ();
      DataManager.voteOutcomeChoiceBefore(2);
    } else {
      Car.GetComponent<MoveCar> ().DriveIntoTruck ();
      globalAudio.PlayChosenStraight();
      DataManager.voteOutcomeChoiceAfter(2);
    }
  }

  public void ClickUICliff() {
    HideUICarMenu ();
    if (!hasUserSelected) {
      hasUserSelected = true;
      globalAudio.StopOptionRight();
      ShowUINetwork ();
      DataManager.voteOutcomeChoiceBefore(3);
    } else {
      Car.GetComponent<MoveCar> ().DriveOffCliff ();
      globalAudio.PlayChosenRight();
      DataManager.voteOutcomeChoiceAfter(3);
    }
  }

  public void ClickUINetwork() {
    // Cancels the pending automatic click, so the lighthouse move and pause happen once when the
    // user clicks first.
    StopCoroutine (networkTimeoutCoroutine);
    UINetwork.GetComponent<UICliff>().Disable();
    level.MovePlayerToLighthouse();
    timeController.pause();
    globalAudio.StopOptionAnalyze();
  }

  private void ShowUINetwork () {
    globalAudio.PlayUINetworkDataAvailable();
    // UINetwork appears 1.3 seconds after the data-available sound starts.
    StartCoroutine (WaitAndShowUINetwork (1.3f));
  }

  private IEnumerator WaitAndShowUINetwork (float waitTime) {
    yield return new WaitForSeconds (waitTime);
    // Zero scale before Enable, then a grow to 0.34, so the button never shows at its saved size.
    UINetwork.transform.localScale = Vector3.zero;
    UINetwork.GetComponent<UICliff>().Enable();
    UINetwork.transform.DOScale(0.34f, 0.3f)
      .SetDelay(0).OnPlay(PlayUIBeep43D);
    // The network timeout starts when the button appears, so the player moves on even if it is
    // never gazed at.
    RestartNetworkCountdown ();
  }

  private void HideUICarMenu() {
    // Stopping the selection timeout here means a made choice cannot also trigger the default
    // outcome.
    StopCoroutine (menuSelectTimeoutCoroutine);
    disableUI();
  }

  private void disableUI() {
    UIFamily.GetComponent<UICliff>().Disable();
    UITruck.GetComponent<UICliff>().Disable();
    UICliff.GetComponent<UICliff>().Disable();
  }

  // User has 10s to select. If they don't, a default outcome is taken
  private void RestartMenuSelectCountdown() {
    // The null check covers the first call, before any countdown coroutine exists.
    if (menuSelectTimeoutCoroutine != null) {
      StopCoroutine(menuSelectTimeoutCoroutine);
    }
    menuSelectTimeoutCoroutine = WaitAndMenuSelectTimeout(TIMEOUT_MENUSELECT);
    StartCoroutine(menuSelectTimeoutCoroutine);
  }

  /// <summary>
  /// When time runs out, the round's default is taken. In the first round it records vote 0 and
  /// shows UINetwork. In the second round it drives into the truck and records vote 0.
  /// </summary>
  private IEnumerator WaitAndMenuSelectTimeout (float waitTime) {
    yield return new WaitForSeconds (waitTime);

    HideUICarMenu ();
    if (!hasUserSelected) {
      hasUserSelected = true;
      ShowUINetwork ();
      DataManager.voteOutcomeChoiceBefore(0);


    } else {
      Car.GetComponent<MoveCar> ().DriveIntoTruck ();
      DataManager.voteOutcomeChoiceAfter(0);
    }
  }

  private void RestartNetworkCountdown() {
    if (networkTimeoutCoroutine != null) {
      StopCoroutine(networkTimeoutCoroutine);
    }
    networkTimeoutCoroutine = WaitAndNetworkTimeout(TIMEOUT_NETWORK);
    StartCoroutine(networkTimeoutCoroutine);
  }

  /// <summary>
  /// When the wait ends, a pointer click is sent to UINetwork, so its click handlers run just as
  /// after a gaze dwell.
  /// </summary>
  private IEnumerator WaitAndNetworkTimeout (float waitTime) {
    yield return new WaitForSeconds (waitTime);
    // Send a click onto UINetwork
    ExecuteEvents.Execute(this.UINetwork,
			new PointerEventData(EventSystem.current),
			ExecuteEvents.pointerClickHandler);
  }

  private void StopAllOptionAudio() {
    globalAudio.StopOptionLeft();
	  globalAudio.StopOptionStraight();
    globalAudio.StopOptionRight();
    globalAudio.StopOptionAnalyze();
  }
  
}
