using System;
using System.Data;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
#if(WorkFlow)
using Welririx.Core.Document;
#endif

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

using Welririx.Search;

using Welririx.Inventory.Setup;


namespace Welririx.Inventory.Setup
{
	/// <summary>
	/// This class defines the functionality of the Component. Where the Applet
	/// control's responsabilities are to transfer data between this class and the
	/// Applet's view to realize the screen, this class is responsible for overall
	/// functionality of this component.
	/// </summary>
	public class StockAreaPopupApplet : SearchApplet
	{
		string m_StockArea = "";
		private bool m_ModalView;

		/// <summary>
		/// Saves entry state values in the cache, making them available when the applet is 
		/// reloaded.
		/// </summary>
		protected override void SaveStateSettings()
		{
			base.SaveStateSettings();

        	SaveStateValue("SV_STOCKAREA", m_StockArea);
            SaveStateValue("SV_MODALVIEW", m_ModalView);
        }

		/// <summary>
		/// Gets entry state values from the cache.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			Result result = base.RetrieveStateSettings();

			m_StockArea = (String)GetStateValue("SV_STOCKAREA");
			m_ModalView = (bool)GetStateValue("SV_MODALVIEW");
		
			return result;
		}

		/// <summary>
		/// Removes entry values from the cache.
		/// Entry values must be cleaned up when the user does not want the screen state to
		/// be preserved.
		/// </summary>
		protected override void CleanUpStateSettings ()
		{
			base.CleanUpStateSettings();

		    ClearStateValue("SV_STOCKAREA");
            ClearStateValue("SV_MODALVIEW");
		}
		#region Public members

		/// <summary>
		/// Builds the screen's default specific settings.
		/// </summary>
		/// <remarks>
		/// This method does not call the InitControls method because this is called automatically 
		/// as the BuildScreenApplet method is called.
		/// </remarks>
		/// <returns>SUCCESS if no error occured, an Error otherwise.</returns>
		public override Result InitView()
		{
			Result result = Result.Success;
            m_ModalView = true;
			base.InitView(true, true, PagePath + "/StockAreaSearchPopup.ascx");
			return result;
		}
        public Result InitView(bool bModal)
        {
            Result result = Result.Success;
            m_ModalView = bModal;
            base.InitView(bModal, true, PagePath + "/StockAreaSearchPopup.ascx");
            return result;
        }

		public Result InitView(string sStkArea)
		{
			m_StockArea = sStkArea;
			return InitView();
		}
        public Result InitView(bool bModal, string sStkArea)
        {
            m_ModalView = bModal;
            m_StockArea = sStkArea;
            return InitView (bModal);
        }

		/// <summary>
		/// Performs the required operation when this Applet is loaded for the first time. 
		/// Usually it involves performing an automatic query.
		/// </summary>
		/// <returns>SUCCESS if no error occured, an Error otherwise.</returns>
		/// <remarks>
		/// This overriden method performs the Initial Load the Parametric Search way.
		/// </remarks>
		protected override Result InitialLoad()
		{
			if (m_StockArea != "")
			{
				EditBox ebSA = FindControl("SearchEdit_ebPartNumber") as EditBox;
				if (ebSA != null && m_StockArea != null && m_StockArea != "")
				{
					ebSA.Text = m_StockArea;
				}
			}

			return PerformSearch();
		}

		/// <summary>
		/// When overriden in a deriving class, defines the search that retrieves and positions
		/// the correct rows.
		/// </summary>
		/// <returns>SUCCESS if no error occured, an Error otherwise.</returns>
		public override Result PerformSearch()
		{
			string product, stkArea;
			stkArea = string.Empty;
			object oStkArea;
			DBOperativeCollection selectOperatives = new DBOperativeCollection();
			
			product = "Inventory";
			string deletedBind = "StockArea.IsDeleted";

			EditBox ebSA = (EditBox)FindControl("SearchEdit_ebPartNumber");
			if (ebSA == null)
			{
				oStkArea = GetControlValueContaining("SearchEdit_ebPartNumber");
				if(oStkArea != null)
				{
					stkArea = oStkArea.ToString();
				}
			}
			else
			{
				stkArea = ebSA.Text;
			}
    		if(stkArea != string.Empty)
			{
				selectOperatives.Add(new IDOperativeByCommonID(product, "StockArea.StockArea", ComparisonOperator.StartsWith, stkArea));
			}

			selectOperatives.Add(new IDOperativeByCommonID(product, deletedBind, ComparisonOperator.Equal, 0));
			
			return PerformSearch(selectOperatives, false);
		}

		private bool HaveStockAreaAccRight(int intSA)
        {
			Result result = Result.Success;
			bool bHaveStockAreaAccess = false;
			
			IStockArea stockArea = NewComponent<IStockArea>();
			stockArea.StockAreaKey = intSA ;
			result = stockArea.LoadByKey();
			if (result.IsSuccess && !result.IsNoDataFound)
			{
				bHaveStockAreaAccess = stockArea.HasStockAreaAccess();
			}

			return bHaveStockAreaAccess;
		}

		/// <summary>
		/// Loads the applet's grid with the data resulting from the search.
		/// </summary>
		/// <param name="table">Contains the rows resulting from the search. </param>
		/// <param name="gridState">The grid in the applet. </param>
		/// <returns>SUCCESS if no error occured, an Error otherwise.</returns>
		protected override Result LoadGridData(DataTablePager table, GridState gridState)
		{
			Result result = Result.Success;
			DataTable dbTable = new DataTable();
			DataColumn dtCol = null;
			DataRow dtRow = null;

			foreach(DataColumn col in table.Columns)
			{
				dtCol = new DataColumn(col.ColumnName, col.DataType, col.Expression, col.ColumnMapping);
				dtCol.Caption = col.Caption;
				dbTable.Columns.Add(dtCol);
			}

			int stkAreakey = 0;
			foreach(DataRow dr in table.Rows)
			{
				stkAreakey = Convert.ToInt32(dr["STKAREAKEY"].ToString());
				if(HaveStockAreaAccRight(stkAreakey))
				{
					dtRow = dbTable.NewRow();
					dtRow.ItemArray = dr.ItemArray;
					dbTable.Rows.Add(dtRow);
				}
			}
			gridState.AddData(dbTable);

			return result;
		}

		/// <summary>
		/// Performs the default action when a row is selected.
		/// </summary>
		/// <returns>SUCCESS if no error occured, an Error otherwise.</returns>
		public override Result DefaultSelectRule()
		{
			Result result = Result.Success;
			string stkArea = string.Empty;
			GridState _sGridState = (GridState)GetControlValueContaining("sGrid");
			if (_sGridState != null && _sGridState.SelectedRows.Count == 1)
			{
				foreach (GridState.GridCell _gCell in _sGridState.SelectedRows[0].Cells)
				{
					if(_gCell.Column.Bind == "StockArea.StockArea")
					{
						stkArea = _gCell.Value.ToString();
						break;
					}
				}
				if(m_ModalView)
				{
					CloseModalView(false, stkArea);
				}
				else
				{
					result += CloseView (stkArea);
				}
			}
			return result ;
		}
		#endregion			
	}
}
