using UnityEngine;

/// <summary>
/// Four totems, in the menu's order (Law, Asimov, Insurance, Owner), each showing its option's votes.
/// </summary>
public class DataTotems : MonoBehaviour {

  public GameObject[] totems;

  string[] voteKeys = { "votesLaw", "votesAsimov", "votesInsurance", "votesDriver" };

  public void UpdateVotes() {
    for (int i = 0; i < voteKeys.Length; i++) {
      totems[i].GetComponent<TextMesh>().text = PlayerPrefs.GetInt(voteKeys[i]).ToString();
    }
  }
}
