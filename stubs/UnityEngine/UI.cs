// Stand-in for Unity's uGUI Button and Text (UnityEngine.UI) and UnityEvent (UnityEngine.Events).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (UnityAction c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		/// <summary>
		/// Nothing here raises onClick on a press, unlike Unity's Button.
		/// </summary>
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Text : MonoBehaviour
	{
		public virtual string text { get; set; }
	}
}
