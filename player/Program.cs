// The player: the engine's part. It builds the scene, runs Awake and Start, then plays frames and
// takes one command a line from standard input (see README.md). Engine log lines go to standard
// error; what the commands print goes to standard output.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1) { Console.Error.WriteLine("usage: player DATA_DIR [--share-spike]"); return 2; }
			Start(args[0], args.Contains("--share-spike"));
			var lines = new BlockingCollection<string>();
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Add(line); lines.CompleteAdding(); }) { IsBackground = true }.Start();
			while (true)
			{
				if (lines.TryTake(out string line)) { if (!Commands.Run(line, Console.Out)) return 0; }
				else if (lines.IsCompleted) return 0;
				Engine.Frame();
				Thread.Sleep(10);
			}
		}

		// Sets the data folder, builds the scene and plays the first frame (Awake, then Start).
		public static menu Start(string dataDir, bool withShareSpike = false)
		{
			Application.persistentDataPath = Path.GetFullPath(dataDir);
			Directory.CreateDirectory(Application.persistentDataPath);
			menu menuScript = Scene.Build(withShareSpike);
			Engine.Frame();
			return menuScript;
		}
	}

	public static class Commands
	{
		// Runs one command line; false when it is quit.
		public static bool Run(string line, TextWriter output)
		{
			string[] words = Tokens(line);
			if (words.Length == 0) return true;
			string rest = Regex.Replace(line.Trim(), @"^\S+\s+\S+\s?", string.Empty);
			try
			{
				switch (words[0])
				{
					case "quit": return false;
					case "wait": Play(float.Parse(words[1])); break;
					case "screen": Screen(output); break;
					case "click": Click(words[1], output); break;
					case "type": Find<InputField>(words[1]).text = rest; break;
					case "pick": Find<Dropdown>(words[1]).value = int.Parse(words[2]); break;
					case "uv": output.WriteLine(string.Join(" ", Find<MeshFilter>(words[1]).mesh.uv.Select(v => v.x + "," + v.y))); break;
					case "tap": Tap(words[1], words.Length > 2 ? float.Parse(words[2]) : 0.05f, words.Length > 3 ? float.Parse(words[3]) : 0f); break;
					default: Call(words, output); break;
				}
			}
			catch (Exception e) { output.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
			return true;
		}

		// Words, or "quoted words" as one.
		static string[] Tokens(string line)
		{
			return Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
		}

		public static void Play(float seconds)
		{
			var clock = Stopwatch.StartNew();
			do { Engine.Frame(); Thread.Sleep(10); } while (clock.Elapsed.TotalSeconds < seconds);
		}

		static T Find<T>(string name)
		{
			GameObject g = Find(name);
			T found = g.GetComponent<T>();
			if (found == null) throw new ArgumentException(name + " has no " + typeof(T).Name);
			return found;
		}

		// By name or path as the code finds it, else by its whole name (a name may hold a '/').
		static GameObject Find(string name)
		{
			return GameObject.Find(name) ?? Engine.SceneObjects(false).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no active object " + name);
		}

		static void Click(string name, TextWriter output)
		{
			Button b = Find<Button>(name);
			if (!b.enabled || !b.interactable) { output.WriteLine(name + " is disabled"); return; }
			b.onClick.Invoke();
		}

		// Mouse down on the object, held for the seconds given, then up, moved by the pixels given.
		static void Tap(string name, float seconds, float pixels)
		{
			GameObject g = Find(name);
			var at = new Vector3(540, 960, 0);
			Engine.MouseDown(g, at);
			Play(seconds);
			Engine.MouseUp(new Vector3(at.x, at.y + pixels, 0));
			Engine.Frame();
		}

		// menu's method by name, as a scene button or the code calls it; the words after are its
		// arguments.
		static void Call(string[] words, TextWriter output)
		{
			MethodInfo m = typeof(menu).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == words[0])
				?? throw new ArgumentException("unknown command or menu method " + words[0]);
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select((p, i) => i + 1 < words.Length ? Convert.ChangeType(words[i + 1], p.ParameterType) : p.DefaultValue).ToArray();
			object result = m.Invoke(menu.menuInstance, values);
			if (result is System.Collections.IEnumerator routine) menu.menuInstance.StartCoroutine(routine);
		}

		// What is on screen: each active object that shows something, nested as in the scene.
		public static void Screen(TextWriter output)
		{
			foreach (GameObject root in Engine.SceneObjects(false).Where(g => g.transform.parent == null)) Print(root, 0, output);
		}

		static void Print(GameObject g, int depth, TextWriter output)
		{
			var shown = new List<string>();
			if (g.GetComponent<Canvas>() is Canvas canvas) shown.Add("[canvas " + canvas.renderMode + "]");
			if (g.GetComponent<Button>() is Button button) shown.Add(button.enabled && button.interactable ? "[button]" : "[button, disabled]");
			if (g.GetComponent<Text>() is Text text) shown.Add("\"" + text.text + "\"");
			if (g.GetComponent<Image>() is Image image && image.sprite) shown.Add("[sprite " + image.sprite.name + " " + image.sprite.texture.width + "x" + image.sprite.texture.height + "]");
			if (g.transform.eulerAngles.z != 0) shown.Add("[rotation z " + g.transform.eulerAngles.z.ToString("0") + "]");
			if (g.GetComponent<Dropdown>() is Dropdown dropdown) shown.Add("[dropdown " + dropdown.value + ": " + string.Join(" | ", dropdown.options.Select(o => o.text)) + "]");
			var children = Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject).Where(c => c.activeSelf).ToList();
			if (shown.Count == 0 && children.Count == 0) return;
			output.WriteLine(new string(' ', depth * 2) + g.name + (shown.Count > 0 ? " " + string.Join(" ", shown) : string.Empty));
			foreach (GameObject child in children) Print(child, depth + 1, output);
		}
	}
}
