// Stand-in for Unity's UI components and events (not Unity itself): buttons, texts, images, input
// fields and dropdowns hold their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform { get { return transform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
		public TextAnchor alignment;
		// About half the font size a character, on one line.
		public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }
		public void CalculateLayoutInputHorizontal() { }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : MonoBehaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override Component Clone() { var c = (Button)base.Clone(); c.onClick = new ButtonClickedEvent(); return c; }
	}

	// The typed text is shown by its text component, as in the engine.
	public class InputField : Selectable
	{
		public Text textComponent;
		string value = string.Empty;
		public string text { get { return value; } set { this.value = value ?? string.Empty; if (textComponent) textComponent.text = this.value; } }
	}

	public class Dropdown : Selectable
	{
		public class OptionData { public string text; public OptionData(string text) { this.text = text; } }
		public List<OptionData> options = new List<OptionData>();
		public int value;
		public void ClearOptions() { options.Clear(); value = 0; }
		public void AddOptions(List<string> names) { names.ForEach(n => options.Add(new OptionData(n))); }
		internal override Component Clone() { var c = (Dropdown)base.Clone(); c.options = new List<OptionData>(options); return c; }
	}
}
