#region Imports

using System;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.UI.Web;
using Welririx.Foundation;
using Welririx.Foundation.Exceptions;
using Welririx.UI.Web.Controls;

using Control = System.Web.UI.Control;
using ComparisonOperator = Welririx.Core.Data.ComparisonOperator;
using GridState = Welririx.UI.Web.Controls.GridState;
using LabelControl = Welririx.UI.Web.Controls.LabelControl;
using ApplicationException = Welririx.Foundation.Exceptions.ApplicationException;
using SearchEdit = Welririx.UI.Web.Controls.SearchEdit;
using TextBox = System.Web.UI.WebControls.TextBox;



#endregion

namespace Welririx.Inventory.Setup
{
	/// <summary>
	///		PartPopup code behind for popup PartCatalog search.
	/// </summary>	
	public class PartPopupApplet : SearchApplet
	{
		#region "Constants"

		private const string STATEVAL_PARTNUMBER		= "_sPartNumber";
		private const string STATEVAL_STOCKAREAKEY		= "_StockAreaKey";
		/// <summary>
		/// Unlike the two keys above, this key has no leading underscore. Every key must stay
		/// distinct from the others used in this applet's state.
		/// </summary>
		private const string STATEVAL_STOCKLOCATIONKEY	= "StockLocationKey";
		private const string STATEVAL_SHOWPARTLOCATION	= "ShowPartLocation";
		private const string PAGE_PARTPOPUP				= "/PartPopup.ascx";
		private const string PAGE_PARTPOPUPWITHSTOCKLOCATION = 
			"/PartPopupWithStockLocation.ascx";
		private const string PAGE_RESOURCE				= "Welririx.Inventory.resx";
		private const string RESOURCE_POPUP				= "PartPopup";
		private const string EB_PARTNUMBER				= "SearchEdit_ebPartNumber";
		private const string EB_DESCRIPTION				= "SearchEdit_ebDescription";
		private const string EB_PARTCLASS				= "SearchEdit_ebPartClassification";
		private const string EB_PARTSUBCLASS			= "SearchEdit_ebSubClass";
		private const string GR_GRID					= "sGrid";
		private const string GC_PARTNO					= "PRTNO";
		private const string GC_PARTDESC				= "PRTDESC";				
		private const string GC_STOCKLOC				= "STKLOC";
		private const string GC_STOCKLOCKEY				= "STKLOCKEY";
		private const string BUSOBJ_STOCKINFORMATION	= "StockInformation";
		private const string BUSOBJ_PART				= "Part";
		private const string BUSOBJ_PARTCATALOG			= "PartCatalog";
		private const string BUSOBJ_LOCATION			= "StockLocation";
		private const string BUSOBJ_STOCKAREA			= "StockArea";
		private const string COL_ISDELETED				= "IsDeleted";

		private const string GC_BIND_PARTCATALOG_PARTKEY		= "PartCatalog.PartKey";
		private const string GC_BIND_PARTCATALOG_PARTNO			= "PartCatalog.PartNumber";
		private const string GC_BIND_PARTCATALOG_PARTDESC		= "PartCatalog.Description";
		private const string GC_BIND_PARTCATALOG_PARTCLASS		= "PartCatalog.PartClassification";
		private const string GC_BIND_PARTCATALOG_PARTSUBCLASS	= "PartCatalog.SubClass";
		private const string GC_BIND_PARTCATALOG_PART_DELETED	= "PartCatalog.IsDeleted";

		private const string GC_BIND_STOCKINFO_KEY				= "StockInformation.StockInformationKey";
		private const string GC_BIND_STOCKINFO_PARTKEY			= "StockInformation.Part.PartKey";
		private const string GC_BIND_STOCKINFO_PARTNO			= "StockInformation.Part.PartNumber";
		private const string GC_BIND_STOCKINFO_PARTDESC			= "StockInformation.Part.Description";
		private const string GC_BIND_STOCKINFO_LOCATIONNAME		= "StockInformation.StockLocation.LocationName";
		private const string GC_BIND_STOCKINFO_LOCATIONKEY		= "StockInformation.StockLocation.LocationKey";
		private const string GC_BIND_STOCKINFO_STOCKAREAKEY		= "StockInformation.StockArea.StockAreaKey";
		private const string GC_BIND_STOCKINFO_LOCATION_DELETED	= "StockInformation.StockLocation.IsDeleted";
		private const string GC_BIND_STOCKINFO_STOCKAREA_DELETED= "StockInformation.StockArea.IsDeleted";
		private const string GC_BIND_STOCKINFO_DELETED			= "StockInformation.IsDeleted";
		private const string GC_BIND_STOCKINFO_PART_DELETED		= "StockInformation.Part.IsDeleted";

		private const string PROD_INVENTORY				= "Inventory";

		#endregion

		#region  State Properties

		/// <summary>
		/// Every filter property reads and writes applet state directly, so its value survives
		/// postbacks until CleanUpStateSettings clears it.
		/// </summary>
		private string PartNumberFilter
		{
			get { return this.GetStateValue<string>(STATEVAL_PARTNUMBER); }
			set { this.SaveStateValue(STATEVAL_PARTNUMBER, value); }
		}


		/// <summary>
		/// NullDefault.IntDefault means no stock area filter. Any other value adds an equality
		/// condition to the search.
		/// </summary>
		private int StockAreaKeyFilter
		{
			get { return this.GetStateValue<int>(STATEVAL_STOCKAREAKEY); }
			set { this.SaveStateValue(STATEVAL_STOCKAREAKEY, value); }
		}


		private int StockLocationKeyFilter
		{
			get { return this.GetStateValue<int>(STATEVAL_STOCKLOCATIONKEY); }
			set { this.SaveStateValue(STATEVAL_STOCKLOCATIONKEY, value); }
		}


		/// <summary>
		/// When true, the search runs over StockInformation and the selection also returns the
		/// location name. When false, it runs over PartCatalog only.
		/// </summary>
		private bool ShowPartLocation
		{
			get { return this.GetStateValue<bool>(STATEVAL_SHOWPARTLOCATION); }
			set { this.SaveStateValue(STATEVAL_SHOWPARTLOCATION, value); }
		}


		#endregion

		#region "Public Methods"

		/// <summary>
		/// With an empty part number the popup opens as catalog-only with no part filter.
		/// </summary>
		public override Result InitView()
		{
			return InitView (String.Empty);
		}


		/// <summary>
		///		Simple popup to browse parts that match a given part number.
		/// </summary>
		/// <param name="partNumber">Catalog Part Number to Initialize the popup with.</param>
		/// <returns></returns>
		public Result InitView(string partNumber)
		{
			Result res = Result.Success;

			// Catalog-only mode. Stock area and location keys are left as they are, because the
			// catalog search does not read them.
			PartNumberFilter = partNumber;
			ShowPartLocation = false;

			//////////////////// SETTING UP THE POPUP TITLE ////////////////////

			res += ServerApplication.Strings.LoadLocalString(ref _pageTitle, NewComponent<IPartCatalog>(), RESOURCE_POPUP, PAGE_RESOURCE);
			
			////////////////////////////////////////////////////////////////////

			if (res.IsSuccess)
			{
				// The view is initialised only if the title resource loaded. Otherwise the failing
				// Result is returned as it is.
				res += InitView (true, true, PagePath + PAGE_PARTPOPUP);
			}			

			return res;
		}


		/// <summary>
		///		Simple popup to browse parts that match a given StockArea.
		/// </summary>
		/// <param name="StockAreaKey">StockArea.StockAreaKey to Initialize the popup with.</param>
		/// <returns></returns>
		public Result InitView(int StockAreaKey)
		{
			// Stock area mode with no part number and no location filter.
			return InitView (string.Empty, StockAreaKey, NullDefault.IntDefault);
		}

	
		/// <summary>
		///		Simple popup to browse parts by a given stock area and part catalog name.
		/// </summary>
		/// <param name="partNumber">Catalog Part Number to Initialize the popup with.</param>
		/// <param name="stockArea">StockArea ID (name) to Initialize the popup with.</param>
		/// <returns></returns>
		public Result InitView(string partNumber, string stockArea)
		{
			Result res = Result.Success;
			IStockArea iStockArea = null;
			int istockAreaKey = NullDefault.IntDefault;

			//////////////////// IF STOCKAREA IS SPECIFIED, WE LOAD 

			if (!string.IsNullOrEmpty(stockArea))
			{
				// If the name is not found, the load may succeed but report no data. In that case
				// the key stays at IntDefault and the popup opens without a stock area filter.
				res += LoadStockArea (stockArea, out iStockArea);

				if (res.IsSuccess && !res.IsNoDataFound)
				{
					istockAreaKey =iStockArea.StockAreaKey;
				} //end isSuccess isNoDataFound
			}

			//////////////////// INIT THE POPUP

			if (res.IsSuccess)
			{			
				// This write is repeated by PartNumberFilter inside the call below, so it has no
				// further effect.
				SaveStateValue (STATEVAL_PARTNUMBER, partNumber);
				res += InitView (partNumber, istockAreaKey, NullDefault.IntDefault);
			}

			return res;
		}

		
		/// <summary>
		///		Simple popup to browse parts with current locationkey.
		/// </summary>
		/// <param name="partNumber">Catalog Part Number to Initialize the popup with.</param>
		/// <param name="stockLocationKey">StockLocation.LocationKey to Initialize the popup with.</param>
		/// <returns></returns>
		public Result InitView(string partNumber, int stockLocationKey)
		{			
			return InitView(partNumber, NullDefault.IntDefault, stockLocationKey);
		}

		
		/// <summary>
		///		Simple popup to browse parts based on locationkey and stockareakey.
		/// </summary>
		/// <param name="partNumber">Catalog Part Number to Initialize the popup with.</param>
		/// <param name="stockAreaKey">StockArea.StockaAreaKey to Initialize the popup with.</param>
		/// <param name="stockLocationKey">StockLocation.LocationKey to Initialize the popup with.</param>
		/// <returns></returns>
		public Result InitView(string partNumber, int stockAreaKey, int stockLocationKey)
		{
			// Sets all filters before the title and view are initialised. When InitialLoad runs
			// the search, it depends on ShowPartLocation already being true.
			Result res = Result.Success;

			StockAreaKeyFilter = stockAreaKey;
			StockLocationKeyFilter = stockLocationKey;
			PartNumberFilter = partNumber;
			ShowPartLocation = true;			//set it so on popup load, stock info busobj is defaulted.

			//////////////////// SETTING UP THE POPUP TITLE ////////////////////

			res += ServerApplication.Strings.LoadLocalString(ref _pageTitle, NewComponent<IPartCatalog>(), RESOURCE_POPUP, PAGE_RESOURCE);
			
			////////////////////////////////////////////////////////////////////

			if (res.IsSuccess)
			{
				res += InitView (true, true, PagePath + PAGE_PARTPOPUPWITHSTOCKLOCATION);
			}
			
			return res;
		}


		#endregion

		#region "Protected Override Methods"

		/// <summary>
		///		Override to set the default values of the filters for this page.
		/// </summary>
		/// <returns></returns>
		protected override Result SetDefaultValues()
		{
			// Resets the filters to "no filter": IntDefault for keys, empty for the part number,
			// and catalog-only mode.
			StockAreaKeyFilter = NullDefault.IntDefault;
			StockLocationKeyFilter = NullDefault.IntDefault;
			PartNumberFilter = String.Empty;
			ShowPartLocation = false;
		
			return base.SetDefaultValues();
		}


		/// <summary>
		///		Loads the stockarea given the stockarea name (ID)
		/// </summary>
		/// <param name="stockAreaName">StockArea Name (ID)</param>
		/// <param name="stockArea">IStockArea to Init with results.</param>
		/// <returns>Result.Success, NoDataFound</returns>
		private Result LoadStockArea(string stockAreaName, out IStockArea stockArea)
		{
			Result res = Result.Success;
			
			stockArea = null;

			if (string.IsNullOrEmpty(stockAreaName))
			{
				// The error code 100 travels with the ArgumentNullException in the returned
				// Result. Nothing is thrown.
				res += new Result (100L, ResultSeverity.Error, new ArgumentNullException("stockAreaName"));
			}
			else
			{
				stockArea = NewComponent<IStockArea>();
				stockArea.StockArea = stockAreaName;
				res += stockArea.LoadByID();
			}

			return res;
		}	
		

		/// <summary>
		///		Set up Initial search the first time
		/// </summary>
		/// <returns></returns>
		protected override Result InitialLoad()
		{			
			// The control ID here has a doubled "SearchEdit_" prefix. If no control with that ID
			// exists, the part number box is simply not prefilled.
			EditBox eb = (EditBox)this.FindControl("SearchEdit_SearchEdit_ebPartNumber");
			if (eb != null)
				eb.Text = PartNumberFilter;

			return PerformSearch ();
		}		


		#endregion

		/// <summary>
		/// Clears only the part number filter. Stock area and location keys remain in force after
		/// the form is cleared.
		/// </summary>
		public override Result ClearForm()
		{
			PartNumberFilter = String.Empty;

			return base.ClearForm ();
		}


		/// <summary>
		///		Modifies the Applets collection of params / wheres prior to the search.
		/// </summary>
		/// <returns>Result.Success: If searched succesfully.</returns>
		public override Result PerformSearch()
		{
			DBOperativeCollection col;

			/////////////////////////////////////////////////////////////////////////

			if (ShowPartLocation)
			{
				col = GetCatalogWithLocationWheres();
			}
			else
			{
				col = GetCatalogOnlyWheres();
			}
			
			return base.PerformSearch(col, true);
		}


		/// <summary>
		///		Retrieves the wheres given all the Extra State Var Filters set up from Relationship.
		/// </summary>
		/// <returns>If no error, returns wheres in DBOperativeCollection.</returns>
		private DBOperativeCollection GetCatalogOnlyWheres()
		{
			DBOperativeCollection colParams = new DBOperativeCollection();
			bool bIgnorePartFilter = false;

			//partnumber
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_PARTNUMBER))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PARTNO, 
						ComparisonOperator.Contains,
						Convert.ToString (GetControlValContaining (EB_PARTNUMBER))
					)					
				);

				// Prevents the state PartNumberFilter from adding a second Contains condition on
				// the same column.
				bIgnorePartFilter = true;
			}

			//description
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_DESCRIPTION))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PARTDESC, 
						ComparisonOperator.Contains,
						Convert.ToString (GetControlValContaining (EB_DESCRIPTION))
					)
				);
			}

			//partclass
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_PARTCLASS))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PARTCLASS, 
						ComparisonOperator.Contains,
						Convert.ToString (GetControlValContaining (EB_PARTCLASS))
					)
				);
			}

			//partsubclass
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_PARTSUBCLASS))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PARTSUBCLASS,
						ComparisonOperator.Contains,
						Convert.ToString (GetControlValContaining (EB_PARTSUBCLASS))
					)
				);
			}

			//partnumberfilter for stockareakeyfilter
			if (!String.IsNullOrEmpty (PartNumberFilter) && !bIgnorePartFilter)
			{						
				colParams.Add (
					new IDOperativeByCommonID 
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PARTNO, 
						ComparisonOperator.Contains,
						PartNumberFilter
					)
				);
			}							
									
			//add on the catalog level isdeleted parameter
			colParams.Add 
				(
					new IDOperativeByCommonID
					(
						PROD_INVENTORY,
						GC_BIND_PARTCATALOG_PART_DELETED,
						ComparisonOperator.IsEqual,
						0	//use 0 instead of false
					)
				);
								

			return colParams;
		}


		/// <summary>
		///		Retrieves the wheres from the SearchEdit (metadata for Parameters ) given all the Extra State Var Filters set up from Relationship.
		/// </summary>
		/// <returns
		/// >If no error, returns wheres in DBOperativeCollection.</returns>
		private DBOperativeCollection GetCatalogWithLocationWheres()
		{
			DBOperativeCollection colParams = new DBOperativeCollection();
			bool bIgnorePartFilter = false;

			//partnumber
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_PARTNUMBER))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
					PROD_INVENTORY,
					GC_BIND_STOCKINFO_PARTNO, 
					ComparisonOperator.Contains,
					Convert.ToString (GetControlValContaining (EB_PARTNUMBER))
					)					
					);

				// As in catalog mode, a typed part number takes the place of the caller's
				// PartNumberFilter.
				bIgnorePartFilter = true;
			}

			//description
			if (!String.IsNullOrEmpty (Convert.ToString (GetControlValContaining (EB_DESCRIPTION))))
			{
				colParams.Add (
					new IDOperativeByCommonID 
					(
					PROD_INVENTORY,
					GC_BIND_STOCKINFO_PARTDESC, 
					ComparisonOperator.Contains,
					Convert.ToString (GetControlValContaining (EB_DESCRIPTION))
					)
					);
			}

			//partnumberfilter (from relation basic form)
			if (!String.IsNullOrEmpty (PartNumberFilter) && !bIgnorePartFilter)
			{						
				colParams.Add (
					new IDOperativeByCommonID 
					(
					PROD_INVENTORY,
					GC_BIND_STOCKINFO_PARTNO, 
					ComparisonOperator.Contains,
					PartNumberFilter
					)
					);
			}

			//stockareakeyfilter
			if (StockAreaKeyFilter != NullDefault.IntDefault)
			{
				colParams.Add(
					new IDOperativeByCommonID
					(
					PROD_INVENTORY,
					GC_BIND_STOCKINFO_STOCKAREAKEY,
					ComparisonOperator.IsEqual,
					StockAreaKeyFilter
					)
					);
			}

			//stocklocationkeyfilter
			if (StockLocationKeyFilter != NullDefault.IntDefault)
			{
				colParams.Add(
					new IDOperativeByCommonID
					(
					PROD_INVENTORY,
					GC_BIND_STOCKINFO_LOCATIONKEY,
					ComparisonOperator.IsEqual,
					StockLocationKeyFilter
					)
					);
			}


			//add on all the isdeletedfilters
			colParams.Add 
                (
                    new IDOperativeByCommonID
                    (
                        PROD_INVENTORY,
                        GC_BIND_STOCKINFO_STOCKAREA_DELETED,
                        ComparisonOperator.IsEqual,
                        0	//use 0 instead of false
                    )
                );

			colParams.Add 
                (
                    new IDOperativeByCommonID
                    (
                        PROD_INVENTORY,
                        GC_BIND_STOCKINFO_DELETED,
                        ComparisonOperator.IsEqual,
                        0	//use 0 instead of false
                    )
                );

			colParams.Add 
                (
                    new IDOperativeByCommonID		
                    (
                        PROD_INVENTORY,
                        GC_BIND_STOCKINFO_PART_DELETED,
                        ComparisonOperator.IsEqual,
                        0	//use 0 instead of false
                    )
                );

			colParams.Add 
                (
                    new IDOperativeByCommonID
                    (
                        PROD_INVENTORY,
                        GC_BIND_STOCKINFO_LOCATION_DELETED, 
                        ComparisonOperator.IsEqual,
                        0	//use 0 instead of false
                    )
                );
		
			return colParams;
		}
		
		/// <summary>
		///		Clears out all the filters that got saved through Relationship Popup.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			
			ClearStateValue(STATEVAL_STOCKAREAKEY);
			ClearStateValue(STATEVAL_PARTNUMBER);
			ClearStateValue(STATEVAL_STOCKLOCATIONKEY);
			ClearStateValue(STATEVAL_SHOWPARTLOCATION);
		}
		

		/// <summary>
		///		Returns the DefaultSelectRule for the search applet which is currently a close modal.
		/// </summary>
		/// <returns>Result.Success</returns>
		public override Result DefaultSelectRule()
		{
			Result res = Result.Success;
			GridState gs = (GridState) GetControlValueContaining(GR_GRID);

			if (gs != null && gs.SelectedRows.Count == 1)
			{
				if (ShowPartLocation)
					res += CloseModalView 
						(
							true, 
							Convert.ToString (ExtractGridCellValue (gs, GC_BIND_STOCKINFO_PARTNO)),
							Convert.ToString (ExtractGridCellValue (gs, GC_BIND_STOCKINFO_PARTDESC)),
							Convert.ToString (ExtractGridCellValue (gs, GC_BIND_STOCKINFO_LOCATIONNAME))
						);
				else
					res += CloseModalView 
						(
							true, 
							Convert.ToString (ExtractGridCellValue (gs, GC_BIND_PARTCATALOG_PARTNO)),
							Convert.ToString (ExtractGridCellValue (gs, GC_BIND_PARTCATALOG_PARTDESC))
						);					
			}

			return res;
		}


		/// <summary>
		///		Given a grid and a column bind, returns the object value of that grid cell if column exists.
		/// </summary>
		/// <param name="gs">GridState</param>
		/// <param name="bind">BusOb.CoOb name with BusOb in front of it.</param>
		/// <returns>value (generic object) of the cell, or null if column does not exist in grid or no row selected.</returns>
		private object ExtractGridCellValue(GridState gs, string bind)
		{
			#region validation

			if (gs == null) { throw new ArgumentNullException ("gs");}
			if (String.IsNullOrEmpty (bind)) { throw new ArgumentNullException ("bind");}

			#endregion

			//if only one is selected
			if (gs.SelectedRows.Count == 1)
			{
				foreach (GridState.GridCell cell in gs.SelectedRows[0].Cells)
				{
					if (cell.Column.Bind.Equals (bind, StringComparison.InvariantCultureIgnoreCase))
					{
						return cell.Value;
					}
				}//end foreach
			}//end if row selected count == 1

			return null;
		}


		#region private member variables

		private string _pageTitle = String.Empty;

		#endregion
	}
}
