// Stand-in for Unity's engine: UnityEvent and the pointer event interfaces.

namespace UnityEngine.Events
{
	// The scene wires a swipe's handlers; nothing in the scripts raises them.
	public class UnityEvent
	{
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 position;
	}
}
