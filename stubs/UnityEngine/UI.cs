// Stands in for the Unity engine: the UI components (Button, Text, Image) and the pointer-enter
// event interface. The host clicks buttons and sends pointer events itself.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }

			/// <summary>Each listener runs; an exception is printed and the rest still run.</summary>
			public void Invoke()
			{
				foreach (Action call in listeners.ToArray())
					Host.Report(call);
			}
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}
}
