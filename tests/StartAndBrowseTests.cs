/*
 * Checks the start-up state, browsing the all-maps list page by page and falling back to a second
 * host for the list. The tests read the start log, folders on disk, components on the menu object,
 * the rendered screen and PlayerPrefs counters. The host test edits served content files and
 * restores them in finally so other tests see the original list.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartAndBrowseTests
	{
		[Fact]
		public void StartSetsUpTheAppAndOpensTheAllMapsList()
		{
			App.NewData();
			App.World("w1", "My World", "0 64 0");
			menu app = App.Start(newData: false);
			// The start log shows the store set up with the unlock product and nothing owned, and
			// an interstitial ad loaded.
			Assert.Contains("Store: initialised with net.example.mcbuilder.unlocklocation; nothing owned", App.startOutput);
			Assert.Contains("Ads: interstitial ADMOB_ANDROID_INTERSTITIAL_ID loaded", App.startOutput);
			Assert.True(Directory.Exists(Path.Combine(App.dataDir, "Configs")) && Directory.Exists(Path.Combine(App.dataDir, "Schematics")));
			Assert.True(app.GetComponent<tests>() && app.GetComponent<cp>() && app.GetComponent<socialFb>());
			Assert.True(tests.testsLoaded);
			Assert.False(cp.cpIsShowed);
			// Start opens the all-maps list at page 1 of 3, and each listed panel or menu must be
			// absent from the screen.
			string screen = App.WaitFor("Page: 1/3");
			Assert.Contains("mapList [canvas ScreenSpaceCamera]", screen);
			foreach (string hidden in new[] { "menuMain", "panelLimits", "panelMessages", "panelCp", "panelInAppContact", "panelInAppFeedback", "panelDialog", "mapDetailPanel", "panelInstallResultsSchematic", "imageMapSubmit", "mapSearchDialogImage" })
				Assert.DoesNotContain(hidden, screen);
		}

		[Fact]
		public void BrowsingPagesThroughAllMapsToTheLastPartPageAndRecordsEachTurn()
		{
			App.NewData();
			App.World("w1", "My World", "0 64 0");
			App.Start(newData: false);
			string page1 = App.WaitFor("\" Pirate Ship \"");
			Assert.Contains("textMapListHeader \"Page: 1/3\"", page1);
			// A full page shows 10 names and 10 thumbnail sprites.
			Assert.Equal(10, App.Count(page1, "textMapName"));
			Assert.Equal(10, App.Count(page1, "[sprite 00"));
			// The previous button is disabled on the first page and the next button on the last
			// page.
			Assert.Contains("buttonMapListPrevPage [button, disabled]", page1);

			App.Run("click buttonMapListNextPage");
			string page2 = App.WaitFor("\" Haunted Manor \"");
			Assert.Contains("textMapListHeader \"Page: 2/3\"", page2);
			Assert.Equal(10, App.Count(page2, "textMapName"));
			Assert.DoesNotContain("Pirate Ship", page2);
			Assert.Contains("buttonMapListNextPage [button]", page2);
			Assert.Contains("buttonMapListPrevPage [button]", page2);
			// The counter is keyed by the page the click was made on. Going from page 1 to 2 bumps
			// group_1, and going from page 3 back to 2 bumps group_3.
			Assert.Equal(1, PlayerPrefs.GetInt("ce_buttonNextPage_v2_group_1"));

			App.Run("click buttonMapListNextPage");
			string page3 = App.WaitFor("\" Floating Garden \"");
			Assert.Contains("textMapListHeader \"Page: 3/3\"", page3);
			// The last page holds one map, so pages of 10, 10 and 1 give 21 maps in all.
			Assert.Equal(1, App.Count(page3, "textMapName"));
			Assert.Contains("buttonMapListNextPage [button, disabled]", page3);

			App.Run("click buttonMapListPrevPage");
			// The predicate also requires the header to read 2/3, so the wait cannot end on a
			// stale screen.
			App.WaitFor("\" Haunted Manor \"", s => s.Contains("Page: 2/3"));
			Assert.Equal(1, PlayerPrefs.GetInt("ce_buttonPrevPage_v2_group_3"));
		}

		[Fact]
		public void TheListComesFromTheMirrorWhenTheFirstHostFails()
		{
			// The first host's list is moved away and a title in the mirror's list is renamed.
			// Seeing "Mirror Castle" therefore shows the list came from the mirror.
			string list = Path.Combine(App.content, "maps-host.example/schematics/globals/directories_and.txt");
			string mirror = Path.Combine(App.content, "cdn-host.example/schematics/globals/directories.txt");
			string mirrorList = File.ReadAllText(mirror);
			File.Move(list, list + ".off");
			File.WriteAllText(mirror, mirrorList.Replace("Castle on the Hill", "Mirror Castle"));
			try
			{
				App.Start();
				App.WaitFor("\" Mirror Castle \"");
			}
			finally
			{
				File.Move(list + ".off", list);
				File.WriteAllText(mirror, mirrorList);
			}
		}
	}
}
