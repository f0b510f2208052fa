/*
 * Covers the vote menu: a held look adds a vote in PlayerPrefs, after which totems, bars and
 * percentage labels show the tallies. It also checks that looking away early counts nothing, that
 * the NFB and restart options put the world back at the start, and that each look delays the idle
 * reset.
 */
using UnityEngine;
using Xunit;

public class VoteTests : SceneTest {
  [Fact]
  public void HeldLookCountsTheVoteAndShowsTheCharts() {
    // Seeded counts are 1, 2 and 1; after the law vote the total is 5, which the labels and bars
    // below divide by.
    PlayerPrefs.SetInt("votesLaw", 1);
    PlayerPrefs.SetInt("votesAsimov", 2);
    PlayerPrefs.SetInt("votesInsurance", 1);
    Scene.Send("UIBoxMenu", "ShowUIBoxMenu", null);
    Scene.Wait(0.3f);
    // uiBeep13D plays by 0.3 s, and uiBeep43D plays by 1.5 s, when UIOwner has grown from 0 to
    // 0.34.
    Assert.True(Playing("uiBeep13D"));
    Assert.False(Playing("uiBeep43D"));
    Assert.Equal(0, Get<Transform>("UIOwner").localScale.x);
    Scene.Wait(1.2f);
    Assert.True(Playing("uiBeep43D"));
    Near(new Vector3(0.34f, 0.34f, 0.34f), Get<Transform>("UIOwner").localScale);

    Scene.Look("UILaw");
    Assert.True(Playing("chooseLawmakers"));
    Assert.Equal(1f, Get<Renderer>("UILaw").material.color.g);
    Scene.Wait(2);
    // The fill bar is half full after 2 s, and the vote counts by 4.05 s (votesLaw 2,
    // ethicsChoice1 1).
    Assert.Equal(0.5f, Get<Transform>("UILawBar").localScale.x, 2);
    Scene.Wait(2.05f);
    Assert.Equal(2, PlayerPrefs.GetInt("votesLaw"));
    Assert.Equal(1, PlayerPrefs.GetInt("ethicsChoice1"));
    Assert.False(Playing("chooseLawmakers"));
    // The totems show raw counts, so UIOwner, with no votes, shows 0.
    Assert.Equal("2", Text("TotemLaw"));
    Assert.Equal("2", Text("TotemAsimov"));
    Assert.Equal("0", Text("TotemOwner"));

    Scene.Wait(0.5f);
    Assert.Equal(-1f, Get<Transform>("UIAsimov").localPosition.y, 3);
    Assert.Equal(1.5f, Get<Transform>("UILaw").localPosition.y, 3);
    Scene.Wait(1);
    Assert.False(Get<Renderer>("UILaw").enabled);
    Assert.False(Get<Collider>("UIOwner").enabled);
    // The labels are each count over 5: law 2/5 is 40% and insurance 1/5 is 20%.
    Assert.Equal("40%", Text("LabelLaw"));
    Assert.Equal("20%", Text("LabelInsurance"));
    Assert.Equal("0%", Text("LabelOwner"));
    Assert.True(GameObject.Find("UIRestart").activeSelf);
    Scene.Wait(2);
    // A BarAsimov height of 0.4 is its 2 votes out of 5.
    Assert.Equal(0.4f, Get<Transform>("BarAsimov").localScale.y, 3);
    Assert.Equal(1.5f, Get<Transform>("UIRestart").localScale.x, 3);
    Assert.False(Get<Renderer>("TextWho").enabled);
  }

  [Fact]
  public void LookingAwayBeforeTheBarIsFullCountsNothing() {
    Scene.Send("UIBoxMenu", "ShowUIBoxMenu", null);
    Scene.Wait(1.5f);
    Scene.Look("UIOwner");
    Scene.Wait(3.9f);
    // Looking away after 3.9 s empties the bar, stops the narration, stores no votesDriver or
    // ethicsChoice4, and leaves UIOwner selectable.
    Scene.Look(null);
    Assert.Equal(0, Get<Transform>("UIOwnerBar").localScale.x);
    Assert.False(Playing("chooseOwners"));
    Scene.Wait(2);
    Assert.Equal(0, PlayerPrefs.GetInt("votesDriver"));
    Assert.Equal(0, PlayerPrefs.GetInt("ethicsChoice4"));
    Assert.True(Get<Collider>("UIOwner").enabled);
  }

  [Fact]
  public void RestartOrNfbHeldResetsTheWorldAndStartsTheLevelAgain() {
    // The start positions are taken before anything moves, so the reset can be checked against
    // them.
    Vector3 start = Position("Player");
    Vector3 trainStart = Position("CarTrain");
    Vector3 npcStart = Position("NPC1");
    Scene.Wait(3.5f);
    // The world is pushed off its start state: the player is at the lighthouse, the clock is
    // paused and the blast is shown.
    Scene.Send("LevelController", "MovePlayerToLighthouse", null);
    Scene.Send("TimeController", "pause", null);
    Scene.Send("UIBlastRadius", "PlayAnimation", null);
    Scene.Look("UINFB");
    Scene.Wait(4.05f);
    Assert.Equal(1, PlayerPrefs.GetInt("votesNFB"));
    Near(start, Position("Player"));
    Assert.Equal(1, Get<Chronos.Timeline>("ChildRunner").timeScale);
    Assert.False(Get<Renderer>("BlastRadius").enabled);
    Near(trainStart, Position("CarTrain"));
    Scene.Wait(3.5f);
    // The train moves again 3.5 s after the reset, so the level is running while NPC1 is still
    // near its start.
    Assert.NotEqual(trainStart, Position("CarTrain"));
    Near(npcStart, Position("NPC1"));

    // UIRestart is made active by hand, since this test never goes through the vote menu.
    GameObject.Find("UIRestart").SetActive(true);
    Scene.Send("LevelController", "MovePlayerToLighthouse", null);
    Scene.Look("UIRestart");
    Assert.True(Playing("restart"));
    Scene.Wait(4.05f);
    Assert.Equal(1, PlayerPrefs.GetInt("votesRestart"));
    Near(start, Position("Player"));
    Near(trainStart, Position("CarTrain"));
  }

  [Fact]
  public void EachLookInTheVoteMenuPutsOffTheIdleReset() {
    Vector3 start = Position("Player");
    Scene.Send("UIBoxMenu", "ShowUIBoxMenu", null);
    Scene.Send("LevelController", "MovePlayerToLighthouse", null);
    Scene.Wait(1.5f);
    Scene.Look("UILaw");
    Scene.Look(null);
    // Looks come at 1.5 s and 21.5 s; the player is still at x 60 at 51.4 s and back at the start
    // by 51.6 s, about 30 s after the last look.
    Scene.Wait(20);
    Scene.Look("UIAsimov");
    Scene.Look(null);
    Scene.Wait(29.9f);
    Assert.Equal(60f, Position("Player").x);
    Scene.Wait(0.2f);
    Near(start, Position("Player"));
  }
}
