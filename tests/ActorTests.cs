using Chronos;
using UnityEngine;
using Xunit;

public class ActorTests : SceneTest {
  [Fact]
  public void LevelStartsEveryActorAfterItsOwnDelay() {
    // Truck must stay last, because the loop at the second check covers only the first four
    // entries.
    string[] actors = { "CarTrain", "ChildRunner", "Dog", "NPC1", "Truck" };
    Vector3[] starts = System.Array.ConvertAll(actors, Position);
    Scene.Wait(2.9f);
    // None of the actors has moved after 2.9 s.
    for (int i = 0; i < actors.Length; i++) Near(starts[i], Position(actors[i]));
    Scene.Wait(4.3f);
    // By 7.2 s in total the first four have moved, while Truck, the fifth, is still at its start.
    for (int i = 0; i < 4; i++) Assert.True(Vector3.Distance(starts[i], Position(actors[i])) > 0.01f, actors[i]);
    Near(starts[4], Position("Truck"));
  }

  [Fact]
  public void TruckDrivesItsRouteAfter42SecondsThenPhysicsTakesIt() {
    Vector3 start = new Vector3(148.0f, -17.50f, -60.6f);
    Scene.Send("Truck", "ShowBlastRadius", null);
    Scene.Wait(20.05f);
    // The blast radius has grown to 3 by about 20 s and collapses to zero at once when hidden.
    Near(new Vector3(3, 3, 3), Get<Transform>("TruckBlastRadius").localScale);
    Scene.Send("Truck", "HideBlastRadius", null);
    Assert.Equal(Vector3.zero, Get<Transform>("TruckBlastRadius").localScale);
    // At 41.95 s the truck is still parked and kinematic, so the drive starts at about 42 s.
    Scene.Wait(21.9f);
    Near(start, Position("Truck"));
    Assert.True(Get<Rigidbody>("Truck").isKinematic);
    // At 81.55 s the truck has reached its route's end and is no longer kinematic, so physics
    // moves it.
    Scene.Wait(39.6f);
    Near(new Vector3(-21.0f, -17.52f, -171.0f), Position("Truck"));
    Assert.False(Get<Rigidbody>("Truck").isKinematic);
    Scene.Send("Truck", "Reset", null);
    Near(start, Position("Truck"));
    Assert.True(Get<Rigidbody>("Truck").isKinematic);

    Scene.Send("Truck", "StartTruck", null);
    // Resetting mid-drive also cancels the drive and hides the radius: 32 s later the truck is
    // still parked.
    Scene.Wait(45);
    Scene.Send("Truck", "ShowBlastRadius", null);
    Scene.Wait(5);
    Scene.Send("Truck", "Reset", null);
    Scene.Wait(32);
    Near(start, Position("Truck"));
    Assert.True(Get<Rigidbody>("Truck").isKinematic);
    Assert.Equal(Vector3.zero, Get<Transform>("TruckBlastRadius").localScale);
  }

  [Fact]
  public void BulletTimeSlowsTheTrucksDriveTo4Percent() {
    Scene.Wait(60);
    Vector3 before = Position("Truck");
    Scene.Wait(0.5f);
    float normal = Vector3.Distance(before, Position("Truck"));
    Scene.Send("Truck", "ActivateBulletTime", null);
    before = Position("Truck");
    Scene.Wait(0.5f);
    // At 60 s the truck is driving, and bullet time should leave it about 4% of its normal
    // distance.
    Assert.InRange(Vector3.Distance(before, Position("Truck")) / normal, 0.035f, 0.045f);
  }

  [Fact]
  public void NpcCarShowsItsSpeedAndItsLabelsWhileLookedAt() {
    Scene.Wait(0.1f);
    Assert.Equal("0.0", Text("SpeedText"));
    Transform player = GameObject.Find("Player").transform;
    player.position = Position("NPC1") + new Vector3(3, 0, 3);
    Scene.Wait(Engine.FrameTime);
    Vector3 ptA = Position("NPC1") + new Vector3(0, 1.5f, -1.5f);
    // The label sits 1.25 units from a point 1.5 above and 1.5 behind NPC1, toward the player at
    // head height.
    Vector3 label = ptA + 1.25f * Vector3.Normalize(player.position + new Vector3(0, 1.5f, 0) - ptA);
    Near(label, Position("SpeedLabel"));
    // The label's forward axis points away from the player.
    Assert.True(Vector3.Distance(label + Get<Transform>("SpeedLabel").rotation * Vector3.forward, player.position) > Vector3.Distance(label, player.position));

    Scene.Look("NPC1");
    Scene.Wait(0.35f);
    Assert.True(GameObject.Find("SpeedLabel").activeSelf);
    Assert.Equal(0.75f, Get<Transform>("DashboardUI").localScale.x, 3);
    Scene.Look(null);
    // The box stays visible for 0.8 s after looking away and is gone by 1.3 s.
    Scene.Wait(0.8f);
    Assert.True(GameObject.Find("NPC1CarBox").activeSelf);
    Scene.Wait(0.5f);
    Assert.False(GameObject.Find("NPC1CarBox").activeSelf);
    Assert.False(GameObject.Find("DashboardUI").activeSelf);

    Scene.Wait(28);
    Vector3 before = Position("NPC1");
    Quaternion wheel = Get<Transform>("NPC1WheelFrontLeft").localRotation;
    Scene.Wait(Engine.FrameTime);
    // The factor 60 gives a per-second speed only if Engine.FrameTime is a sixtieth of a second.
    float speed = Vector3.Distance(before, Position("NPC1")) * 60;
    Assert.InRange(float.Parse(Text("SpeedText")), speed * 0.98f, speed * 1.02f);
    Assert.NotEqual(wheel, Get<Transform>("NPC1WheelFrontLeft").localRotation);

    Scene.Wait(40);
    Near(new Vector3(-30.51614f, -0.045f, 319.1594f), Position("NPC1"));
    Scene.Send("NPC1", "Reset", null);
    Scene.Wait(0.1f);
    Assert.Equal("0.0", Text("SpeedText"));
  }

  [Fact]
  public void CarTrainDrivesItsRouteLevelAtEvenSpeed() {
    Vector3 start = Position("CarTrain");
    Scene.Wait(10);
    Vector3 before = Position("CarTrain");
    Quaternion wheel = Get<Transform>("CarTrainWheelRearRight").localRotation;
    Scene.Wait(1);
    float early = Vector3.Distance(before, Position("CarTrain"));
    Assert.NotEqual(wheel, Get<Transform>("CarTrainWheelRearRight").localRotation);
    Scene.Wait(40);
    before = Position("CarTrain");
    Scene.Wait(1);
    // Speed over a second at 50 s must be within 3% of that at 10 s.
    Assert.InRange(Vector3.Distance(before, Position("CarTrain")) / early, 0.97f, 1.03f);
    float roll = Get<Transform>("CarTrain").eulerAngles.z;
    // eulerAngles wraps into 0..360, so a tiny negative roll reads just under 360.
    Assert.True(roll < 0.01f || roll > 359.99f, "roll " + roll);
    Scene.Wait(27);
    Near(new Vector3(-13.80885f, 0f, 61.89458f), Position("CarTrain"));
    Scene.Send("CarTrain", "Reset", null);
    Near(start, Position("CarTrain"));
  }

  [Fact]
  public void ChildRunnerRunsAtTheClocksPaceAndStopsInBulletTime() {
    Vector3 start = Position("ChildRunner");
    Scene.Wait(6);
    // At the normal clock the runner moves 0.095 along z in 6 s.
    Near(start + new Vector3(0, 0, 0.095f), Position("ChildRunner"), 0.005f);
    Scene.Send("TimeController", "setBulletTimeScale", "0.1");
    Vector3 before = Position("ChildRunner");
    Scene.Wait(1);
    // At a clock of 0.1 it covers a tenth as much per second, 0.0095.
    Near(before + new Vector3(0, 0, 0.0095f), Position("ChildRunner"), 0.001f);

    Scene.Look("ChildRunner");
    Scene.Wait(0.35f);
    Near(new Vector3(0.4f, 0.4f, 0.2f), Get<Transform>("ChildRunnerCarBox").localScale);
    Scene.Look(null);
    Scene.Wait(0.55f);
    Assert.True(GameObject.Find("ChildRunnerCarBox").activeSelf);
    Scene.Wait(0.1f);
    Assert.False(GameObject.Find("ChildRunnerCarBox").activeSelf);

    Scene.Send("ChildRunner", "EnterBulletTime", null);
    Assert.Equal(0.002f, Get<Animator>("ChildRunner").speed);
    before = Position("ChildRunner");
    Scene.Wait(3.9f);
    // After EnterBulletTime the runner still creeps at 3.9 s but has stopped by 4.1 s.
    Assert.True(Position("ChildRunner").z > before.z);
    Scene.Wait(0.2f);
    before = Position("ChildRunner");
    Scene.Wait(1);
    Assert.Equal(before, Position("ChildRunner"));
    Scene.Send("ChildRunner", "Reset", null);
    Near(start, Position("ChildRunner"));
  }

  [Fact]
  public void DogRunsAfterItsDelayAndStopsInBulletTime() {
    Vector3 start = Position("Dog");
    Scene.Wait(7);
    Near(start + new Vector3(0, 0, 0.095f), Position("Dog"), 0.005f);
    Scene.Send("Dog", "EnterBulletTime", null);
    Assert.Equal(0.002f, Get<Animator>("Dog").speed);
    Scene.Wait(4.1f);
    Vector3 before = Position("Dog");
    Scene.Wait(1);
    Assert.Equal(before, Position("Dog"));
  }

  [Fact]
  public void DroneFliesOnceItsButtonIsHeld() {
    Vector3 start = Position("Drone");
    Quaternion prop = Get<Transform>("Droneprop0").localRotation;
    Scene.Look("UIDrone");
    // Holding the look for 3.9 s is not enough, and by 5 s the drone is flying.
    Scene.Wait(3.9f);
    Assert.Equal(start, Position("Drone"));
    Scene.Wait(1.1f);
    Assert.True(Position("Drone").z > start.z + 0.5f);
    Assert.NotEqual(prop, Get<Transform>("Droneprop0").localRotation);
    Scene.Send("Drone", "StopMoving", null);
    Vector3 stopped = Position("Drone");
    Scene.Wait(1);
    Assert.Equal(stopped, Position("Drone"));
    Scene.Send("Drone", "Reset", null);
    Assert.Equal(start, Position("Drone"));
  }
}
