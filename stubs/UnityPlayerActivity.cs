// Stand-in (C# replacement) for the app's Android side, which the code reaches through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity: it zips a folder, unpacks the
// downloaded map into the worlds folder and reports that in messageSuccess.
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer { public static UnityPlayerActivity currentActivity = new UnityPlayerActivity(); }

	public class UnityPlayerActivity
	{
		public int messageSuccess = 0;

		public void zipDirectory(string zipPath, string folder)
		{
			File.Delete(zipPath);
			ZipFile.CreateFromDirectory(folder, zipPath);
		}
		public void copyAssets(string mapName)
		{
			ZipFile.ExtractToDirectory(Application.persistentDataPath + "/maps/map.zip", Application.persistentDataPath + "/games/com.mojang/minecraftWorlds/" + mapName, true);
			messageSuccess = 1;
		}
		public void messageSuccessReset() { messageSuccess = 0; }
	}
}
