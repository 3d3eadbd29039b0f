/*
 * Tests the schematic details page and its install into a world by giving the app the player's
 * commands through App, against the in-process content server. StartWithTwoWorlds fills a new data
 * folder with two worlds before the app starts, so these tests begin on the list page with both
 * worlds in the dropdown. The tests check the interstitial shown before details, the adblock
 * dialog's retry counter, the bytes an install writes into a copy of the chosen world, the cases
 * that install nothing, and the help flow that copies a sample world when there is none.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DetailsAndInstallTests
	{
		/// <summary>
		/// The worlds must exist before the app starts, so the folder is made here and App.Start is
		/// told not to make a new, empty one.
		/// </summary>
		static void StartWithTwoWorlds(bool adsFail = false)
		{
			App.NewData();
			// The player position 40 70 -20 is what the install test later turns into chunk record
			// names.
			App.World("w1", "My First World", "40 70 -20", 9000);
			App.World("w2", "Second World", "0 4 0");
			App.Start(newData: false, adsFail: adsFail);
			App.WaitFor("\" Medieval Village \"");
		}

		[Fact]
		public void DetailsShowTheSchematicAfterTheInterstitial()
		{
			StartWithTwoWorlds();
			string output = App.Run("click 0002/buttonDetails");
			Assert.Contains("Ads: interstitial ADMOB_ANDROID_INTERSTITIAL_ID shown", output);
			string screen = App.WaitFor("textSchematicDimensions \"Width: 20, Length: 18, Height: 3\"");
			Assert.Contains("canvasDetailsSchematic [canvas ScreenSpaceCamera]", screen);
			Assert.Contains("textSchematicName \"Medieval Village\"", screen);
			Assert.Contains("schematicScreenshotDetail [sprite 0002.jpg", screen);
			// Entry 0 of the dropdown is blank, so "pick dropdownWorlds 1" chooses My First World.
			Assert.Contains("dropdownWorlds [dropdown 0:  | My First World | Second World]", screen);
		}

		[Fact]
		public void WithoutALoadedAdTheAdblockDialogRetriesUntilCanceled()
		{
			StartWithTwoWorlds(adsFail: true);
			string output = App.Run("click 0001/buttonDetails");
			Assert.DoesNotContain("shown", output);
			Assert.Contains("panelDialogAdblock", App.Run("screen"));
			// The counter is kept per schematic, with 0001 in its key, and grows by one for each
			// request: 1 after the first click, 2 after Retry.
			Assert.Equal(1, PlayerPrefs.GetInt("ce_adblockCounterRequestingAd_v2_group_0001"));
			Assert.Contains("interstitial ADMOB_ANDROID_INTERSTITIAL_ID failed to load", App.Run("wait 3"));
			App.Run("click buttonAdblockRetry");
			Assert.Equal(2, PlayerPrefs.GetInt("ce_adblockCounterRequestingAd_v2_group_0001"));
			App.Run("click buttonAdBlockCancel");
			// After Cancel, no further load attempt is reported within the next 3 seconds, so the
			// retries have stopped.
			Assert.DoesNotContain("failed to load", App.Run("wait 3"));
			string screen = App.Run("screen");
			Assert.DoesNotContain("panelDialogAdblock", screen);
			Assert.Contains("mapList [canvas ScreenSpaceCamera]", screen);
		}

		[Fact]
		public void InstallWritesTheSchematicIntoACopyOfTheChosenWorld()
		{
			StartWithTwoWorlds();
			App.Run("click 0002/buttonDetails");
			App.WaitFor("Width: 20");
			// Taken before the install so that the new LastPlayed must fall within before - 1 to
			// before + 60.
			long before = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			App.Run("pick dropdownWorlds 1", "click buttonInstall");
			App.WaitFor("has been installed into My First World");
			// The installed copy is the only world folder not named w1 or w2; Single fails if
			// there is none or more than one.
			string world = Directory.GetDirectories(App.Worlds).Single(d => !d.EndsWith("w1") && !d.EndsWith("w2"));
			string today = DateTime.Now.ToString("yyyy-MM-dd");
			Assert.StartsWith("My First World" + today, File.ReadAllText(Path.Combine(world, "levelname.txt")));

			byte[] level = File.ReadAllBytes(Path.Combine(world, "level.dat"));
			// The copy must be exactly 16 bytes longer than w1's level.dat.
			Assert.Equal(File.ReadAllBytes(Path.Combine(App.Worlds, "w1", "level.dat")).Length + 16, level.Length);
			// Adding 9 skips the "LevelName" bytes to reach the 2-byte little-endian length;
			// level[name] reads only its low byte, which holds for names under 256 characters.
			int name = IndexOf(level, "LevelName") + 9;
			Assert.StartsWith("My First World" + today, Encoding.ASCII.GetString(level, name + 2, level[name]));
			// Adding 10 skips "LastPlayed" to reach the little-endian value; its low 4 bytes are
			// read as Unix seconds.
			Assert.InRange(BitConverter.ToInt32(level, IndexOf(level, "LastPlayed") + 10), before - 1, before + 60);

			// The player stands at 40 70 -20: chunk 2, 4, -1. The schematic is 20 wide (x), 18 long (z), 3 high.
			string[] records = Directory.GetFiles(Path.Combine(world, "db"), "subchunk_*").Select(Path.GetFileName).OrderBy(n => n).ToArray();
			// The schematic runs from x 40 to 59, which covers chunks 2 (x 32 to 47) and 3 (x 48
			// to 63); y 70 lies in section 4 (y 64 to 79).
			Assert.Equal(new[] { "subchunk_2_-1_4", "subchunk_2_0_4", "subchunk_3_-1_4", "subchunk_3_0_4" }, records);
			byte[] schematic = Inflate(Path.Combine(App.content, "www.schematics-host.example/schematics/0002.schematic"));
			// Adding 10 skips "Blocks" (6 bytes) and the 4-byte array length, landing on the first
			// block byte.
			int blocks = IndexOf(schematic, "Blocks") + 10;
			byte[] section = File.ReadAllBytes(Path.Combine(world, "db", "subchunk_2_-1_4"));
			for (int z = 0; z < 16; z++)
				for (int x = 0; x < 16; x++)
					for (int y = 0; y < 16; y++)
						Assert.Equal(y < 3 ? schematic[blocks + y * 20 * 18 + z * 20 + x] : 0, section[1 + (z * 16 + x) * 16 + y]);

			// A page turn stops the next install half-way; the install after it still runs.
			App.Run("click buttonInstallResultBack", "click 0002/buttonDetails");
			App.WaitFor("Width: 20");
			App.Run("pick dropdownWorlds 1", "click buttonInstall", "mapListButtonNextPage");
			App.WaitFor("\" Haunted Manor \"");
			Assert.DoesNotContain("Medieval Village has been installed", App.Run("screen"));
			App.Run("click 0011/buttonDetails");
			App.WaitFor("textSchematicName \"Treehouse Retreat\"", s => s.Contains("Width: "));
			App.Run("pick dropdownWorlds 1", "click buttonInstall");
			App.WaitFor("Treehouse Retreat has been installed into");
		}

		[Fact]
		public void InstallWithNoWorldPickedAWorldGoneOrNoSchematicInstallsNothing()
		{
			StartWithTwoWorlds();
			App.Run("click 0001/buttonDetails");
			App.WaitFor("Width: ");
			App.Run("click buttonInstall");
			// With the blank entry 0 still picked, the install reports a failure.
			App.WaitFor("could not be installed, please select a world");

			App.Run("click buttonInstallResultBack", "click 0001/buttonDetails");
			App.WaitFor("Width: ");
			// With levelname.txt deleted from w1, picking it gives the same failure.
			File.Delete(Path.Combine(App.Worlds, "w1", "levelname.txt"));
			App.Run("pick dropdownWorlds 1", "click buttonInstall");
			App.WaitFor("could not be installed, please select a world");

			string schematic = Path.Combine(App.content, "www.schematics-host.example/schematics/0001.schematic");
			App.Run("click buttonInstallResultBack", "click 0001/buttonDetails");
			App.WaitFor("Width: ");
			// Moving the file out of the content copy makes the download fail; the finally puts it
			// back so that later tests, which share App.content, still find it.
			File.Move(schematic, schematic + ".gone");
			try
			{
				App.Run("pick dropdownWorlds 1", "click buttonInstall");
				App.WaitFor("could not be installed, please select a world");
			}
			finally { File.Move(schematic + ".gone", schematic); }
			// None of the three attempts made a world: only w1 and w2 remain.
			Assert.Equal(2, Directory.GetDirectories(App.Worlds).Length);
		}

		[Fact]
		public void WithNoWorldTheHelpShowsThenTheSampleWorldIsCopied()
		{
			App.Start();
			string screen = App.WaitFor("No MCPE world (map) found!");
			App.Run("click buttonDialogYesNo_YES");
			App.WaitFor("\" Castle on the Hill \"");
			Assert.DoesNotContain("panelDialogHelpVideo", App.Run("screen"));
			// Answering Yes to the help only closes it; the sample world is not copied until
			// details are opened.
			Assert.False(Directory.Exists(App.Worlds));

			App.Run("click 0001/buttonDetails");
			Assert.Contains("panelDialogHelpVideo", App.Run("screen"));
			Assert.True(File.Exists(Path.Combine(App.Worlds, "SampleWorld", "db", "CURRENT")));
			App.Run("click buttonDialogYesNo_YES");
			screen = App.WaitFor("[dropdown 0:  | Sample World]");
			Assert.Contains("textSchematicName \"Castle on the Hill\"", screen);
		}

		/// <summary>
		/// Returns the offset of the first match of the ASCII bytes, or -1 when they are absent.
		/// </summary>
		static int IndexOf(byte[] data, string text) { return data.AsSpan().IndexOf(Encoding.ASCII.GetBytes(text)); }

		/// <summary>
		/// Gunzips the whole file into memory, so the expected block bytes can be read straight
		/// from the schematic.
		/// </summary>
		static byte[] Inflate(string file)
		{
			var inflated = new MemoryStream();
			using (var gzip = new GZipStream(File.OpenRead(file), CompressionMode.Decompress)) gzip.CopyTo(inflated);
			return inflated.ToArray();
		}
	}
}
