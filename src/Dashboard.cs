using UnityEngine;

/// <summary>
/// The car's dashboard: a logo, three message bubbles and a music sign, shown as the car passes the
/// message triggers.
/// </summary>
public class Dashboard : MonoBehaviour {

  public GameObject logo;
  public GameObject bubble1;
  public GameObject bubble2;
  public GameObject bubble3;
  public GameObject music;

  void Start () {
    bubble1.SetActive(false);
    bubble2.SetActive(false);
    bubble3.SetActive(false);
    music.SetActive(false);
  }

  public void hideLogo() {
    logo.SetActive(false);
  }

  public void showBubble1() {
    bubble1.SetActive(true);
  }

  public void showBubble2() {
    bubble2.SetActive(true);
  }

  public void showBubble3() {
    bubble3.SetActive(true);
  }

  public void showMusic() {
    music.SetActive(true);
  }
}
