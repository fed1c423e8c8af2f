/*
 * Drives the part popup on the shared site. Each query key picks an InitView overload by its
 * parameter names. The tests then check the boxes, the grid rows and the values handed back, for
 * both catalog parts and stocked parts. Clicks post the form as the page rendered it, with the
 * named fields replaced.
 */
using Xunit;

namespace Welririx.Inventory.Tests
{
	[Collection("site")]
	public class PartPopupTests
	{
		const string Open = "applet=PartPopupApplet&user=ann";

		[Fact]
		public void FindsSelectsAndReturnsACatalogPart()
		{
			Popup popup = new Popup(Open + "&partNumber=P-1");

			Assert.Equal("P-1", popup.Box("ebPartNumber"));
			Assert.Equal(new[] { "P-100 Hex bolt Fastener Bolt" }, popup.Rows);
			Assert.Equal("returned (modal): P-100 | Hex bolt", popup.Select("P-100").Status);
		}

		[Fact]
		public void SearchesTheCatalogByTheBoxesAndClears()
		{
			Popup popup = new Popup(Open + "&partNumber=P-1");

			// The field replaces the value that the box was rendered with before the post.
			Assert.Equal(new[] { "P-200 Flat washer Fastener Washer" }, popup.Click("Search", "ebPartNumber=P-2").Rows);
			Assert.Equal("", popup.Click("Clear").Box("ebPartNumber"));
			Assert.Equal(new[] { "P-100 Hex bolt Fastener Bolt", "P-200 Flat washer Fastener Washer" }, popup.Click("Search", "ebPartClassification=fast").Rows);
			// The classification box is set to empty because the post would otherwise resend the
			// fast filter left from the last search.
			Assert.Equal(new[] { "P-300 Garden hose Plumbing Hose" }, popup.Click("Search", "ebPartClassification=", "ebSubClass=hose").Rows);
		}

		[Fact]
		public void FindsSelectsAndReturnsAStockedPart()
		{
			Popup popup = new Popup(Open + "&partNumber=&stockArea=NORTH");

			Assert.Equal(new[] { "P-100 Hex bolt A-01 NORTH", "P-200 Flat washer A-02 NORTH" }, popup.Rows);
			Assert.Equal("returned (modal): P-200 | Flat washer | A-02", popup.Select("P-200").Status);
		}

		[Fact]
		public void OpensWithNoAreaFilterForAnUnknownArea()
		{
			Popup popup = new Popup(Open + "&partNumber=P-&stockArea=NOWHERE");

			// P-100 is expected twice, once for each location that stocks it.
			Assert.Equal(new[] { "P-100 Hex bolt A-01 NORTH", "P-200 Flat washer A-02 NORTH", "P-300 Garden hose B-10 SOUTH", "P-100 Hex bolt B-10 SOUTH" }, popup.Rows);
		}

		[Fact]
		public void KeepsTheAreaAndLocationFiltersOnClear()
		{
			Popup popup = new Popup(Open + "&partNumber=&stockAreaKey=5&stockLocationKey=3");

			Assert.Equal(new[] { "P-100 Hex bolt B-10 SOUTH" }, popup.Click("Search", "ebDescription=bolt").Rows);
			// After Clear and Search the description filter is gone, but the area key 5 from the
			// opening still limits the rows.
			Assert.Equal(new[] { "P-300 Garden hose B-10 SOUTH", "P-100 Hex bolt B-10 SOUTH" }, popup.Click("Clear").Click("Search").Rows);
			Assert.Equal(new[] { "P-100 Hex bolt A-01 NORTH" }, new Popup(Open + "&partNumber=P-100&stockLocationKey=1").Rows);
			// The key StockAreaKey still finds the overload, because parameter names are matched
			// ignoring case.
			Assert.Equal(new[] { "P-300 Garden hose B-10 SOUTH", "P-100 Hex bolt B-10 SOUTH" }, new Popup(Open + "&StockAreaKey=5").Rows);
		}
	}
}
