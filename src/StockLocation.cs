namespace Welririx.Inventory
{
	/// <summary>
	/// A stock location, named by LocationName.
	/// </summary>
	public interface IStockLocation
	{
		string LocationName { get; set; }
	}

	public class StockLocationComponent : IStockLocation
	{
		public string LocationName { get; set; }
	}
}
