/*
 * Checks skin model UV mapping and touch handling, the loading spinner's turn rate and the share
 * spike, using App commands and Unity objects in the running scene. Uv reads the uv command's
 * space-separated list of u,v pairs for one skin part.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SkinAndShareTests
	{
		/// <summary>
		/// Returns the pair at the given index. For example, index 20 of skin_classic/head is
		/// expected to read "0,0.5".
		/// </summary>
		static string Uv(string part, int index) { return App.Run("uv " + part).Trim().Split(' ')[index]; }

		[Fact]
		public void EachSkinPartMapsItsFacesOnStart()
		{
			App.Start();
			Assert.Equal("0,0.5", Uv("skin_classic/head", 20));
			Assert.Equal("0.125,0.75", Uv("skin_classic/head", 2));
			Assert.Equal("0.6875,0.375", Uv("skin_classic/arm_left", 3));
			Assert.Equal("0.3125,0.4375", Uv("skin_64X64/jacket", 2));
			Assert.Equal("0.75,0", Uv("skin_64X64/sleeve_left", 20));
			// The right sleeve also yields 24 pairs.
			Assert.Equal(24, App.Run("uv skin_64X64/sleeve_right").Trim().Split(' ').Length);
		}

		[Fact]
		public void ATapShowsItsSkinButALongPressOrADragDoesNot()
		{
			App.Start();
			// A 0.4 hold, and a 0.05 tap that moves 100, both leave the detail text empty. A plain
			// tap fills the text and the image with that skin.
			Assert.Contains("textSkinDetail \"\"", App.Run("tap skin_64X64/jacket 0.4", "screen"));
			Assert.Contains("textSkinDetail \"\"", App.Run("tap skin_64X64/jacket 0.05 100", "screen"));
			string screen = App.Run("tap skin_64X64/jacket", "screen");
			Assert.Contains("textSkinDetail \"skin_64X64\"", screen);
			Assert.Contains("imageSkinDetail [sprite skin_64X64.png 64x64]", screen);
			Assert.Contains("textSkinDetail \"skin_classic\"", App.Run("tap skin_classic/leg", "screen"));
		}

		[Fact]
		public void TheLoadingButtonTurnsAFullTurnASecondWhileShown()
		{
			App.Start();
			Transform spinner = GameObject.Find("loadingButton").transform;
			float before = spinner.eulerAngles.z;
			App.Run("wait 0.25");
			// The z angle falls as the spinner turns. Adding 360 before the modulo keeps the
			// result in 0 to 360 when z wraps. A full turn a second gives about 90 degrees in 0.25
			// s, and the range allows for frame timing.
			float turned = (before - spinner.eulerAngles.z + 360f) % 360f;
			Assert.InRange(turned, 60f, 130f);
		}

		[Fact]
		public void TheShareSpikeSharesTheStoreLinkAfterFiveSeconds()
		{
			App.Start(withShareSpike: true);
			Assert.Contains("Facebook: initialised", App.startOutput);
			// Nothing is shared by 4.5 s, and a share is logged by 5.5 s.
			Assert.DoesNotContain("Facebook: share", App.Run("wait 4.5"));
			Assert.Contains("Facebook: share https://play.google.com/store/apps/details?id=net.zaldetor.mcmaps", App.Run("wait 1"));
			// Sharing a map adds its quoted title to the same store link.
			Assert.Contains("Facebook: share https://play.google.com/store/apps/details?id=net.zaldetor.mcmaps title \"Pirate Ship\"", App.Run("shareMapFromUnity \"Pirate Ship\""));
		}
	}
}
