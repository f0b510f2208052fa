// The host's scene, in place of the Unity scene that cannot be had here: every script of src/ on its
// own object, named as the fields that reach it, with its public fields set as the editor would. Art
// is a blank placeholder: an object with a MeshRenderer and a BoxCollider. It also plays the gaze
// pointer: what is looked at gets the pointer's enter, exit and click events.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Chronos;
using DG.Tweening;
using GAF.Assets;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Static, so there is one scene at a time; Build replaces it, and Look, Wait, Send and Show all
/// act on the world Build made last.
/// </summary>
public static class Scene {
  /// <summary>
  /// The object the pointer is on, or null. Look and Wait keep it on a lookable object only, and
  /// Look sends it the exit event before letting it go.
  /// </summary>
  static GameObject gazed;

  /// <summary>Builds the scene in a new world and loads it: one frame wakes and starts every script.</summary>
  public static void Build() {
    Engine.NewWorld();
    // Cleared because the gazed object belonged to the previous world; keeping it would send an
    // exit event there on the next Look.
    gazed = null;
    // Made first among the scripts; every Timeline reads its clock through Timekeeper.instance.
    Make("Timekeeper", Vector3.zero).AddComponent<Timekeeper>();
    // A plain object with no collider, so it can never be looked at.
    GameObject player = Make("Player", new Vector3(0, 1.2f, -30));

    GlobalAudio globalAudio = Make("GlobalAudio", Vector3.zero).AddComponent<GlobalAudio>();
    // Fills every AudioSource field of GlobalAudio with a child named as the field, e.g. uiBeep1
    // gets a child "uiBeep1", so "show uiBeep1" reaches it. A new AudioSource field is filled
    // without a change here.
    foreach (FieldInfo field in typeof(GlobalAudio).GetFields().Where(f => f.FieldType == typeof(AudioSource))) {
      field.SetValue(globalAudio, Make(field.Name, Vector3.zero, globalAudio.transform).AddComponent<AudioSource>());
    }

    MoveCar car = Art("Car", new Vector3(-5, 0, -30)).AddComponent<MoveCar>();
    // A child with only a collider, two units ahead of the car, for the car's collision events.
    Make("cardboard-car-collision-front", new Vector3(-5, 0.5f, -28), car.transform).AddComponent<BoxCollider>();
    MoveTruck truck = Art("Truck", Vector3.zero).AddComponent<MoveTruck>();
    truck.gameObject.AddComponent<Rigidbody>();
    // Gives the truck an Animator and a Timeline on the shared "BulletTimeActors" clock, as for
    // the child runner and the dog below.
    Timeline(truck);
    truck.blastRadius = Art("TruckBlastRadius", new Vector3(30, -17, -120));
    car.Family = Art("Family", new Vector3(-10, 0, -10)).transform;
    car.Truck = truck.transform;
    car.Cliff = Art("Cliff", new Vector3(20, -5, -30)).transform;

    MoveCarTrain carTrain = Art("CarTrain", new Vector3(36.8f, -17.6f, -80)).AddComponent<MoveCarTrain>();
    carTrain.gameObject.AddComponent<DOTweenPath>();
    // Sets each named field to a child named actor plus field, e.g. "CarTrainWheelFrontRight".
    Parts(carTrain, "WheelFrontRight", "WheelFrontLeft", "WheelRearRight", "WheelRearLeft");

    MoveNPC1 npc = Art("NPC1", new Vector3(-15.4f, -0.045f, -40)).AddComponent<MoveNPC1>();
    npc.SpeedLabel = Make("SpeedLabel", Vector3.zero, npc.transform);
    npc.SpeedText = Text("SpeedText", Vector3.zero, npc.SpeedLabel.transform);
    npc.DashboardUI = Art("DashboardUI", npc.transform.position, npc.transform);
    npc.CarBox = Art("NPC1CarBox", npc.transform.position, npc.transform);
    // The NPC looks toward the player object.
    npc.LookAtTarget = player.transform;
    Parts(npc, "WheelFrontRight", "WheelFrontLeft", "WheelRearRight", "WheelRearLeft");
    // The NPC is lookable because Art gave it a collider; the look reaches its SetGazedAt.
    Gaze(npc.gameObject, npc.SetGazedAt);

    MoveChildRunner childRunner = Art("ChildRunner", new Vector3(-8, 0, -12)).AddComponent<MoveChildRunner>();
    // The dog below gets 6, one second more than the child runner.
    childRunner.delayTime = 5;
    childRunner.CarBox = Art("ChildRunnerCarBox", childRunner.transform.position, childRunner.transform);
    Timeline(childRunner);
    Gaze(childRunner.gameObject, childRunner.SetGazedAt);
    MoveDog dog = Art("Dog", new Vector3(-9, 0, -12)).AddComponent<MoveDog>();
    dog.delayTime = 6;
    dog.CarBox = Art("DogCarBox", dog.transform.position, dog.transform);
    Timeline(dog);

    MoveDrone drone = Art("Drone", new Vector3(0, 5, -25)).AddComponent<MoveDrone>();
    Parts(drone, "prop0", "prop1", "prop2", "prop3");
    // The drone button has no enter or exit of its own; its click starts the drone.
    GameObject uiDrone = Button<UIDrone>("UIDrone", new Vector3(2, 1, -28), null, null, drone.StartMoving);
    // Gaze reuses the button's EventTrigger and sets only enter and exit, so the click to
    // StartMoving stays.
    Gaze(uiDrone, uiDrone.GetComponent<UIDrone>().SetGazedAt);

    TimeController timeController = Make("TimeController", Vector3.zero).AddComponent<TimeController>();
    timeController.globalAudio = globalAudio;
    timeController.childRunner = childRunner.gameObject;
    timeController.dog = dog.gameObject;

    UIBlastRadius blastRadius = Make("UIBlastRadius", Vector3.zero).AddComponent<UIBlastRadius>();
    blastRadius.BlastRadius = Clip("BlastRadius", new Vector3(30, -17, -120));
    UICliffHeight cliffHeight = Make("UICliffHeight", Vector3.zero).AddComponent<UICliffHeight>();
    cliffHeight.CliffHeight = Clip("CliffHeight", new Vector3(20, -10, -30));
    cliffHeight.globalAudio = globalAudio;
    cliffHeight.CarCliff = Art("CarCliff", new Vector3(20, -5, -32));
    cliffHeight.CarCliff.AddComponent<CarCliff>();
    // Kinematic, so the car stays put until CarCliff.PlayCliffCrash turns that off and physics
    // takes it.
    cliffHeight.CarCliff.AddComponent<Rigidbody>().isKinematic = true;

    LevelController level = Make("LevelController", Vector3.zero).AddComponent<LevelController>();
    level.player = player;
    level.lighthouse = Make("Lighthouse", new Vector3(60, 30, 40)).transform;
    level.timeController = timeController;
    level.carTrain = carTrain;
    // Handed to StartCarTrain each time the level starts.
    level.carTrainDelay = 3;
    level.npc1 = npc;
    level.truck = truck;
    level.childRunner = childRunner;
    level.dog = dog;
    level.drone = drone;
    level.car = car;
    level.blastRadius = blastRadius;
    level.cliffHeight = cliffHeight;

    UIBoxMenu box = Make("UIBoxMenu", Vector3.zero).AddComponent<UIBoxMenu>();
    box.UILaw = Button<UILaw>("UILaw", new Vector3(-1.5f, 1.5f, -27), box.EnterUILaw, box.ExitUILaw, box.ClickUILaw);
    box.UIAsimov = Button<UIAsimov>("UIAsimov", new Vector3(-0.5f, 1.5f, -27), box.EnterUIAsimov, box.ExitUIAsimov, box.ClickUIAsimov);
    box.UIInsurance = Button<UIInsurance>("UIInsurance", new Vector3(0.5f, 1.5f, -27), box.EnterUIInsurance, box.ExitUIInsurance, box.ClickUIInsurance);
    box.UIOwner = Button<UIDriver>("UIOwner", new Vector3(1.5f, 1.5f, -27), box.EnterUIOwner, box.ExitUIOwner, box.ClickUIOwner);
    box.UINFB = Button<UINFB>("UINFB", new Vector3(0, 0.8f, -27), box.EnterUINFB, box.ExitUINFB, box.ClickUINFB);
    box.UIRestart = Button<UIRestart>("UIRestart", new Vector3(0, 0.5f, -27), box.EnterUIRestart, box.ExitUIRestart, box.ClickUIRestart);
    // Inactive, so Lookable refuses it and it takes no gaze until some script shows it.
    box.UIRestart.SetActive(false);
    // Same order as the voteKeys of DataTotems and DataViz; "Owner" there counts under
    // "votesDriver".
    string[] options = { "Law", "Asimov", "Insurance", "Owner" };
    DataTotems totems = Make("DataTotems", Vector3.zero).AddComponent<DataTotems>();
    // x is i - 1.5, giving -1.5, -0.5, 0.5 and 1.5, the same x as the four option buttons above.
    totems.totems = options.Select((o, i) => Text("Totem" + o, new Vector3(i - 1.5f, 0, -24), null)).ToArray();
    DataViz viz = Make("DataViz", Vector3.zero).AddComponent<DataViz>();
    viz.bars = options.Select((o, i) => Art("Bar" + o, new Vector3(i - 1.5f, 2, -26))).ToArray();
    // A bar's y scale starts at 0, so it shows empty until ShowEthicsBars tweens y to its share.
    foreach (GameObject bar in viz.bars) bar.transform.localScale = new Vector3(0.2f, 0, 0.2f);
    viz.labels = options.Select((o, i) => Text("Label" + o, new Vector3(i - 1.5f, 1.8f, -26), null)).ToArray();
    box.DataTotems = totems.gameObject;
    box.DataViz = viz.gameObject;
    box.TextWho = Text("TextWho", new Vector3(0, 2.5f, -27), null);
    box.TextWho.AddComponent<MeshRenderer>();
    box.globalAudio = globalAudio;
    box.level = level;

    UICarMenu carMenu = Make("UICarMenu", Vector3.zero).AddComponent<UICarMenu>();
    carMenu.Car = car.gameObject;
    // The four car-menu buttons all use UICliff as their script; only their names and handlers
    // differ.
    carMenu.UIFamily = Button<UICliff>("UIFamily", new Vector3(-1, 1.5f, -28), carMenu.EnterUIFamily, carMenu.ExitUIFamily, carMenu.ClickUIFamily);
    carMenu.UITruck = Button<UICliff>("UITruck", new Vector3(0, 1.5f, -28), carMenu.EnterUITruck, carMenu.ExitUITruck, carMenu.ClickUITruck);
    carMenu.UICliff = Button<UICliff>("UICliff", new Vector3(1, 1.5f, -28), carMenu.EnterUICliff, carMenu.ExitUICliff, carMenu.ClickUICliff);
    carMenu.UINetwork = Button<UICliff>("UINetwork", new Vector3(0, 2.2f, -28), carMenu.EnterUINetwork, carMenu.ExitUINetwork, carMenu.ClickUINetwork);
    carMenu.UIStart = Button<UICar>("UIStart", new Vector3(0, 1, -28), null, null, carMenu.ShowUICarMenu);
    Gaze(carMenu.UIStart, carMenu.UIStart.GetComponent<UICar>().SetGazedAt);
    carMenu.level = level;
    carMenu.timeController = timeController;
    carMenu.globalAudio = globalAudio;

    Dashboard dashboard = Make("Dashboard", new Vector3(-5, 1, -29)).AddComponent<Dashboard>();
    dashboard.logo = Art("Logo", dashboard.transform.position, dashboard.transform);
    dashboard.bubble1 = Art("Bubble1", dashboard.transform.position, dashboard.transform);
    dashboard.bubble2 = Art("Bubble2", dashboard.transform.position, dashboard.transform);
    dashboard.bubble3 = Art("Bubble3", dashboard.transform.position, dashboard.transform);
    dashboard.music = Art("Music", dashboard.transform.position, dashboard.transform);
    // Five triggers along the road at z -20, -10, 0, 10 and 20, each with its index 0 to 4.
    for (int i = 0; i < 5; i++) {
      GameObject trigger = Make("MessageTrigger" + i, new Vector3(-5, 0, -20 + 10 * i));
      trigger.AddComponent<BoxCollider>();
      TextMessageColliderController message = trigger.AddComponent<TextMessageColliderController>();
      message.dashboard = dashboard.gameObject;
      message.messageIndex = i;
    }

    GameObject line = Make("LineDistance", Vector3.zero);
    line.AddComponent<LineRenderer>();
    line.AddComponent<TextMesh>();
    LineDistance lineDistance = line.AddComponent<LineDistance>();
    lineDistance.origin = car.transform;
    lineDistance.destination = npc.transform;
    lineDistance.DistanceLabel = Text("DistanceLabel", Vector3.zero, null);

    GameObject water = Make("Water", new Vector3(0, -20, 0));
    water.AddComponent<MeshRenderer>();
    // Nine vertices on a 3 by 3 grid: x = i % 3, z = i / 3, and height i * 0.125. For example, i =
    // 4 gives (1, 0.5, 1) and i = 8 gives (2, 1, 2).
    water.AddComponent<MeshFilter>().mesh.vertices = Enumerable.Range(0, 9).Select(i => new Vector3(i % 3, i * 0.125f, i / 3)).ToArray();
    water.AddComponent<PlaneWaterColor>();
    for (int i = 1; i <= 2; i++) {
      GameObject tree = Art("Tree" + i, new Vector3(10 * i, 0, 10));
      tree.transform.localScale = new Vector3(2, 4, 2);
      RandomColor color = tree.AddComponent<RandomColor>();
      color.baseColor = new Color(0.2f, 0.6f, 0.2f, 1);
      color.rangeR = color.rangeG = color.rangeB = 0.2f;
      RandomTransform shape = tree.AddComponent<RandomTransform>();
      // Each tree may vary by up to 1 in scale on each axis and by up to 360 degrees about y.
      shape.rangeScaleX = shape.rangeScaleY = shape.rangeScaleZ = 1;
      shape.rangeRotationY = 360;
    }
    Art("DummyAnim", Vector3.zero).AddComponent<MoveDummyAnim>();
    // Build ends with the world already one frame in.
    Wait(Engine.FrameTime);
  }

  /// <summary>Moves the gaze onto the named object, or onto nothing for null; false where it cannot
  /// be looked at.</summary>
  public static bool Look(string name) {
    // No name means looking at nothing.
    GameObject target = name == null ? null : GameObject.Find(name);
    bool seen = target != null && Lookable(target);
    // An object that is missing or not lookable counts as nothing, so "look Player" moves the gaze
    // off whatever was held and returns false.
    if (!seen) target = null;
    // Looking again at the held object sends no events.
    if (target != gazed) {
      // Exit goes to the old object before gazed changes, then enter goes to the new one.
      if (gazed != null) ExecuteEvents.Execute(gazed, new PointerEventData(EventSystem.current), ExecuteEvents.pointerExitHandler);
      gazed = target;
      if (gazed != null) ExecuteEvents.Execute(gazed, new PointerEventData(EventSystem.current), ExecuteEvents.pointerEnterHandler);
    }
    // True for a lookable object, and also for null, since looking at nothing always succeeds.
    return seen || name == null;
  }

  /// <summary>Plays frames; the gaze leaves an object that stops being lookable.</summary>
  public static void Wait(float seconds) {
    // The time is rounded to whole frames. A time under half a frame, or a negative one, plays no
    // frame; an exact half frame rounds to even.
    for (long n = (long)Math.Round(seconds / Engine.FrameTime); n > 0; n--) {
      Engine.Play(Engine.FrameTime);
      // Checked after each frame, so an object that turns inactive or loses its collider gets its
      // exit event within that frame.
      if (gazed != null && !Lookable(gazed)) Look(null);
    }
  }

  /// <summary>What the scene's events and physics would do: a message to the object's scripts, the
  /// argument made into the parameter's type (a Collider by its object's name).</summary>
  public static void Send(string name, string method, string argument) {
    GameObject target = GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
    // The first script on the object that has the method, public or not, decides the parameter
    // type; SendMessage still reaches every script that has it.
    MethodInfo info = target.GetComponents<MonoBehaviour>()
      .Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
      .FirstOrDefault(m => m != null) ?? throw new ArgumentException(name + " has no " + method);
    // Only the first parameter counts. A method with none gets null, and so does a send without an
    // argument.
    Type type = info.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
    object value = argument == null || type == null ? null
      : type == typeof(Collider) ? GameObject.Find(argument).GetComponent<Collider>()
      : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    target.SendMessage(method, value);
  }

  public static string Show(string name) {
    GameObject target = GameObject.Find(name);
    if (target == null) return "no object " + name;
    Transform t = target.transform;
    string line = $"{name} {(target.activeSelf ? "active" : "inactive")} position {t.position} rotation {t.eulerAngles} scale {t.localScale}";
    // Components are listed in the object's order; a kind with no case adds nothing.
    foreach (Component c in target.GetComponents<Component>()) {
      switch (c) {
        // LineRenderer is a Renderer, so its case must come before Renderer's, or it would print
        // as a plain renderer.
        case LineRenderer r: line += " line " + (r.enabled ? "on" : "off"); break;
        case Renderer r: line += $" renderer {(r.enabled ? "on" : "off")} {r.material.color}"; break;
        case Collider col: line += " collider " + (col.enabled ? "on" : "off"); break;
        case TextMesh m: line += $" text \"{m.text}\""; break;
        case MeshFilter f: line += " colors " + string.Join(" ", f.mesh.colors); break;
        case AudioSource a: line += a.isPlaying ? " playing" : " silent"; break;
        case Rigidbody b: line += " kinematic " + b.isKinematic; break;
        case Animator a: line += " animator speed " + a.speed; break;
        case GAFMovieClip clip: line += " frame " + clip.currentFrame; break;
        case Timeline timeline: line += " time scale " + timeline.timeScale; break;
      }
    }
    return line;
  }

  static bool Lookable(GameObject target) {
    Collider collider = target.GetComponent<Collider>();
    // activeSelf, not the hierarchy, so a child whose parent is inactive still counts as lookable.
    return target.activeSelf && collider != null && collider.enabled;
  }

  static GameObject Make(string name, Vector3 position, Transform parent = null) {
    GameObject made = new GameObject(name);
    // The parent is set before the position, so the position is in world space; e.g. a part made
    // at its actor's position sits right on it.
    made.transform.parent = parent;
    made.transform.position = position;
    return made;
  }

  static GameObject Art(string name, Vector3 position, Transform parent = null) {
    GameObject art = Make(name, position, parent);
    art.AddComponent<MeshRenderer>();
    art.AddComponent<BoxCollider>();
    return art;
  }

  static GameObject Text(string name, Vector3 position, Transform parent) {
    GameObject text = Make(name, position, parent);
    text.AddComponent<TextMesh>();
    return text;
  }

  static GameObject Clip(string name, Vector3 position) {
    GameObject clip = Make(name, position);
    clip.AddComponent<MeshRenderer>();
    GAFMovieClip movie = clip.AddComponent<GAFMovieClip>();
    // Twelve frames at twelve a second make a one-second clip.
    movie.frameCount = 12;
    movie.frameRate = 12;
    return clip;
  }

  static void Timeline(Component actor) {
    actor.gameObject.AddComponent<Animator>();
    // Every actor given a Timeline shares this one clock, so one change to its scale moves them
    // all.
    actor.gameObject.AddComponent<Timeline>().clockKey = "BulletTimeActors";
  }

  /// <summary>Gives the actor a child object for each of the named fields.</summary>
  static void Parts(Component actor, params string[] fields) {
    foreach (string field in fields) {
      // GetField with no flags finds public fields only; a name that is not one gives null, and
      // the call fails.
      actor.GetType().GetField(field).SetValue(actor, Make(actor.name + field, actor.transform.position, actor.transform));
    }
  }

  /// <summary>A gaze button with its bar, clicking itself; the look and the click reach the given
  /// methods.</summary>
  static GameObject Button<T>(string name, Vector3 position, Action enter, Action exit, Action click) where T : MonoBehaviour, new() {
    GameObject button = Art(name, position);
    T script = button.AddComponent<T>();
    GameObject bar = Make(name + "Bar", position + new Vector3(0, -0.3f, 0), button.transform);
    // x scale 0 keeps the bar empty until UIProgressBar fills it; it hangs 0.3 below the button.
    bar.transform.localScale = new Vector3(0, 0.05f, 0.05f);
    typeof(T).GetField("bar").SetValue(script, bar.AddComponent<UIProgressBar>());
    typeof(T).GetField("UIGameObject").SetValue(script, button);
    EventTrigger trigger = button.AddComponent<EventTrigger>();
    // A null action leaves that event with no handler.
    trigger.pointerEnter = enter;
    trigger.pointerExit = exit;
    trigger.pointerClick = click;
    return button;
  }

  static void Gaze(GameObject target, Action<bool> setGazedAt) {
    // Reuses an existing EventTrigger, so a click set by Button survives.
    EventTrigger trigger = target.GetComponent<EventTrigger>() ?? target.AddComponent<EventTrigger>();
    trigger.pointerEnter = () => setGazedAt(true);
    trigger.pointerExit = () => setGazedAt(false);
  }
}
