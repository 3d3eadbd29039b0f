/*
 * Walks the map submit flow end to end: choosing a screenshot, naming the map, picking a world and
 * answering the arithmetic check. It then inspects the new upload folder on disk. A wrong answer
 * is tried first, so the test also covers the rejection path before the real upload.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SubmitTests
	{
		[Fact]
		public void ARightAnswerUploadsTheTitleTheScreenshotAndTheZippedWorld()
		{
			App.NewData();
			string world = App.World("w1", "My World", "1 2 3");
			Directory.CreateDirectory(Path.Combine(App.dataDir, "screenshots"));
			foreach (string shot in new[] { "first", "second" })
				File.WriteAllBytes(Path.Combine(App.dataDir, "screenshots", shot + ".png"), new Texture2D(4, 3).EncodeToPNG());
			App.Start(newData: false);
			App.WaitFor("\" Pirate Ship \"");
			App.Run("mapSubmitScreenshotsBrowse");
			string screen = App.WaitFor("Select Screenshot:", s => App.Count(s, "[sprite ") == 2);
			Assert.Contains("[sprite first.png 4x3]", screen);

			App.Run("click " + Path.Combine(App.dataDir, "screenshots", "second.png"), "type inputFieldMapSubmitMapName My Sky Castle", "pick dropdownWorlds 1");
			// An answer of 100 is rejected. The error shows and the verify field is cleared, while
			// the chosen screenshot preview is kept.
			screen = App.Run("type inputFieldMapSubmitVerify 100", "click buttonMapSubmit", "screen");
			Assert.Contains("imageMapSubmitScreenshotPreview [sprite second.png 4x3]", screen);
			Assert.Contains("textMapSubmitError", screen);
			Assert.Contains("inputFieldMapSubmitVerify\n      Text \"\"", screen);

			Match question = Regex.Match(screen, @"Please verify: (\d+) ([-+]) (\d+) = \?");
			// Reads the question as a, sign, b. For "7 - 3 = ?" this gives 7 + (-1) * 3 = 4.
			int answer = int.Parse(question.Groups[1].Value) + (question.Groups[2].Value == "+" ? 1 : -1) * int.Parse(question.Groups[3].Value);
			// The folders that already exist are recorded first, so the new upload can be found as
			// the one folder not in that list.
			string[] uploadsBefore = Directory.Exists(App.uploads) ? Directory.GetDirectories(App.uploads) : new string[0];
			App.Run("type inputFieldMapSubmitVerify " + answer, "click buttonMapSubmit");
			App.WaitFor("Your map has been uploaded succesfully");

			string upload = Directory.GetDirectories(App.uploads).Except(uploadsBefore).Single();
			Assert.Equal("My Sky Castle", File.ReadAllText(Path.Combine(upload, "map_title.txt")));
			// The uploaded screenshot keeps the 3-pixel height of the chosen image.
			Assert.Equal(3, SixLabors.ImageSharp.Image.Load(File.ReadAllBytes(Path.Combine(upload, "screenshot.png"))).Height);
			using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(upload, "map.zip")))
				Assert.Equal(new[] { "db/CURRENT", "db/~local_player", "level.dat", "levelname.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
		}
	}
}
