// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events,
// UnityEngine.SceneManagement): images, texts, buttons with the calls the inspector stores, and
// the drag events the host sends.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	/// <summary>One call as the inspector stores it: target, method and its argument.</summary>
	public class PersistentCall
	{
		public Object target;
		public string method;
		public object argument;
	}

	public class UnityEvent
	{
		public List<PersistentCall> calls = new List<PersistentCall>();

		public void AddCall(Object target, string method, object argument = null)
		{
			calls.Add(new PersistentCall { target = target, method = method, argument = argument });
		}

		public void Invoke()
		{
			foreach (PersistentCall call in calls.ToArray()) {
				MethodInfo m = Engine.FindMethod(call.target.GetType(), call.method);
				m.Invoke(call.target, m.GetParameters().Length == 1 ? new[] { call.argument } : null);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		/// <summary>Sizes are not modelled here, so there is nothing to resize.</summary>
		public void SetNativeSize()
		{
		}
	}

	public class Text : Behaviour
	{
		public string text = "";

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>The game shows its screens as prefabs and never loads a scene.</summary>
	public static class SceneManager
	{
	}
}
