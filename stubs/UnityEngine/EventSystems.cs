// Stand-in for the Unity engine's event system: pointer events delivered to the handlers of one
// object, and EventTrigger, through which a scene routes them to a method. No raycasting: the host
// says what is looked at.
using System;

namespace UnityEngine.EventSystems {
  public interface IEventSystemHandler { }

  public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

  public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

  public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

  public class EventSystem {
    public static EventSystem current;
  }

  public class PointerEventData {
    public PointerEventData(EventSystem eventSystem) { }
  }

  public static class ExecuteEvents {
    public delegate void EventFunction<T>(T handler, PointerEventData eventData);

    public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, e) => h.OnPointerEnter(e);
    public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, e) => h.OnPointerExit(e);
    public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick(e);

    public static bool Execute<T>(GameObject target, PointerEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
      T[] handlers = target.GetComponents<T>();
      foreach (T handler in handlers) functor(handler, eventData);
      return handlers.Length > 0;
    }
  }

  /// <summary>The methods a scene has set to run on a pointer enter, exit or click.</summary>
  public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
    public Action pointerEnter, pointerExit, pointerClick;

    public void OnPointerEnter(PointerEventData eventData) { pointerEnter?.Invoke(); }

    public void OnPointerExit(PointerEventData eventData) { pointerExit?.Invoke(); }

    public void OnPointerClick(PointerEventData eventData) { pointerClick?.Invoke(); }
  }
}
