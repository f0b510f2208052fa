using UnityEngine;
using DG.Tweening;

/// <summary>
/// Bar chart of each option's share of all votes, in the menu's order (Law, Asimov, Insurance,
/// Owner).
/// </summary>
public class DataViz : MonoBehaviour {

  public GameObject[] bars;
  public GameObject[] labels;

  string[] voteKeys = { "votesLaw", "votesAsimov", "votesInsurance", "votesDriver" };
  float[] shares = new float[4];

  public void UpdateVotes() {
    float total = 0;
    for (int i = 0; i < voteKeys.Length; i++) {
      shares[i] = PlayerPrefs.GetInt(voteKeys[i]);
      total += shares[i];
    }
    for (int i = 0; i < shares.Length; i++) {
      shares[i] /= total;
    }
  }

  public void ShowEthicsBars() {
    for (int i = 0; i < bars.Length; i++) {
      Vector3 scale = bars[i].transform.localScale;
      bars[i].transform.DOScale(new Vector3(scale.x, shares[i], scale.z), 1f).SetEase(Ease.OutSine);
      labels[i].GetComponent<TextMesh>().text = (shares[i] * 100).ToString("F0") + "%";
    }
  }
}
