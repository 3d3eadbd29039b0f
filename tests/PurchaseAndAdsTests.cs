/*
 * Covers the store purchase, restore and ad flows through the store and ad objects the tests
 * control. The store answers purchases unpaid unless StandInStore.current approves one. Each test
 * checks the log lines returned by App.Run, the screen, PlayerPrefs or the worlds folder on disk.
 * StartOnTheDetails gives several tests the same starting point: fresh data with one world, with a
 * map's details open.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	public class PurchaseAndAdsTests
	{
		/// <summary>
		/// Writes the world before starting with newData: false so the start keeps it. Waiting for
		/// "Width: " means the details panel has rendered.
		/// </summary>
		static void StartOnTheDetails(string map)
		{
			App.NewData();
			App.World("w1", "My First World", "40 70 -20");
			App.Start(newData: false);
			App.WaitFor("\" Pirate Ship \"");
			App.Run("click " + map + "/buttonDetails");
			App.WaitFor("Width: ");
		}

		[Fact]
		public void EachBuyIsAnsweredUnpaidAndPutsItsButtonBack()
		{
			StartOnTheDetails("0001");
			Assert.Contains("panelDialogLocationIAP", App.Run("menuShow locationIAP", "screen"));
			// Opening the location purchase dialog counts one click under the A/B-tagged key.
			Assert.Equal(1, PlayerPrefs.GetInt("ce_iapShowInSchematicDetailsClicked_v2_group_v2_val"));
			Assert.Contains("Store: purchase of net.example.mcbuilder.unlocklocation answered unpaid", App.Run("menuShow mainMenuIAP"));
			// An unpaid answer puts the purchase button's label back.
			Assert.Contains("mainMenuButtonIAP [button]\n    Text \"Remove Ads & Limits\"", App.Run("screen"));

			Assert.Contains("answered unpaid", App.Run("menuShow panelLimits", "click buttonPanelLimitsIAP"));
			Assert.Contains("buttonPanelLimitsIAP [button]\n    Text \"Remove ads & all limits with this in-app purchase\"", App.Run("screen"));
			// Unpaid purchases leave no ownership key, neither in memory nor in the saved prefs
			// file on disk.
			Assert.False(PlayerPrefs.HasKey(menu.kProductIDNonConsumable));
			Assert.DoesNotContain(menu.kProductIDNonConsumable, File.ReadAllText(Path.Combine(App.dataDir, "PlayerPrefs.txt")));
		}

		[Fact]
		public void AnApprovedPurchaseIsKeptAcrossANewStart()
		{
			StartOnTheDetails("0001");
			App.Run("menuShow mainMenuIAP");
			// Approving returns Complete, stores the owned key as 1 and, after a short wait,
			// leaves the main menu on screen.
			Assert.Equal(PurchaseProcessingResult.Complete, StandInStore.current.ApprovePurchase(menu.kProductIDNonConsumable));
			string screen = App.Run("wait 0.1", "screen");
			Assert.Contains("menuMain", screen);
			Assert.Equal(1, PlayerPrefs.GetInt(menu.kProductIDNonConsumable));

			App.Start(newData: false);
			App.WaitFor("\" Castle on the Hill \"");
			// After a restart the owned key holds, so opening the details logs no ad being shown
			// and the unlock button renders disabled.
			Assert.DoesNotContain("shown", App.Run("click 0001/buttonDetails"));
			screen = App.WaitFor("Text \"Select install position:\"");
			Assert.Contains("buttonUnlockLocation [button, disabled]", screen);
		}

		[Fact]
		public void RestoreIsAnsweredUnpaidAndPutsItsButtonBack()
		{
			App.Start();
			Assert.Contains("Store: restore answered unpaid", App.Run("menuShow restorePurchase"));
			Assert.Contains("mainMenuButtonRestore [button]\n    Text \"Restore Purchase\"", App.Run("screen"));
			Assert.False(PlayerPrefs.HasKey(menu.kProductIDNonConsumable));
		}

		[Fact]
		public void TheBannerLoadsThenShows()
		{
			App.Start();
			// The first call loads the banner and shows it. The second call only shows the banner
			// that is already loaded.
			Assert.Contains("Ads: banner ADMOB_ANDROID_BANNER_ID loaded and shown", App.Run("showAdmobBanner"));
			Assert.Contains("Ads: banner ADMOB_ANDROID_BANNER_ID shown", App.Run("showAdmobBanner"));
		}

		[Fact]
		public void AWatchedRewardedVideoInstallsTheChosenMap()
		{
			StartOnTheDetails("0003");
			// Picking index 1 of the worlds dropdown chooses the world created in
			// StartOnTheDetails as the target. A fully watched video then installs the map there.
			string output = App.Run("pick dropdownWorlds 1", "menuShow panelLimits", "click buttonPanelLimitsRewardVideo");
			Assert.Contains("Ads: rewarded video ADMOB_ANDROID_REWARDED_ID loaded", output);
			Assert.Contains("Ads: rewarded video shown, watched to the end", output);
			App.WaitFor("Sky Island Parkour has been installed into My First World");
			// The worlds folder goes from the one created world to two subfolders after the
			// install.
			Assert.Equal(2, Directory.GetDirectories(App.Worlds).Length);
		}

		[Fact]
		public void ARewardedVideoClosedEarlyLeavesTheLimitsPanel()
		{
			StartOnTheDetails("0003");
			// With the early-close flag set, the video gives no reward. The limits panel stays up,
			// no install result shows and the worlds folder keeps one subfolder.
			AdStandIn.videoClosedEarly = true;
			Assert.Contains("closed early", App.Run("pick dropdownWorlds 1", "menuShow panelLimits", "click buttonPanelLimitsRewardVideo"));
			string screen = App.Run("wait 1", "screen");
			Assert.Contains("panelLimits", screen);
			Assert.DoesNotContain("panelInstallResultsSchematic", screen);
			Assert.Single(Directory.GetDirectories(App.Worlds));
		}
	}
}
