/*
 * Drives the running app with App commands and checks the rendered screen text for the featured
 * list and the title search. Most tests wait for a known title of the all-maps list before acting,
 * so the first fetch has finished. One test opens the featured view straight after start to cover
 * the case where nothing has been fetched yet.
 */
using Xunit;

namespace Tests
{
	public class FeaturedAndSearchTests
	{
		/// <summary>
		/// The titles the featured list is expected to hold; their count is the number of
		/// textMapName entries asserted on the featured page.
		/// </summary>
		static readonly string[] featured = { "Sky Island Parkour", "Ice Spikes Lodge", "Dragon Arena" };

		[Fact]
		public void FeaturedShowsTheFeaturedMapsAndItsPagesStayOnThem()
		{
			App.Start();
			App.WaitFor("\" Pirate Ship \"");
			App.Run("menuShow mapsFeatured");
			string screen = App.WaitFor("\" Dragon Arena \"");
			Assert.Contains("textMapListHeader \"Page: 1/1 of Featured Maps: \"", screen);
			Assert.Equal(featured.Length, App.Count(screen, "textMapName"));
			foreach (string title in featured) Assert.Contains("textMapName \" " + title + " \"", screen);

			App.Run("mapListButtonNextPage mapsFeatured");
			// All three maps fit on one page, so turning past it moves the header to page 2 of 1
			// and leaves no map names on screen.
			screen = App.WaitFor("Page: 2/1 of Featured Maps: ");
			Assert.Equal(0, App.Count(screen, "textMapName"));
		}

		[Fact]
		public void FeaturedOpenedBeforeAnyFetchFetchesIt()
		{
			App.Start();
			// No wait for the all-maps list here, so the featured view has to fetch its own data
			// before Dragon Arena can appear.
			App.Run("menuShow mapsFeatured");
			string screen = App.WaitFor("\" Dragon Arena \"");
			Assert.Equal(featured.Length, App.Count(screen, "textMapName"));
		}

		[Fact]
		public void SearchShowsTheMapsWhoseTitleHoldsTheWord()
		{
			App.Start();
			App.WaitFor("\" Pirate Ship \"");
			App.Run("menuShow mapSearch", "type inputFieldMapSearch CASTLE", "click buttonMapSearch");
			// The predicate holds the wait until exactly two names render, because the header can
			// show before the list fills. The upper-case word still matches mixed-case titles.
			string screen = App.WaitFor("Page: 1/1 of Search Results: CASTLE", s => App.Count(s, "textMapName") == 2);
			Assert.Contains("textMapName \" Castle on the Hill \"", screen);
			Assert.Contains("textMapName \" Desert Castle Ruins \"", screen);
		}

		[Fact]
		public void SearchForAWordInNoTitleOrForNothingShowsTheNoMapMessage()
		{
			App.Start();
			App.WaitFor("\" Pirate Ship \"");
			foreach (string word in new[] { "zebra", "" })
			{
				// Both a word found in no title and an empty word end in the no-map message. A
				// fixed one-second wait is used because no result title appears to wait for.
				App.Run("menuShow mapSearch", "type inputFieldMapSearch " + word, "click buttonMapSearch", "wait 1");
				string screen = App.Run("screen");
				Assert.Contains("mapSearchMessages \"No map found", screen);
				Assert.DoesNotContain("mapListPreFab(Clone)", screen);
				Assert.Equal(0, App.Count(screen, "textMapName"));
			}
		}
	}
}
