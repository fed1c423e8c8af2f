using Xunit;

namespace Welririx.Inventory.Tests
{
	[Collection("site")]
	public class StockAreaPopupTests
	{
		[Fact]
		public void FindsSelectsAndReturnsAStockArea()
		{
			Popup popup = new Popup("applet=StockAreaPopupApplet&user=ann&sStkArea=NOR");

			Assert.Equal("NOR", popup.Box("ebPartNumber"));
			Assert.Equal(new[] { "1 NORTH North warehouse" }, popup.Rows);
			Assert.Equal("returned (modal): NORTH", popup.Select("NORTH").Status);
		}
	}
}
