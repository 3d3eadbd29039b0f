// The test harness: the content server replacement runs in this process on a copy of the sample
// content, reached as the HTTP proxy; each test starts the app as the player does, on a new data
// folder, and gives it the player's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class App
	{
		public static readonly string root = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
		public static readonly string content = Path.Combine(root, "content");
		public static readonly string uploads = Path.Combine(root, "uploads");
		public static string dataDir;

		static App()
		{
			foreach (string file in Directory.GetFiles(ContentServer.Server.contentRoot, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(content, Path.GetRelativePath(ContentServer.Server.contentRoot, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			ContentServer.Server.Start(port, uploads, content);
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
			Console.SetError(TextWriter.Null);
		}

		public static string startOutput;

		public static string NewData()
		{
			dataDir = Path.Combine(root, "data-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataDir);
			return dataDir;
		}

		// A start, as a new process would have it: the store and the ads keep nothing from the last.
		public static menu Start(bool newData = true, bool withShareSpike = false, bool adsFail = false)
		{
			if (newData) NewData();
			typeof(menu).GetField("m_StoreController", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo handler in typeof(RewardBasedVideoAd).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
				handler.SetValue(RewardBasedVideoAd.Instance, null);
			AdStandIn.loadFails = adsFail;
			AdStandIn.videoClosedEarly = false;
			var output = new StringWriter();
			menu app = Run(() => Program.Start(dataDir, withShareSpike), output);
			startOutput = output.ToString();
			return app;
		}

		// Runs the player's command lines; returns what they and the app printed.
		public static string Run(params string[] commands)
		{
			var output = new StringWriter();
			Run(() => { foreach (string command in commands) Assert.True(Commands.Run(command, output)); return 0; }, output);
			return output.ToString();
		}

		static T Run<T>(Func<T> action, StringWriter output = null)
		{
			TextWriter standardOutput = Console.Out;
			Console.SetOut(output ?? new StringWriter());
			try { return action(); }
			finally { Console.SetOut(standardOutput); }
		}

		// Plays frames until the screen shows the text (and meets the condition); returns the screen.
		public static string WaitFor(string text, Func<string, bool> condition = null, float seconds = 10)
		{
			var clock = Stopwatch.StartNew();
			Func<string, bool> shown = s => s.Contains(text) && (condition == null || condition(s));
			string screen;
			while (!shown(screen = Run("screen")) && clock.Elapsed.TotalSeconds < seconds) Run("wait 0.1");
			Assert.Contains(text, screen);
			Assert.True(shown(screen), screen);
			return screen;
		}

		public static string Worlds { get { return Path.Combine(dataDir, "games", "com.mojang", "minecraftWorlds"); } }

		// A world as the game keeps it: levelname.txt, level.dat (little-endian NBT) and db/ with
		// CURRENT and the player's position record; padding adds a string tag of that many bytes.
		public static string World(string folder, string levelName, string playerPosition, short padding = 0)
		{
			string world = Path.Combine(Worlds, folder);
			Directory.CreateDirectory(Path.Combine(world, "db"));
			File.WriteAllText(Path.Combine(world, "levelname.txt"), levelName);
			File.WriteAllText(Path.Combine(world, "db", "CURRENT"), "MANIFEST-000001\n");
			File.WriteAllText(Path.Combine(world, "db", "~local_player"), playerPosition);
			var nbt = new MemoryStream();
			var w = new BinaryWriter(nbt);
			Tag(w, 10, string.Empty);
			Tag(w, 8, "LevelName"); w.Write((short)levelName.Length); w.Write(Encoding.ASCII.GetBytes(levelName));
			Tag(w, 4, "LastPlayed"); w.Write(1500000000L);
			if (padding > 0) { Tag(w, 8, "Padding"); w.Write(padding); w.Write(new byte[padding]); }
			w.Write((byte)0);
			File.WriteAllBytes(Path.Combine(world, "level.dat"), BitConverter.GetBytes(8).Concat(BitConverter.GetBytes((int)nbt.Length)).Concat(nbt.ToArray()).ToArray());
			return world;
		}

		static void Tag(BinaryWriter w, byte type, string name) { w.Write(type); w.Write((short)name.Length); w.Write(Encoding.ASCII.GetBytes(name)); }

		public static int Count(string screen, string text) { return screen.Split('\n').Count(line => line.Contains(text)); }
	}
}
