namespace Welririx.Inventory
{
	/// <summary>
	/// A part of the catalog.
	/// </summary>
	public interface IPartCatalog
	{
	}

	public class PartCatalogComponent : IPartCatalog
	{
	}
}
