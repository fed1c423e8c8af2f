/*
 * Drives the stock area popup on the shared site as different users. The tests check that the rows
 * follow the user's access, that the OK, Clear and Search posts change the grid as expected, and
 * that closing hands back the checked area.
 */
using Xunit;

namespace Welririx.Inventory.Tests
{
	[Collection("site")]
	public class StockAreaPopupTests
	{
		/// <summary>
		/// Each test appends its own user name, which the page keeps in the session as the
		/// signed-in user.
		/// </summary>
		const string Open = "applet=StockAreaPopupApplet&user=";

		[Fact]
		public void FindsSelectsAndReturnsAStockArea()
		{
			Popup popup = new Popup(Open + "ann&sStkArea=NOR");

			Assert.Equal("NOR", popup.Box("ebPartNumber"));
			Assert.Equal(new[] { "1 NORTH North warehouse" }, popup.Rows);
			Assert.Equal("returned (modal): NORTH", popup.Select("NORTH").Status);
		}

		[Fact]
		public void ListsOnlyTheAreasTheUserMayUse()
		{
			Popup popup = new Popup(Open + "bob");

			Assert.Equal(new[] { "3 NORTHEAST North-east yard" }, popup.Rows);
			// Close hands back no values, so nothing follows the colon.
			Assert.Equal("returned (modal): ", popup.Click("Close").Status);
		}

		[Fact]
		public void ClosesOnlyWithACheckedRow()
		{
			Popup popup = new Popup(Open + "ann&bModal=false&sStkArea=S");

			Assert.Equal(new[] { "5 SOUTH South warehouse" }, popup.Click("OK").Rows);
			Assert.Equal("not modal", popup.Status);
			Assert.Empty(popup.Click("Clear").Rows);
			Assert.Equal("", popup.Box("ebPartNumber"));
			Assert.Equal(new[] { "1 NORTH North warehouse", "4 FARNORTH Far north depot", "5 SOUTH South warehouse" }, popup.Click("Search").Rows);
			// sGrid=1 checks the row at index 1 of the three rows listed, FARNORTH.
			Assert.Equal("returned (not modal): FARNORTH", popup.Click("Select", "sGrid=1").Status);
		}
	}
}
