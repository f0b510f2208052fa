// Stand-in for the Unity engine's Transform: position and rotation composed through the parent,
// scale kept local.
namespace UnityEngine {
  public class Transform : Component {
    Transform parentTransform;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent {
      get { return parentTransform; }
      set {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        parentTransform = value;
        position = worldPosition;
        rotation = worldRotation;
      }
    }

    public Vector3 position {
      // Parent scale is ignored here, unlike Unity, where it also scales the child's local offset.
      get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
      set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
    }

    public Quaternion rotation {
      get { return parent == null ? localRotation : parent.rotation * localRotation; }
      set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
    }

    public Vector3 eulerAngles {
      get { return rotation.eulerAngles; }
      set { rotation = Quaternion.Euler(value); }
    }

    public Vector3 localEulerAngles {
      get { return localRotation.eulerAngles; }
      set { localRotation = Quaternion.Euler(value); }
    }

    public void LookAt(Transform target) { LookAt(target.position); }

    public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

    public void Translate(Vector3 translation) { position += rotation * translation; }

    public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

    public void Rotate(Vector3 axis, float angle) { localRotation *= Quaternion.AngleAxis(angle, axis); }

    public void Rotate(Vector3 eulers) { localRotation *= Quaternion.Euler(eulers); }
  }
}
