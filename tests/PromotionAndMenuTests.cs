/*
 * Exercises the cross-promotion panel, the A/B test groups, the link buttons and the form, dialog
 * and message panels, checking rendered screen text and the PlayerPrefs counters the app writes.
 * Restarts with newData: false keep saved prefs, which is how the tests show that a click or a
 * group survives a new start. Tests that move served content files aside or set static flags put
 * them back in finally blocks, because later tests read the same content folder and statics.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PromotionAndMenuTests
	{
		[Fact]
		public void CrossPromotionShowsOnceAndOpensTheServedAddress()
		{
			App.Start();
			App.Run("menuShow cpFirstTime");
			string screen = App.WaitFor("panelCp");
			// The panel's image and address text come from the served promotion files, and the
			// address text keeps its trailing newline.
			Assert.Contains("imageCp [sprite 001.jpg", screen);
			Assert.Contains("textCp \"https://apps.example/other-maps-app\n", screen);
			// Clicking the open button logs the address as opened, closes the panel and counts one
			// click under a key built from the address.
			Assert.Contains("OpenURL: https://apps.example/other-maps-app\n", App.Run("click buttonCpOpenAppUrl"));
			Assert.DoesNotContain("panelCp", App.Run("screen"));
			Assert.Equal(1, PlayerPrefs.GetInt("ce_cpOpenUrlClicked_v2_group_https://apps.example/other-maps-app"));
			// After that click, asking for the first-time panel again shows nothing, even after a
			// one-second wait.
			Assert.DoesNotContain("panelCp", App.Run("menuShow cpFirstTime", "wait 1", "screen"));

			// A new start that keeps the saved data still brings the panel back, which lets the
			// cancel path be checked.
			App.Start(newData: false);
			App.Run("menuShow cpFirstTime");
			App.WaitFor("panelCp");
			App.Run("click buttonCpCancel");
			Assert.Contains("mapList [canvas ScreenSpaceCamera]", App.Run("wait 0.1", "screen"));
			// Restarting before reading the pref checks the counter that was loaded back from
			// storage. Its key keeps the newline of the served text.
			App.Start(newData: false);
			Assert.Equal(1, PlayerPrefs.GetInt("ce_cpCancelClicked_v2_group_https://apps.example/other-maps-app\n"));
		}

		[Fact]
		public void CrossPromotionTurnedOffOrWithoutItsTextShowsNoPanel()
		{
			App.Start();
			// Turning the flag on suppresses the panel. It is turned off again in finally so later
			// tests can show it.
			cp.noCp_02 = true;
			try { Assert.DoesNotContain("panelCp", App.Run("menuShow cpFirstTime", "wait 1", "screen")); }
			finally { cp.noCp_02 = false; }

			// With the served text file moved away the panel also stays hidden. The file is moved
			// back even if the assert fails.
			string text = Path.Combine(App.content, "www.mapstudio.example/app_system/cp/001/001.txt");
			File.Move(text, text + ".off");
			try { Assert.DoesNotContain("panelCp", App.Run("menuShow cpFirstTime", "wait 1", "screen")); }
			finally { File.Move(text + ".off", text); }
			// Neither suppressed attempt marks the panel as shown.
			Assert.False(cp.cpIsShowed);
		}

		[Fact]
		public void ABTestsKeepTheirGroupsAcrossStartsAndTakeTheServerValues()
		{
			App.Start();
			// Each install is put in group_a or group_b, and the assert checks that one of these
			// was drawn.
			string contactGroup = tests.inAppContactFormGroup, feedbackGroup = tests.inAppFeedbackFormGroup;
			Assert.Contains(contactGroup, new[] { "group_a", "group_b" });
			App.Run("menuShow menuMain", "wait 1");
			// Once the main menu has loaded the served values, group_a maps to the short contact
			// form and group_b to the long one.
			Assert.Equal(contactGroup == "group_a" ? "contact_short" : "contact_long", tests.inAppContactFormValue);
			Assert.Equal(feedbackGroup == "group_a" ? "feedback_stars" : "feedback_text", tests.inAppFeedbackFormValue);
			string contactValue = tests.inAppContactFormValue;

			// The served tests file is moved away before a restart, so the groups and value
			// asserted below must come from saved data. testsLoaded is still expected to be true.
			string served = Path.Combine(App.content, "maps-host.example/schematics/globals/tests.txt");
			File.Move(served, served + ".off");
			try
			{
				App.Start(newData: false);
				App.Run("menuShow menuMain", "wait 1");
			}
			finally { File.Move(served + ".off", served); }
			Assert.True(tests.testsLoaded);
			Assert.Equal(contactGroup, tests.inAppContactFormGroup);
			Assert.Equal(feedbackGroup, tests.inAppFeedbackFormGroup);
			Assert.Equal(contactValue, tests.inAppContactFormValue);

			App.Run("menuShow contactForm", "menuShow contactForm");
			// Two opens of the contact form raise the counter to 2. Its key joins the group and
			// the value, for example group_a and contact_short.
			Assert.Equal(2, PlayerPrefs.GetInt("ce_button_contactForm_clicked_" + contactGroup + "_" + contactValue));
		}

		[Fact]
		public void EachLinkOpensItsAddressAndTheMainMenuComesBack()
		{
			App.Start();
			// Each link button must log an https address being opened and return to the main menu.
			foreach (string link in new[] { "rateApp", "shareApp", "moreApp", "helpVideo" })
			{
				string output = App.Run("menuShow " + link, "screen");
				Assert.Contains("OpenURL: https://", output);
				Assert.Contains("\nmenuMain\n", output);
			}
		}

		[Fact]
		public void FormsDialogsAndMessagesShowAndGoBack()
		{
			App.Start();
			App.WaitFor("\" Castle on the Hill \"");
			Assert.Contains("panelInAppContact\n  textContactForm \"Contact Form\"", App.Run("menuShow contactForm", "screen"));
			Assert.Equal(1, PlayerPrefs.GetInt("ce_button_contactForm_clicked_" + tests.inAppContactFormGroup + "_" + tests.inAppContactFormValue));
			string screen = App.Run("menuShow feedbackForm", "screen");
			Assert.Contains("panelInAppFeedback", screen);
			// Opening the feedback form replaces the contact panel rather than stacking on it.
			Assert.DoesNotContain("panelInAppContact", screen);
			Assert.Equal(1, PlayerPrefs.GetInt("ce_button_feedbackForm_clicked_" + tests.inAppFeedbackFormGroup + "_" + tests.inAppFeedbackFormValue));
			Assert.Contains("panelDialogYesNo", App.Run("menuShow dialog", "screen"));
			Assert.Contains("panelCp", App.Run("menuShow cpShow", "screen"));

			// The messages command takes the text to show and the menu to return to. Continue then
			// hides the panel and brings that menu back.
			screen = App.Run("messages \"Maps are updated\" menuMain", "screen");
			Assert.Contains("buttonMessagesMessage [button]\n      Text \"Maps are updated\"", screen);
			screen = App.Run("messagesButtonContinue", "screen");
			Assert.DoesNotContain("panelMessages", screen);
			Assert.Contains("\nmenuMain\n", screen);

			// backToScreen returns to the map list canvas.
			Assert.Contains("mapList [canvas ScreenSpaceCamera]", App.Run("menuShow backToScreen", "screen"));
		}
	}
}
