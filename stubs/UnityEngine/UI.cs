// A plain stand-in for the Unity engine's UI: buttons with their click event, texts, and the
// pointer handlers that the host calls for a press and a release.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction listeners;

		public void AddListener(UnityAction call)
		{
			listeners += call;
		}

		public void RemoveAllListeners()
		{
			listeners = null;
		}

		public void Invoke()
		{
			listeners?.Invoke();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		public virtual void OnPointerDown(PointerEventData eventData)
		{
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
		}
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}
