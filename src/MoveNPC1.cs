/*
 * Moves a car along a fixed Catmull-Rom path with DOTween, measures its speed from frame-to-frame
 * movement, and shows that speed on a label that, together with a dashboard and box, scales in
 * when gazed at and out after a delay. Each frame Update stores a speed sample, refreshes the text
 * every fifth frame, aims and places the label relative to LookAtTarget, spins the wheels and
 * jitters the visible UI. Start must run first, since it creates the sample array and caches the
 * TextMesh.
 */
using UnityEngine;
using DG.Tweening;

public class MoveNPC1 : MonoBehaviour {

  public GameObject DashboardUI;
  public GameObject SpeedText;
  public GameObject SpeedLabel;
  public Transform LookAtTarget;
  public GameObject WheelFrontRight;
  public GameObject WheelFrontLeft;
  public GameObject WheelRearRight;
  public GameObject WheelRearLeft;
  public GameObject CarBox;
  Tween pathTween;
  Tween speedTween;
  Tween dashboardTween;
  Tween carboxTween;
  TextMesh textSpeed;

  float textScale = .025f;
  float labelScale = 1.0f;

  Vector3 origPosition;
  Quaternion origRotation;

  Vector3 ptPrev = Vector3.zero;
  Vector3 ptCurr = Vector3.zero;
  float dist;
  int counter;
  float speed;
  float[] speedArray;
  int sampleSize = 5;

  Transform origin;
  Transform destination;
  float distance;

  float maxDistance = 15f;
  float fadeOutDelay = 0.9f;
  bool isUIActive;

  int jitterFrequency = 8;
  int jitterCounter;

  /// <summary>
  /// In Update these are added to world positions, so they do not turn with the car or target.
  /// </summary>
  Vector3 ptAOffset = new Vector3(0,1.5f,-1.5f);
  Vector3 ptBOffset = new Vector3(0,1.5f,0);
  Vector3 labelSpeedOffset = new Vector3(0,0,0);

  Vector3[] waypoints =  {
    new Vector3(-15.36294f, 	-0.045f, 	-19.23981f),
    new Vector3(-13.99524f, 	-0.045f, 	39.77858f),
    new Vector3(-13.96049f, 	-0.045f, 	68.53526f),
    new Vector3(-21.16424f ,	-0.045f, 	94.54031f),
    new Vector3(-41.78913f , 	-0.045f, 	112.0718f),
    new Vector3(-80.71767f, 	-0.045f, 	121.8175f),
    new Vector3(-100.4219f , 	-0.045f, 	145.7918f),
    new Vector3(-98.77281f, 	-0.045f, 	172.8395f),
    new Vector3(-83.28871f, 	-0.045f,	 209.5249f),
    new Vector3(-66.47889f, 	-0.045f, 	230.2152f),
    new Vector3(-52.74974f, 	-0.045f,	 263.1864f),
    new Vector3(-41.68004f,  	-0.045f, 	288.072f),
    new Vector3(-30.51614f, 	-0.045f,	 319.1594f)
  };

  // Use this for initialization
  void Start () {
    origPosition = transform.position;
    origRotation = transform.localRotation;
    ptPrev = transform.position;

    speedArray = new float[sampleSize];
    textSpeed = SpeedText.GetComponent<TextMesh>();
    textSpeed.fontSize = 100;
    textSpeed.transform.localScale = new Vector3(textScale,textScale,textScale);
    textSpeed.text = "0";
    textSpeed.transform.localPosition = new Vector3(0,-.12f,0);

    SpeedLabel.transform.localScale = new Vector3(labelScale,labelScale,labelScale);
    SpeedLabel.transform.localPosition = ptAOffset;
    SpeedLabel.transform.localRotation = Quaternion.Euler(0,90,0);

    HideUINow();
  }

  public void Reset() {
    pathTween.Kill();
    transform.position = origPosition;
    transform.localRotation = origRotation;
    // Resetting ptPrev keeps the jump back to the start from being measured as one huge speed
    // sample.
    ptPrev = transform.position;
  }

  public void SetGazedAt(bool gazedAt) {
    if (gazedAt) {
      ShowUI();
    } else {
      HideUI();
    }
  }

  public void ShowUI() {
    // Killing each old tween first stops a pending hide, including its deactivate callback, from
    // overriding this show.
    activateUI();
    speedTween.Kill();
    speedTween = SpeedLabel.transform.DOScale (labelScale, 0.3f);
    speedTween.SetEase(Ease.OutSine);

    dashboardTween.Kill();
    dashboardTween = DashboardUI.transform.DOScale (0.75f, 0.3f);
    dashboardTween.SetEase(Ease.OutQuad);

    carboxTween.Kill();
    carboxTween = CarBox.transform.DOScale (1, 0.3f);
    carboxTween.SetEase(Ease.OutSine);
  }

  public void HideUI() {
    speedTween.Kill();
    speedTween = SpeedLabel.transform.DOScale (0,0.3f);
    speedTween.SetEase(Ease.OutSine);
    // All three shrink over 0.3 s after a 0.9 s delay, so a brief glance away can be undone by
    // ShowUI before anything moves.
    speedTween.SetDelay(fadeOutDelay);

    dashboardTween.Kill();
    dashboardTween = DashboardUI.transform.DOScale (0, 0.3f);
    dashboardTween.SetEase(Ease.OutSine);
    dashboardTween.SetDelay(fadeOutDelay);

    carboxTween.Kill();
    carboxTween = CarBox.transform.DOScale (0, 0.3f);
    carboxTween.SetEase(Ease.OutQuad);
    carboxTween.SetDelay(fadeOutDelay);
    // Only the box tween deactivates the objects; it shares timing with the others, so all are at
    // zero scale when it fires.
    carboxTween.OnComplete(deactivateUI);
  }

  void HideUINow() {
    SpeedLabel.transform.localScale = new Vector3(0,0,0);
    DashboardUI.transform.localScale = new Vector3(0,0,0);
    CarBox.transform.localScale = new Vector3(0,0,0);
    deactivateUI();
  }

  void activateUI() {
    isUIActive = true;
    SpeedLabel.SetActive(true);
    DashboardUI.SetActive(true);
    CarBox.SetActive(true);
  }
  void deactivateUI() {
    isUIActive = false;
    SpeedLabel.SetActive(false);
    DashboardUI.SetActive(false);
    CarBox.SetActive(false);
  }

  public void StartPath() {
    startPath0();
  }

  void startPath0() {

    // Waits 7 s, then covers all 13 waypoints in 60 s at a constant rate, facing a point 0.001 of
    // the path ahead.
    pathTween = transform.DOPath (waypoints, 60, PathType.CatmullRom, PathMode.Full3D, 10).SetDelay(7)
    .SetLookAt(0.001f).SetEase(Ease.Linear).SetAutoKill(true).OnComplete (endFunction0);
  }

  void endFunction0() {
  }

	// Update is called once per frame
	void Update () {

    // Get Speed
    counter++;
    // Every fifth frame the text shows the mean of the five samples to one decimal, e.g. 10, 12,
    // 11, 13 and 14 display 12.0.
    if (counter >= sampleSize) {
      counter = 0;

      float sum = 0;
      for (int i = 0; i < sampleSize; i++) {
        sum += speedArray[i];
      }
      float avgSpeed = sum / sampleSize;
      textSpeed.text = avgSpeed.ToString("F1");
    }

    ptCurr = transform.position;
    dist = Vector3.Distance(ptPrev,ptCurr);
    // Units per second, measured from where the car stood the frame before.
    speed = dist/Time.deltaTime;
    ptPrev = ptCurr;
    // Written after the check above, so slot 0 gets the frame that wrapped the counter and slots 1
    // to 4 the frames after it.
    speedArray[counter] = speed;


    // Orient Label to LookAtTarget.
    SpeedLabel.transform.LookAt(LookAtTarget);
    // LookAt points the label's +Z at the target; turning 180 degrees about Y puts the readable
    // face of the text toward it.
    SpeedLabel.transform.rotation *= Quaternion.Euler(0f,180f,0f);
    SpeedLabel.transform.localEulerAngles = new Vector3(0, SpeedLabel.transform.localEulerAngles.y, SpeedLabel.transform.localEulerAngles.z);

    // Move Label toward box when close to it.
    origin = this.transform;
    destination = LookAtTarget.transform;
    Vector3 ptA = origin.position + ptAOffset;
    Vector3 ptB = destination.position + ptBOffset;
    distance = Vector3.Distance(ptA, ptB);
    if (distance < maxDistance) {
      float moveDist = 1.25f;
      // Within 15 units the label sits 1.25 units from ptA toward ptB, e.g. ptA (0,1.5,-1.5) and
      // ptB (0,1.5,8.5) give (0,1.5,-0.25); beyond that it keeps its last position.
      Vector3 pt = moveDist * Vector3.Normalize(ptB-ptA)+ptA;
      SpeedLabel.transform.position = pt+labelSpeedOffset;
    }

    spinWheels();
    if (isUIActive) {
      jitterUI();
    }

	}

  void spinWheels() {
    // The measured speed is used as degrees per frame, so 8 units per second turns each wheel 8
    // degrees; left wheels turn about -X, right about +X.
    WheelFrontRight.transform.Rotate(Vector3.right,speed);
    WheelFrontLeft.transform.Rotate(Vector3.left,speed);
    WheelRearRight.transform.Rotate(Vector3.right,speed);
    WheelRearLeft.transform.Rotate(Vector3.left,speed);
  }

  void jitterUI() {
    jitterCounter++;
    float jitterAmt = 0.05f;
    if (jitterCounter >= jitterFrequency) {
      jitterCounter = 0;
      // Every eighth frame, box and label jump to random local offsets of up to 0.05 per axis,
      // overriding the label placement made earlier this frame.
      CarBox.transform.localPosition = new Vector3(Random.Range(-jitterAmt,jitterAmt),Random.Range(-jitterAmt,jitterAmt),Random.Range(-jitterAmt,jitterAmt));
      SpeedLabel.transform.localPosition = new Vector3(Random.Range(-jitterAmt,jitterAmt),Random.Range(-jitterAmt,jitterAmt),Random.Range(-jitterAmt,jitterAmt));
    }
  }
}
