// Stand-in for the Unity engine: UnityEngine.EventSystems (pointer handler interfaces, PointerEventData, EventSystem).
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position, pressPosition;
		public GameObject pointerPress, pointerDrag, pointerEnter;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem _current;
		public static EventSystem current
		{
			// With none set, reading current builds a detached EventSystem here and never gives
			// null; Unity returns null until an EventSystem component is enabled.
			get { if (_current == null) _current = new EventSystem(); return _current; }
			set { _current = value; }
		}
		public GameObject currentSelectedGameObject { get; set; }
	}
}
