/*
 * Drives the location popup on the shared site: it opens with a name filter, searches, and closes
 * with a selected row, checking the grid's rows, each read as its cells joined by spaces, and the
 * status line.
 */
using Xunit;

namespace Welririx.Inventory.Tests
{
	/// <summary>
	/// xUnit makes one Site for this collection and runs its tests one after another.
	/// </summary>
	[Collection("site")]
	public class LocationPopupTests
	{
		const string Open = "applet=LocationPopupApplet&user=ann";

		[Fact]
		public void FindsSelectsAndReturnsAStockLocation()
		{
			// The query key paramStockLocation chooses the InitView overload that has a parameter
			// of that name.
			Popup popup = new Popup(Open + "&paramStockLocation=A-0");

			Assert.Equal(new[] { "1 A-01", "2 A-02" }, popup.Rows);
			Assert.Equal("modal", popup.Status);
			Assert.Equal("returned (modal): A-02", popup.Select("A-02").Status);
		}

		[Fact]
		public void FiltersByNameOnlyTheFirstSearch()
		{
			Popup popup = new Popup(Open + "&paramStockLocation=B");

			Assert.Equal(new[] { "3 B-10" }, popup.Rows);
			// The Search post sends no name, so it is expected to list all three locations.
			Assert.Equal(new[] { "1 A-01", "2 A-02", "3 B-10" }, popup.Click("Search").Rows);
		}

		[Theory]
		[InlineData("", "not modal")]
		[InlineData("&bModal=false", "not modal")]
		[InlineData("&bModal=true", "modal")]
		public void ClosesModalOrNotAsOpened(string arguments, string modal)
		{
			Popup popup = new Popup(Open + arguments);

			// With no row checked, Select leaves the popup open, so the status still shows the
			// modal flag from the session.
			Assert.Equal(modal, popup.Click("Select").Status);
			Assert.Equal("returned (" + modal + "): B-10", popup.Select("B-10").Status);
		}
	}
}
