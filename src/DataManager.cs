using UnityEngine;

/// <summary>
/// Tallies each choice a visitor makes in PlayerPrefs, one key per kind and choice, saved at once.
/// </summary>
public static class DataManager {

  public static void voteEthicsChoice(int choice) {
    vote("ethicsChoice" + choice);
  }

  public static void voteOutcomeChoiceBefore(int choice) {
    vote("outcomeChoiceBefore" + choice);
  }

  public static void voteOutcomeChoiceAfter(int choice) {
    vote("outcomeChoiceAfter" + choice);
  }

  static void vote(string key) {
    PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
    PlayerPrefs.Save();
  }
}
