// Stand-in for Unity's immediate-mode GUI (not Unity itself): it compiles and runs without drawing,
// so no window function is called and no button is ever pressed.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public static implicit operator GUIStyle(string styleName) { return new GUIStyle(); }
	}

	public class GUISkin { public GUIStyle GetStyle(string styleName) { return new GUIStyle(); } }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return clientRect; }
	}

	public static class GUILayout
	{
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal(GUIStyle style) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
		public static void Label(string text, GUIStyle style) { }
		public static bool Button(string text, GUIStyle style) { return false; }
	}
}
