/*
 * Shows a search popup that lists stock locations and hands the chosen location name back to the
 * caller. Three state overrides save, restore and clear two values under the same keys: the modal
 * flag and an optional name filter. The string overload of InitView sets a one-time name filter
 * and forces modal mode. InitialLoad then runs PerformSearch, which uses up that filter, excludes
 * blank names and deleted locations, and passes the filters to the base search. DefaultSelectRule
 * reads the single selected grid row and closes the view in modal or non-modal style.
 */
#region Imports

using System;
using Welririx.Core;
using Welririx.Foundation.Exceptions;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.UI.Web.Controls;

using GridState = Welririx.UI.Web.Controls.GridState;
using GridColumn = Welririx.UI.Web.Controls.GridColumn;


#endregion

namespace Welririx.Inventory.Setup
{
	/// <summary>
	///		LocationPopup code behind for popup StockLocation search.
	/// </summary>	
	public class LocationPopupApplet : SearchApplet
	{
		#region "Private Member Variables"

		bool m_ModalView;
		string stockLocation = String.Empty;
			
		#endregion

		#region "Public Override Methods"

		protected override void SaveStateSettings()
		{
			base.SaveStateSettings ();

			SaveStateValue("SV_MODALVIEW", m_ModalView);
			SaveStateValue("stockLocation", stockLocation);
		}

		protected override Result RetrieveStateSettings()
		{
			Result res = base.RetrieveStateSettings ();

			// These keys must match the ones written in SaveStateSettings and cleared in
			// CleanUpStateSettings.
			m_ModalView = (bool)GetStateValue("SV_MODALVIEW");
			stockLocation = (string)GetStateValue("stockLocation");

			return res;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();

			ClearStateValue("SV_MODALVIEW");
			ClearStateValue("stockLocation");
		}

		public override Result InitView()
		{
			Result res = Result.Success;

			base.InitView (false, true, PagePath + "/LocationPopup.ascx");			

			return res;
		}


		/// <summary>
		/// Always opens modally; the given name narrows only the next search, because PerformSearch
		/// resets it afterwards.
		/// </summary>
		public Result InitView(string paramStockLocation)
		{
			Result res = Result.Success;

			this.m_ModalView = true;

			this.stockLocation = paramStockLocation;			

			base.InitView (true, true, PagePath + "/LocationPopup.ascx");			

			return res;
		}

		public Result InitView(bool bModal)
		{
			Result res = Result.Success;

			this.m_ModalView = bModal;
						
			base.InitView (bModal, true, PagePath + "/LocationPopup.ascx");			

			return res;
		}

		protected override Result InitialLoad()
		{			
			return PerformSearch ();
		}

		public override Result PerformSearch()
		{
			string prodInvent;
			string locationNameBind;
			DBOperativeCollection collParams = new DBOperativeCollection();

			//////////////////// SETTING UP BUSOBJ/COLUMN NAME ////////////////////

			prodInvent = "Inventory";
			locationNameBind = "StockLocation.LocationName";
				
			//////////////////// CHECK IF SEARCH BY STOCK LOCATION ////////////////////

			if(this.stockLocation != String.Empty)
			{

				// Contains gives a substring match, so a filter of "A1" matches a location named
				// "BIN-A1-2".
				collParams.Add<IStockLocation>
					(
					x => x.LocationName.Contains(this.stockLocation)
					);
				
				//clear it out to stop applying the relation in future searches
				stockLocation = String.Empty;
			}

			//////////////////// ADD THE STOCK LOCATION GRID BINDINGS TO THE SEARCH ////////////////////
			collParams.Add 
				(
					new IDOperativeByCommonID
					(
						prodInvent,
						locationNameBind,
						ComparisonOperator.NotEqual,
						" "
					)
				);
			
			//////////////////// ADD THE DELETED RELATION FROM STOCKLOCATION TABLE ////////////////////
			collParams.Add 
				(
					new IDOperativeByCommonID
					(
							prodInvent, 
							"StockLocation.IsDeleted",
							ComparisonOperator.IsEqual,
							0
					)
				);
			
			/////////////////////////////////////////////////////////////////////////////

			return base.PerformSearch (collParams, false);
		}
		
		public override Result DefaultSelectRule()
		{
			Result res = Result.Success;			
			GridState sGrid = (GridState) GetControlValueContaining("sGrid");

			// With zero or several selected rows the view stays open and Success is returned.
			if (sGrid != null && sGrid.SelectedRows.Count == 1)
			{
				// Takes the second cell of the row as the location name, so this depends on the
				// grid's column order.
				string location = sGrid.SelectedRows[0].Cells[1].Value.ToString();				

				if (m_ModalView)
					CloseModalView(false, location);
				else
					res += CloseView (location);
			}

			return res;
		}

		#endregion
	}
}
