/*
 * Declares the controls of a stock area search popup (a search layout, two edit boxes, a
 * three-column grid, a navigation bar and five buttons) as protected fields, with an empty load
 * handler. The search applet loads this control and reads its edit box and grid by control id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;

using Welririx.Search;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

using Welririx.Inventory.Setup;

namespace Welririx.Inventory.SetupApplet
{
	/// <summary>
	/// Summary description for StockAreaSearchPopup.
	/// </summary>
	public class StockAreaSearchPopup : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		/// <summary>
		/// Its name ends the id SearchEdit_ebPartNumber, which the applet prefills with the
		/// requested stock area and reads as a starts-with filter.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebPartNumber;
		protected Welririx.UI.Web.Controls.EditBox ebDescription;
		protected Welririx.UI.Web.Controls.Grid sGrid;
		protected Welririx.UI.Web.Controls.GridColumn gcStockAreaKey;
		protected Welririx.UI.Web.Controls.GridColumn gcStockArea;
		protected Welririx.UI.Web.Controls.GridColumn gcDescription;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button Button1;
		protected Welririx.UI.Web.Controls.Button Button2;
		protected Welririx.UI.Web.Controls.Button Button3;
		protected Welririx.UI.Web.Controls.Button Button4;
		protected Welririx.UI.Web.Controls.Button Button5;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
