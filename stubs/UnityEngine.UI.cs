// Stand-in for Unity's UI (UnityEngine.UI), event system (UnityEngine.EventSystems) and events
// (UnityEngine.Events): plain holders of what the scripts set. The host's click invokes a
// Button's onClick.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call) => listeners.Add (call);

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ()) {
				try {
					call ();
				} catch (Exception e) {
					Engine.Report (e, call.Method.Name);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public static GameObject selected;

		public void SetSelectedGameObject (GameObject selected) => EventSystem.selected = selected;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize;
		public int resizeTextMaxSize;
		public TextAnchor alignment;
		public HorizontalWrapMode horizontalOverflow;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;

		public void Select () => EventSystem.selected = gameObject;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	public class ScrollRect : Behaviour
	{
		/// <summary>
		/// A plain field in this stub, so setting it moves no content, whereas in Unity setting it
		/// scrolls the content to that position.
		/// </summary>
		public float horizontalNormalizedPosition;
	}
}
