// Stand-in for the host's page that opens a popup: Popup.aspx?applet=…&user=…&{InitView arguments}.
// Its sign-in is a stand-in too: the opener names the user.
using System;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Search;

namespace Welririx.UI.Web
{
	public class PopupPage : Page
	{
		protected HtmlForm form;
		SearchApplet applet;
		Result result = Result.Success;

		/// <summary>
		/// Opening: SetDefaultValues, then the InitView whose parameters the URL names, then the view.
		/// A postback loads the view again and retrieves the applet's state.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (!IsPostBack)
				Session["user"] = Request.QueryString["user"];
			Context.User = Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(Convert.ToString(Session["user"])), new string[0]);
			string name = Request.QueryString["applet"];
			applet = (SearchApplet)Activator.CreateInstance(BuildManager.GetReferencedAssemblies().Cast<Assembly>()
				.Where(a => !a.GlobalAssemblyCache).SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && t.IsSubclassOf(typeof(SearchApplet))));
			if (IsPostBack)
			{
				LoadView();
				result = applet.RetrieveStateSettings();
				return;
			}
			string[] arguments = Request.QueryString.AllKeys.Except(new[] { "applet", "user" }).OrderBy(k => k).ToArray();
			MethodInfo initView = applet.GetType().GetMethods().First(m => m.Name == "InitView"
				&& m.GetParameters().Select(p => p.Name).OrderBy(k => k).SequenceEqual(arguments, StringComparer.OrdinalIgnoreCase));
			result = applet.SetDefaultValues();
			result += (Result)initView.Invoke(applet, initView.GetParameters()
				.Select(p => Convert.ChangeType(Request.QueryString[p.Name], p.ParameterType)).ToArray());
			if (result.IsSuccess)
				LoadView();
		}

		void LoadView()
		{
			applet.View = LoadControl(applet.ViewPath);
			applet.View.ID = "SearchEdit";
			form.Controls.Add(applet.View);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!IsPostBack && result.IsSuccess)
				result += applet.InitialLoad();
		}

		/// <summary>Runs a button's action.</summary>
		public void Run(string action)
		{
			switch (action)
			{
				case "Search": result += applet.PerformSearch(); break;
				case "Clear": result += applet.ClearForm(); break;
				case "Select": result += applet.DefaultSelectRule(); break;
				default: result += applet.Close(applet.Modal); break;
			}
		}

		/// <summary>Keeps the applet's state while it is open; once closed, shows what it handed back.</summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			string status = applet.Modal ? "modal" : "not modal";
			if (applet.Returned != null)
			{
				status = "returned (" + (applet.ReturnedModal ? "modal" : "not modal") + "): " + string.Join(" | ", applet.Returned);
				applet.CleanUpStateSettings();
				applet.View.Visible = false;
			}
			else if (applet.View != null)
				applet.SaveStateSettings();
			if (!result.IsSuccess)
				status = result.ToString();
			form.Controls.Add(new LiteralControl("<p id=\"status\">" + HttpUtility.HtmlEncode(status) + "</p>"));
		}
	}
}
