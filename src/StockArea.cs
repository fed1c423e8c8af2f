using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Inventory
{
	/// <summary>
	/// A stock area: its key, its code (StockArea), and which users may use it.
	/// </summary>
	public interface IStockArea
	{
		int StockAreaKey { get; set; }
		string StockArea { get; set; }
		Result LoadByKey();
		Result LoadByID();
		bool HasStockAreaAccess();
	}

	public class StockAreaComponent : IStockArea
	{
		public int StockAreaKey { get; set; }
		public string StockArea { get; set; }

		/// <summary>Loads the stock area whose key is StockAreaKey; NoDataFound when there is none.</summary>
		public Result LoadByKey()
		{
			return Load(Rows("StockArea").FirstOrDefault(r => (int)r["StockAreaKey"] == StockAreaKey));
		}

		/// <summary>Loads the stock area whose code is StockArea; NoDataFound when there is none.</summary>
		public Result LoadByID()
		{
			return Load(Rows("StockArea").FirstOrDefault(r => (string)r["StockArea"] == StockArea));
		}

		/// <summary>Whether the signed-in user may use this stock area.</summary>
		public bool HasStockAreaAccess()
		{
			return Rows("StockAreaAccess").Any(r => (int)r["StockAreaKey"] == StockAreaKey
				&& (string)r["UserName"] == Thread.CurrentPrincipal.Identity.Name);
		}

		Result Load(DataRow row)
		{
			if (row == null)
				return Result.NoDataFound;
			StockAreaKey = (int)row["StockAreaKey"];
			StockArea = (string)row["StockArea"];
			return Result.Success;
		}

		static IEnumerable<DataRow> Rows(string table)
		{
			return ProductData.Get("Inventory").Tables[table].Rows.Cast<DataRow>();
		}
	}
}
