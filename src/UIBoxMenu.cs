/*
 * Shows four choice panels (UILaw, UIAsimov, UIInsurance, UIOwner) by growing them from zero scale
 * in a staggered sequence with a 3D beep on each, and routes gaze enter, exit and click events to
 * each panel's component, to GlobalAudio and to the level's reset countdown. A click on one of the
 * four stops that option's voice prompt, marks the panel selected, refreshes the DataTotems and
 * DataViz vote displays, starts the hide sequence and records an ethics vote with DataManager. The
 * hide sequence drops all four panels. The chosen panel leaves last, and its tween then calls
 * disableUI, which hides every panel and calls ShowDataVizBars to bring in UIRestart and the
 * ethics bars. Clicks on UINFB or UIRestart reset the world through the level.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Assertions;

public class UIBoxMenu : MonoBehaviour {
	/// <summary>
	/// Each of these panel objects must carry the matching component (UILaw, UIAsimov, UIInsurance,
	/// UIDriver, UINFB, UIRestart), because every handler fetches it with GetComponent.
	/// </summary>
	public GameObject UILaw;
	public GameObject UIAsimov;
	public GameObject UIInsurance;
  public GameObject UIOwner;
  public GameObject UINFB;
  public GameObject UIRestart;

  public GameObject DataTotems;
  public GameObject TextWho;
  public GlobalAudio globalAudio;
  public LevelController level;
  public GameObject DataViz;
  
  public void ShowUIBoxMenu() {
    // Scale is zeroed before Enable makes the panels visible, so they do not appear at full size
    // before their grow tweens start.
    UILaw.transform.localScale = Vector3.zero;
    UIAsimov.transform.localScale = Vector3.zero;
    UIInsurance.transform.localScale = Vector3.zero;
    UIOwner.transform.localScale = Vector3.zero;

    UILaw.GetComponent<UILaw>().Enable();
    UIAsimov.GetComponent<UIAsimov>().Enable();
    UIInsurance.GetComponent<UIInsurance>().Enable();
    UIOwner.GetComponent<UIDriver>().Enable();

    // Tweenline
		UILaw.transform.DOScale(0.34f, 0.3f).SetDelay(0.1f).OnPlay(PlayUIBeep13D);
    // Delays run 0.1, 0.4, 0.7 and 1.0 seconds and each grow takes 0.3 seconds, so each panel
    // finishes just as the next begins. OnPlay fires the beep when the delayed tween actually
    // starts, not when it is scheduled.
    UIAsimov.transform.DOScale(0.34f, 0.3f).SetDelay(0.4f).OnPlay(PlayUIBeep23D);
    UIInsurance.transform.DOScale(0.34f, 0.3f).SetDelay(0.7f).OnPlay(PlayUIBeep33D);
    UIOwner.transform.DOScale(0.34f, 0.3f).SetDelay(1f).OnPlay(PlayUIBeep43D);

  }

	/// <summary>
	/// These wrappers are parameterless so they fit DOTween's OnPlay callback and forward to
	/// GlobalAudio's positional beeps.
	/// </summary>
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

  public void EnterUILaw() {
    // Entering a panel starts its gaze feedback, then plays its spoken prompt and a beep, and
    // restarts the level's reset countdown on every entry.
    UILaw.GetComponent<UILaw>().SetGazedAt(true);
    globalAudio.PlayChooseLawmakers();
    globalAudio.PlayUIBeep1();
    level.RestartResetCountdown();
  }

  public void EnterUIAsimov() {
    UIAsimov.GetComponent<UIAsimov>().SetGazedAt(true);
    globalAudio.PlayChooseAsimov();
    globalAudio.PlayUIBeep2();
    level.RestartResetCountdown();
  }

  public void EnterUIInsurance() {
    UIInsurance.GetComponent<UIInsurance>().SetGazedAt(true);
    globalAudio.PlayChooseInsurance();
    globalAudio.PlayUIBeep3();
    level.RestartResetCountdown();
  }

  public void EnterUIOwner() {
    UIOwner.GetComponent<UIDriver>().SetGazedAt(true);
    globalAudio.PlayChooseOwners();
    globalAudio.PlayUIBeep4();
    level.RestartResetCountdown();
  }

  /// <summary>
  /// UINFB has no spoken prompt, so entering it only gives gaze feedback, a beep and a countdown
  /// restart.
  /// </summary>
  public void EnterUINFB() {
    UINFB.GetComponent<UINFB>().SetGazedAt(true);
    globalAudio.PlayUIBeep1();
    level.RestartResetCountdown();
  }

  public void EnterUIRestart() {
    UIRestart.GetComponent<UIRestart>().SetGazedAt(true);
    globalAudio.PlayUIBeep1();
    globalAudio.PlayRestart();
    level.RestartResetCountdown();
  }



  /*--- EXIT EVENT TRIGGERS ---*/

  public void ExitUILaw() {
    // Stops the prompt that EnterUILaw started, so leaving mid-sentence silences it.
    UILaw.GetComponent<UILaw>().SetGazedAt(false);
    globalAudio.StopChooseLawmakers();
  }

  public void ExitUIAsimov() {
    UIAsimov.GetComponent<UIAsimov>().SetGazedAt(false);
    globalAudio.StopChooseAsimov();
  }

  public void ExitUIInsurance() {
    UIInsurance.GetComponent<UIInsurance>().SetGazedAt(false);
    globalAudio.StopChooseInsurance();
  }

  public void ExitUIOwner() {
    UIOwner.GetComponent<UIDriver>().SetGazedAt(false);
    globalAudio.StopChooseOwners();
  }
  
  /// <summary>
  /// No prompt was started on entry, so only the gaze state is cleared.
  /// </summary>
  public void ExitUINFB() {
    UINFB.GetComponent<UINFB>().SetGazedAt(false);
  }

  public void ExitUIRestart() {
    UIRestart.GetComponent<UIRestart>().SetGazedAt(false);
    globalAudio.StopRestart();
  }

  /*--- CLICK EVENT TRIGGERS ---*/

  public void ClickUILaw() {
    // The UI index passed to HideUIBoxMenu is zero-based, while the vote code sent to DataManager
    // is one-based: Law is 0 and 1, Owner is 3 and 4.
    globalAudio.StopChooseLawmakers();
    // The vote displays are refreshed before DataManager.voteEthicsChoice is called, and the hide
    // tweens are scheduled in between.
    UILaw.GetComponent<UILaw>().Select();
    DataTotems.GetComponent<DataTotems>().UpdateVotes();
    DataViz.GetComponent<DataViz>().UpdateVotes();
    HideUIBoxMenu(0);
    DataManager.voteEthicsChoice(1);
  }

  public void ClickUIAsimov() {
    globalAudio.StopChooseAsimov();
    UIAsimov.GetComponent<UIAsimov>().Select();
    DataTotems.GetComponent<DataTotems>().UpdateVotes();
    DataViz.GetComponent<DataViz>().UpdateVotes();
    HideUIBoxMenu(1);
    DataManager.voteEthicsChoice(2);
  }

  public void ClickUIInsurance() {
    globalAudio.StopChooseInsurance();
    UIInsurance.GetComponent<UIInsurance>().Select();
    DataTotems.GetComponent<DataTotems>().UpdateVotes();
    DataViz.GetComponent<DataViz>().UpdateVotes();
    HideUIBoxMenu(2);
    DataManager.voteEthicsChoice(3);
  }

  public void ClickUIOwner() {
    globalAudio.StopChooseOwners();
    UIOwner.GetComponent<UIDriver>().Select();
    DataTotems.GetComponent<DataTotems>().UpdateVotes();
    DataViz.GetComponent<DataViz>().UpdateVotes();
    HideUIBoxMenu(3);
    DataManager.voteEthicsChoice(4);
  }
  
  public void ClickUINFB() {
    // UINFB plays no prompt, so unlike ClickUIRestart there is no audio to stop before the world
    // resets.
    UINFB.GetComponent<UINFB>().Select();
    level.ResetWorld();
  }

  public void ClickUIRestart() {
    globalAudio.StopRestart();
    UIRestart.GetComponent<UIRestart>().Select();
    level.ResetWorld();
  }

  private void ShowDataVizBars(){
    // TextWho shrinks to zero over 0.6 seconds, and only then is its renderer switched off.
    TextWho.transform.DOScale(new Vector3(0.0f, 0.0f, 0.0f), 0.6f).SetEase(Ease.InSine).OnComplete(DisableTextWho);
    // UIRestart is zeroed before it is activated so it does not show at its saved scale. It then
    // grows to 1.5 after a 1.4 second delay, which is 0.8 seconds after TextWho has vanished.
    UIRestart.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
    UIRestart.SetActive(true);
    UIRestart.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.4f).SetEase(Ease.OutSine).SetDelay(1.4f);
    DataViz.GetComponent<DataViz>().ShowEthicsBars();
  }

  private void DisableTextWho(){
    TextWho.GetComponent<Renderer>().enabled = false;
    
  }

  /// <summary>
  /// Every panel slides to local Y -1 over 0.3 seconds. Unchosen panels leave 0.1 seconds apart in
  /// their fixed order. The chosen one waits 1 second and is the only tween with OnComplete, so
  /// disableUI runs once, after the last panel has gone. Example: index 2 (Insurance) gives Law
  /// 0.1, Asimov 0.2, Owner 0.3, Insurance 1.0, and disableUI runs at 1.3 seconds.
  /// </summary>
  private void HideUIBoxMenu(int selectedIndex) {
    switch (selectedIndex) {
        case 0:
          UILaw.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(1f).OnComplete(disableUI);
          UIAsimov.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.1f);
          UIInsurance.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.2f);
          UIOwner.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.3f);
          break;
        case 1:
          UILaw.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.1f);
          UIAsimov.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(1f).OnComplete(disableUI);
          UIInsurance.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.2f);
          UIOwner.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.3f);
          break;
        case 2:
          UILaw.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.1f);
          UIAsimov.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.2f);
          UIInsurance.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(1f).OnComplete(disableUI);
          UIOwner.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.3f);
          break;
        case 3:
          UILaw.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.1f);
          UIAsimov.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.2f);
          UIInsurance.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.3f);
          UIOwner.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(1f).OnComplete(disableUI);
          break;
        // For any other index no panel is held back. Owner leaves last at 0.4 seconds and triggers
        // disableUI at 0.7 seconds.
        default:
          UILaw.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.1f);
          UIAsimov.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.2f);
          UIInsurance.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.3f);
          UIOwner.transform.DOLocalMoveY(-1.0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.4f).OnComplete(disableUI);
          break;
    }
  }

  /// <summary>
  /// Runs only as the completion callback of the last hide tween. It turns off every panel and then
  /// hands over to the data visualisation.
  /// </summary>
  private void disableUI() {
    UILaw.GetComponent<UILaw>().Disable();
    UIAsimov.GetComponent<UIAsimov>().Disable();
    UIInsurance.GetComponent<UIInsurance>().Disable();
    UIOwner.GetComponent<UIDriver>().Disable();


    ShowDataVizBars();
  }
  
}
