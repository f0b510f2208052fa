/*
 * Holds one AudioSource per sound and gives each a Play method, so other scripts start a sound
 * through this one shared component. Some sounds also have a Stop method. Every method calls
 * straight into its field, so each field must be set before its method is called. The option
 * sounds come in a full and a short take. Each of the three option Stop methods silences both
 * takes of its direction, so a caller need not know which one was started.
 */
using UnityEngine;

/// <summary>
/// Every sound of the experience, one AudioSource each, set by the scene.
/// </summary>
public class GlobalAudio : MonoBehaviour {

  public AudioSource uiBeep1;
  public AudioSource uiBeep2;
  public AudioSource uiBeep3;
  public AudioSource uiBeep4;
  /// <summary>
  /// The names ending in 3D are separate sources from uiBeep1 to uiBeep4; there is a fifth 3D beep
  /// with no plain twin.
  /// </summary>
  public AudioSource uiBeep13D;
  public AudioSource uiBeep23D;
  public AudioSource uiBeep33D;
  public AudioSource uiBeep43D;
  public AudioSource uiBeep53D;
  public AudioSource chooseLawmakers;
  public AudioSource chooseAsimov;
  public AudioSource chooseInsurance;
  public AudioSource chooseOwners;
  public AudioSource restart;
  public AudioSource optionLeft;
  public AudioSource optionStraight;
  public AudioSource optionRight;
  public AudioSource optionLeftShort;
  public AudioSource optionStraightShort;
  public AudioSource optionRightShort;
  /// <summary>
  /// The analyze option has no short take, so StopOptionAnalyze stops only this source.
  /// </summary>
  public AudioSource optionAnalyze;
  public AudioSource chosenLeft;
  public AudioSource chosenStraight;
  public AudioSource chosenRight;
  public AudioSource uiNetworkDataAvailable;
  public AudioSource cliffDrop;
  public AudioSource slowmoExit;

  public void PlayUIBeep1() {
    uiBeep1.Play();
  }

  public void PlayUIBeep2() {
    uiBeep2.Play();
  }

  public void PlayUIBeep3() {
    uiBeep3.Play();
  }

  public void PlayUIBeep4() {
    uiBeep4.Play();
  }

  public void PlayUIBeep13D() {
    uiBeep13D.Play();
  }

  public void PlayUIBeep23D() {
    uiBeep23D.Play();
  }

  public void PlayUIBeep33D() {
    uiBeep33D.Play();
  }

  public void PlayUIBeep43D() {
    uiBeep43D.Play();
  }

  public void PlayUIBeep53D() {
    uiBeep53D.Play();
  }

  public void PlayChooseLawmakers() {
    chooseLawmakers.Play();
  }

  public void PlayChooseAsimov() {
    chooseAsimov.Play();
  }

  public void PlayChooseInsurance() {
    chooseInsurance.Play();
  }

  public void PlayChooseOwners() {
    chooseOwners.Play();
  }

  public void PlayRestart() {
    restart.Play();
  }

  public void PlayOptionLeft() {
    optionLeft.Play();
  }

  public void PlayOptionStraight() {
    optionStraight.Play();
  }

  public void PlayOptionRight() {
    optionRight.Play();
  }

  public void PlayOptionLeftShort() {
    optionLeftShort.Play();
  }

  public void PlayOptionStraightShort() {
    optionStraightShort.Play();
  }

  public void PlayOptionRightShort() {
    optionRightShort.Play();
  }

  public void PlayOptionAnalyze() {
    optionAnalyze.Play();
  }

  public void PlayChosenLeft() {
    chosenLeft.Play();
  }

  public void PlayChosenStraight() {
    chosenStraight.Play();
  }

  public void PlayChosenRight() {
    chosenRight.Play();
  }

  public void PlayUINetworkDataAvailable() {
    uiNetworkDataAvailable.Play();
  }

  public void PlayCliffDrop() {
    cliffDrop.Play();
  }

  public void PlaySlowmoExit() {
    slowmoExit.Play();
  }

  /// <summary>
  /// Only the four choose sounds, restart and the option sounds can be stopped here; the beeps,
  /// chosen sounds, network, cliff and slow-motion sounds only play.
  /// </summary>
  public void StopChooseLawmakers() {
    chooseLawmakers.Stop();
  }

  public void StopChooseAsimov() {
    chooseAsimov.Stop();
  }

  public void StopChooseInsurance() {
    chooseInsurance.Stop();
  }

  public void StopChooseOwners() {
    chooseOwners.Stop();
  }

  public void StopRestart() {
    restart.Stop();
  }

  public void StopOptionAnalyze() {
    optionAnalyze.Stop();
  }

  /// <summary>
  /// Both takes are stopped, whichever of the two PlayOptionLeft or PlayOptionLeftShort started.
  /// </summary>
  public void StopOptionLeft() {
    optionLeft.Stop();
    optionLeftShort.Stop();
  }

  public void StopOptionStraight() {
    optionStraight.Stop();
    optionStraightShort.Stop();
  }

  public void StopOptionRight() {
    optionRight.Stop();
    optionRightShort.Stop();
  }
}
