/*
 * Code-behind for the user control that InitView in LocationPopupApplet loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Welririx.Inventory.SetupApplet
{
	/// <summary>
	///		LocationPopup.ascx
	/// </summary>
	public class LocationPopup : System.Web.UI.UserControl
	{
		/// <summary>
		/// Empty handler; the page adds no behavior of its own.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
