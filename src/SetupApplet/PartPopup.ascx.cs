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
	///		Summary description for PartPopup.
	/// </summary>
	public class PartPopup : System.Web.UI.UserControl
	{
		/// <summary>
		/// Code-behind for the catalog-only part popup. The search logic lives in PartPopupApplet.
		/// </summary>
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// page raises Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

	}
}
