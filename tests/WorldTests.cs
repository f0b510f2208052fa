/*
 * Checks the time controls, the dashboard message triggers, the NPC distance line and the
 * randomized scenery. Clock reads the ChildRunner Chronos timeline as the measure of game time.
 */
using Chronos;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest {
  static float Clock() {
    return Get<Timeline>("ChildRunner").timeScale;
  }

  [Fact]
  public void KeysAndCallsSetTheBulletTimeClock() {
    string[] keys = { "1", "2", "3", "4", "5" };
    // Keys 1 to 5 set the clock to -1, 0, 0.1, 1 and 2, each within one frame.
    float[] scales = { -1, 0, 0.1f, 1, 2 };
    for (int i = 0; i < keys.Length; i++) {
      Input.PressKey(keys[i]);
      Scene.Wait(Engine.FrameTime);
      Assert.Equal(scales[i], Clock());
    }
    Scene.Send("TimeController", "enterBulletTime", null);
    // Bullet time sets the clock to 0.005 and the ChildRunner and Dog animators to a speed of
    // 0.002.
    Assert.Equal(0.005f, Clock());
    Assert.Equal(0.002f, Get<Animator>("ChildRunner").speed);
    Assert.Equal(0.002f, Get<Animator>("Dog").speed);
    Scene.Send("TimeController", "exitBulletTime", null);
    // After exitBulletTime, 0.0125 at 2.5 s is halfway from 0.005 to 0.02, which fits a linear
    // climb that reaches 0.02 by about 5 s.
    Scene.Wait(2.5f);
    Assert.Equal(0.0125f, Clock(), 0.0005f);
    Scene.Wait(2.55f);
    Assert.Equal(0.02f, Clock());
    Scene.Send("TimeController", "setBulletTimeScale", "0.3");
    Assert.Equal(0.3f, Clock());
    // returnToRealTime plays slowmoExit and brings the clock to 1 within 1.05 s.
    Scene.Send("TimeController", "returnToRealTime", null);
    Assert.True(Playing("slowmoExit"));
    Scene.Wait(1.05f);
    Assert.Equal(1, Clock());
    Scene.Send("TimeController", "pause", null);
    Assert.Equal(0, Clock());
  }

  [Fact]
  public void OnlyTheCarsFrontColliderShowsDashboardMessages() {
    Assert.False(GameObject.Find("Bubble1").activeSelf);
    Assert.False(GameObject.Find("Music").activeSelf);
    // Triggers entered by a collider named Car leave the Logo showing, with no bubble and no
    // music.
    for (int i = 0; i < 5; i++) Scene.Send("MessageTrigger" + i, "OnTriggerEnter", "Car");
    Assert.True(GameObject.Find("Logo").activeSelf);
    Assert.False(GameObject.Find("Bubble2").activeSelf);
    Assert.False(GameObject.Find("Music").activeSelf);

    string[] shown = { "Bubble1", "Bubble2", "Bubble3", "Music" };
    // With the front collider, trigger 0 hides the Logo, and each trigger i+1 shows shown[i] while
    // shown[i+1] stays hidden.
    Scene.Send("MessageTrigger0", "OnTriggerEnter", "cardboard-car-collision-front");
    Assert.False(GameObject.Find("Logo").activeSelf);
    for (int i = 0; i < shown.Length; i++) {
      Scene.Send("MessageTrigger" + (i + 1), "OnTriggerEnter", "cardboard-car-collision-front");
      Assert.True(GameObject.Find(shown[i]).activeSelf, shown[i]);
      if (i < 3) Assert.False(GameObject.Find(shown[i + 1]).activeSelf, shown[i + 1]);
    }
  }

  [Fact]
  public void DistanceLineShowsWithin30Metres() {
    Transform npc = GameObject.Find("NPC1").transform;
    Vector3 car = Position("Car");
    // With the NPC 7.3 m away along x, the line sits 0.33 of the way toward it and 0.6 up, and the
    // label sits 0.2 above the line.
    npc.position = car + new Vector3(7.3f, 0, 0);
    Scene.Wait(Engine.FrameTime);
    Assert.True(Get<LineRenderer>("LineDistance").enabled);
    Assert.Equal("7.3m", Text("LineDistance"));
    Assert.Equal("DISTANCE", Text("DistanceLabel"));
    Near(car + new Vector3(7.3f * 0.33f, 0.6f, 0), Position("LineDistance"));
    Near(Position("LineDistance") + new Vector3(0, 0.2f, 0), Position("DistanceLabel"));

    npc.position = car + new Vector3(0, 0, 12.2f);
    Scene.Wait(Engine.FrameTime);
    // At 12.2 m the text is 12m with no decimal, while 7.3 m kept one.
    Assert.Equal("12m", Text("LineDistance"));

    npc.position = car + new Vector3(0, 0, 30.5f);
    Scene.Wait(Engine.FrameTime);
    // At 30.5 m the line is hidden and both texts are empty.
    Assert.False(Get<LineRenderer>("LineDistance").enabled);
    Assert.Equal("", Text("LineDistance"));
    Assert.Equal("", Text("DistanceLabel"));
  }

  [Fact]
  public void SceneryIsColouredAndVariedWithinItsRanges() {
    Color[] colors = Get<MeshFilter>("Water").mesh.colors;
    // Vertex 0 is red and vertex 8 is green, and vertex 4 is 0.5 red and 0.5 green.
    Assert.Equal(Color.red, colors[0]);
    Assert.Equal(0.5f, colors[4].r, 3);
    Assert.Equal(0.5f, colors[4].g, 3);
    Assert.Equal(Color.green, colors[8]);

    Color tree1 = Get<Renderer>("Tree1").material.color;
    // Each tree's green is between 0.5 and 0.7, its x scale between 1.5 and 2.5 and its y scale
    // between 3.5 and 4.5, and two trees differ in colour and in yaw.
    Assert.InRange(tree1.g, 0.5f, 0.7f);
    Assert.NotEqual(tree1, Get<Renderer>("Tree2").material.color);
    Vector3 scale = Get<Transform>("Tree1").localScale;
    Assert.InRange(scale.x, 1.5f, 2.5f);
    Assert.InRange(scale.y, 3.5f, 4.5f);
    Assert.NotEqual(Get<Transform>("Tree1").eulerAngles.y, Get<Transform>("Tree2").eulerAngles.y);
  }
}
