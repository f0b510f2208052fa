/*
 * Moves this object along a fixed list of world-space waypoints with a DOTween path tween and
 * spins four wheel objects every frame. Start records the starting pose, and StartCarTrain builds
 * the tween, which Reset later needs in order to complete it before restoring that pose. Update
 * also clears the object's roll each frame.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class AxleInfo {
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool motor;
    public bool steering;
}

public class MoveCarTrain : MonoBehaviour {

    private DOTweenPath path;
    private Tween pathTween;
    public GameObject WheelFrontRight;
    public GameObject WheelFrontLeft;
    public GameObject WheelRearRight;
    public GameObject WheelRearLeft;

    Vector3 origPosition;
    Quaternion origRotation;
    float speed = 4f;

    /// <summary>
    /// The path passes through these points in list order.
    /// </summary>
    Vector3[] waypoints = new [] {
        new Vector3(36.78491f,-17.60547f,-96.18922f),
        new Vector3(34.91889f,-17.61719f,-119.979f),
        new Vector3(26.57531f,-17.63281f,-140.4492f),
        new Vector3(7.690569f,-17.61719f,-157.8169f),
        new Vector3(-21.06933f,-17.61719f,-166.7205f),
        new Vector3(-53.30181f,-12.7f,-162.6242f),
        new Vector3(-80.7207f,-6.27f,-142.374f),
        new Vector3(-92.77303f,-1.87f,-111.6926f),
        new Vector3(-90.15801f,9.536743E-06f,-83.24377f),
        new Vector3(-80.90419f,0f,-69.48775f),
        new Vector3(-61.49348f,0f,-63.16594f),
        new Vector3(-37.09653f,0f,-54.70711f),
        new Vector3(-22.7611f,0f,-39.3032f),
        new Vector3(-14.56943f,0f,-16.95416f),
        new Vector3(-13.67903f,0f,-0.3036899f),
        new Vector3(-13.80885f,0f,61.89458f),
    };

    void Start () {
        path = GetComponent<DOTweenPath>();

        origPosition = transform.position;
        origRotation = transform.localRotation;
    }

    public void Reset() {
        // Complete jumps the tween to its end; the saved pose is then written over whatever
        // position the tween left behind.
        pathTween.Complete();

        transform.position = origPosition;
        transform.localRotation = origRotation;

    }
    void Update () {
        // Don't allow the Z to tilt in & out of the page!
        transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);

        spinWheels();
    }

    public void StartCarTrain (float delay) {

        // A 75 second Catmull-Rom path at resolution 10 with a linear ease, looking slightly ahead
        // along the path, and removed by DOTween once it finishes.
        pathTween = transform.DOPath(waypoints, 75, PathType.CatmullRom, PathMode.Full3D, 10)
            .SetDelay(delay)
            .SetEase(Ease.Linear)
            .SetLookAt(0.001f)
            .SetAutoKill()
            .OnComplete(endFunction0);
    }

    void endFunction0() {
    }


    void spinWheels() {
        // Speed is degrees per frame and is not scaled by time; the left wheels turn about the
        // opposite local axis from the right ones.
        WheelFrontRight.transform.Rotate(Vector3.right, speed);
        WheelFrontLeft.transform.Rotate(Vector3.left, speed);
        WheelRearRight.transform.Rotate(Vector3.right, speed);
        WheelRearLeft.transform.Rotate(Vector3.left, speed);
    }
}
