// Stand-in for Unity's bridge to Java (not Unity itself): the UnityPlayer class's currentActivity
// is the C# replacement of the app's Android activity (stubs/UnityPlayerActivity.cs), whose methods
// and fields are reached by name.
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly object target;
		internal AndroidJavaObject(object target) { this.target = target; }
		public void Call(string methodName, params object[] args) { target.GetType().GetMethod(methodName).Invoke(target, args); }
		public T Get<T>(string fieldName) { return (T)target.GetType().GetField(fieldName).GetValue(target); }
		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(target.GetType().GetField(fieldName, BindingFlags.Static | BindingFlags.Public).GetValue(null)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(new com.unity3d.player.UnityPlayer()) { }
	}
}
