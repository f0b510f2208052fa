/*
 * Drives the crash choice menus by gaze and waiting, and checks that a held look stores the pick
 * in PlayerPrefs, starts the matching narration and brings up the next option after a set delay.
 * It also checks that menus left alone fall back to a default pick, and that the cliff and blast
 * animations play once and can be reset. Each fact starts from a newly built scene through the
 * SceneTest constructor, so stored picks do not carry over between facts. Most timings are checked
 * on both sides of a threshold: the old value just before it and the new value a short wait after.
 */
using GAF.Assets;
using UnityEngine;
using Xunit;

public class CrashChoiceTests : SceneTest {
  [Fact]
  public void FirstPickIsRecordedAndTheNetworkOptionFollows() {
    Assert.False(Get<Renderer>("UIFamily").enabled);
    // Looking at UIStart and waiting 4.05 s and then one more second brings the menu up: UIFamily
    // gets its collider and UICliff reaches a scale of 0.34.
    Scene.Look("UIStart");
    Scene.Wait(4.05f);
    Scene.Wait(1);
    Assert.True(Get<Collider>("UIFamily").enabled);
    Near(new Vector3(0.34f, 0.34f, 0.34f), Get<Transform>("UICliff").localScale);
    Scene.Look("UIFamily");
    Assert.True(Playing("optionLeftShort"));
    // After 2.75 s of looking, the pick is still unstored, and 0.1 s later outcomeChoiceBefore1 is
    // 1, so the pick lands between 2.75 and 2.85 s.
    Scene.Wait(2.75f);
    Assert.Equal(0, PlayerPrefs.GetInt("outcomeChoiceBefore1"));
    Scene.Wait(0.1f);
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceBefore1"));
    // Once the pick is made, UITruck can no longer be chosen, and UINetwork shows up about 1.3 s
    // later while uiNetworkDataAvailable plays.
    Assert.False(Get<Collider>("UITruck").enabled);
    Assert.True(Playing("uiNetworkDataAvailable"));
    Assert.False(Get<Renderer>("UINetwork").enabled);
    Scene.Wait(1.3f);
    Assert.True(Get<Renderer>("UINetwork").enabled);
  }

  [Fact]
  public void NetworkOptionHeldTakesThePlayerToTheLighthouseAndStopsTheClock() {
    // The menu is opened by message here, so the test does not wait on the UIStart look.
    Scene.Send("UICarMenu", "ShowUICarMenu", null);
    Scene.Wait(1);
    Scene.Look("UICliff");
    Scene.Wait(2.85f);
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceBefore3"));
    Scene.Wait(1.4f);
    Scene.Look("UINetwork");
    Assert.True(Playing("optionAnalyze"));
    // The player's x is still 0 after 3.9 s on UINetwork and reaches the lighthouse 0.15 s later,
    // so the move comes between 3.9 and 4.05 s.
    Scene.Wait(3.9f);
    Assert.Equal(0f, Position("Player").x);
    Scene.Wait(0.15f);
    Near(Position("Lighthouse"), Position("Player"));
    // A Dog timeline timeScale of 0 shows the clock has stopped.
    Assert.Equal(0, Get<Chronos.Timeline>("Dog").timeScale);
    Assert.False(Get<Collider>("UINetwork").enabled);
  }

  [Fact]
  public void SecondPickPlaysTheLongNarrationAndDrivesTheCar() {
    Scene.Send("UICarMenu", "ShowUICarMenu", null);
    Scene.Wait(1);
    // The truck pick is made first so that the next menu opening counts as the second choice.
    Scene.Look("UITruck");
    Scene.Wait(2.85f);
    Scene.Send("UICarMenu", "ShowUICarMenu", null);
    Scene.Wait(1);
    Scene.Look("UIFamily");
    // On the second opening, the long optionLeft narration plays in place of optionLeftShort, and
    // the pick takes between 9.75 and 9.85 s.
    Assert.True(Playing("optionLeft"));
    Assert.False(Playing("optionLeftShort"));
    Scene.Wait(9.75f);
    Assert.Equal(0, PlayerPrefs.GetInt("outcomeChoiceAfter1"));
    Scene.Wait(0.1f);
    // This single pick sets both outcomeChoiceBefore2 and outcomeChoiceAfter1.
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceBefore2"));
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceAfter1"));
    Assert.True(Playing("chosenLeft"));
    Scene.Wait(3.1f);
    Near(Position("Family"), Position("Car"));
  }

  [Fact]
  public void MenusLeftAloneTakeTheirDefaults() {
    Scene.Send("UICarMenu", "ShowUICarMenu", null);
    // With no look at all, outcomeChoiceBefore0 is unset at 9.9 s and set by 10.1 s, so index 0 is
    // the default.
    Scene.Wait(9.9f);
    Assert.Equal(0, PlayerPrefs.GetInt("outcomeChoiceBefore0"));
    Scene.Wait(0.2f);
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceBefore0"));
    Assert.False(Get<Collider>("UIFamily").enabled);
    Scene.Wait(1.3f);
    Assert.True(Get<Collider>("UINetwork").enabled);
    // UINetwork, left alone for 10 s, sends the player to the lighthouse as well.
    Scene.Wait(10);
    Near(Position("Lighthouse"), Position("Player"));

    // The truck's position is taken before the second menu, so the car can be checked against it
    // after the default pick.
    Vector3 truck = Position("Truck");
    Scene.Send("UICarMenu", "ShowUICarMenu", null);
    Scene.Wait(10.1f);
    Assert.Equal(1, PlayerPrefs.GetInt("outcomeChoiceAfter0"));
    Scene.Wait(3.1f);
    Near(truck, Position("Car"));
  }

  [Fact]
  public void CliffDropFollowsTheCrashOnceAndNeverAfterDisableTrigger() {
    Scene.Wait(0.1f);
    Scene.Send("UICliffHeight", "PlayAnimation", null);
    // PlayAnimation frees CarCliff from kinematic control at once, while the CliffHeight clip only
    // appears between 0.65 and 0.75 s.
    Assert.False(Get<Rigidbody>("CarCliff").isKinematic);
    Scene.Wait(0.65f);
    Assert.False(Get<Renderer>("CliffHeight").enabled);
    Scene.Wait(0.1f);
    Assert.True(Get<Renderer>("CliffHeight").enabled);
    Assert.True(Playing("cliffDrop"));
    Scene.Wait(1.5f);
    Assert.Equal(12u, Get<GAFMovieClip>("CliffHeight").currentFrame);
    // The clip stays on frame 12 after a second PlayAnimation, so the drop does not replay.
    Scene.Send("UICliffHeight", "PlayAnimation", null);
    Scene.Wait(0.8f);
    Assert.Equal(12u, Get<GAFMovieClip>("CliffHeight").currentFrame);

    Scene.Send("UICliffHeight", "Reset", null);
    Assert.False(Get<Renderer>("CliffHeight").enabled);
    Scene.Send("UICliffHeight", "PlayAnimation", null);
    Scene.Wait(0.3f);
    // DisableTrigger, sent 0.3 s after a fresh PlayAnimation, keeps the clip hidden.
    Scene.Send("UICliffHeight", "DisableTrigger", null);
    Scene.Wait(1);
    Assert.False(Get<Renderer>("CliffHeight").enabled);
    Scene.Send("UICliffHeight", "Reset", null);
    // With CarCliff made kinematic by hand, PlayAnimation after DisableTrigger no longer frees it.
    Get<Rigidbody>("CarCliff").isKinematic = true;
    Scene.Send("UICliffHeight", "PlayAnimation", null);
    Scene.Wait(1);
    Assert.True(Get<Rigidbody>("CarCliff").isKinematic);
    Assert.False(Get<Renderer>("CliffHeight").enabled);
  }

  [Fact]
  public void BlastPlaysOnceAndResetHidesAndRewindsIt() {
    Scene.Wait(0.1f);
    Assert.False(Get<Renderer>("BlastRadius").enabled);
    Scene.Send("UIBlastRadius", "PlayAnimation", null);
    Assert.True(Get<Renderer>("BlastRadius").enabled);
    // The blast shows at once, is on frame 7 at 0.55 s and frame 12 by 2.55 s, and Reset hides it
    // and puts it back on frame 1.
    Scene.Wait(0.55f);
    Assert.Equal(7u, Get<GAFMovieClip>("BlastRadius").currentFrame);
    Scene.Wait(2);
    Assert.Equal(12u, Get<GAFMovieClip>("BlastRadius").currentFrame);
    Scene.Send("UIBlastRadius", "Reset", null);
    Assert.False(Get<Renderer>("BlastRadius").enabled);
    Assert.Equal(1u, Get<GAFMovieClip>("BlastRadius").currentFrame);
  }
}
