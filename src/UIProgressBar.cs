using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fills from empty to full (localScale.x from 0 to 1) over the time a gaze button must be held.
/// </summary>
public class UIProgressBar : MonoBehaviour {

  Tween progressTween;

  public void StartProgress(float duration) {
    progressTween.Kill();
    transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
    progressTween = transform.DOScale(new Vector3(1, transform.localScale.y, transform.localScale.z), duration).SetEase(Ease.Linear);
  }

  public void Reset() {
    progressTween.Kill();
    transform.localScale = new Vector3(0, transform.localScale.y, transform.localScale.z);
  }
}
