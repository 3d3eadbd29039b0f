// Stand-in for the Facebook SDK's Facebook.Unity (not the service): it prints what it would do and
// calls back.
using System;

namespace Facebook.Unity
{
	public interface IResult { string Error { get; } }
	public interface IShareResult : IResult { }
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public static class FB
	{
		class ShareResult : IShareResult { public string Error { get { return null; } } }

		public static bool IsInitialized { get; private set; }
		public static void Init()
		{
			IsInitialized = true;
			Console.WriteLine("Facebook: initialised");
		}
		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Console.WriteLine("Facebook: share " + contentURL + " title \"" + contentTitle + "\" description \"" + contentDescription + "\" photo " + photoURL);
			callback(new ShareResult());
		}
	}
}
