// Stand-in for the host framework's search applet: the base of the Inventory popups.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>
	/// A popup that searches a product's data into the grid of its view and hands the chosen values
	/// back. The host page makes a new one for each request; state lives in the session.
	/// </summary>
	public abstract class SearchApplet
	{
		const string SV_VIEWPATH = "SV_VIEWPATH", SV_MODAL = "SV_MODAL";

		/// <summary>The loaded view, the values handed back and whether they close a modal view.</summary>
		internal Control View;
		internal string[] Returned;
		internal bool ReturnedModal;

		/// <summary>The site folder of the module's views.</summary>
		protected string PagePath { get { return "~/SetupApplet"; } }

		internal string ViewPath { get { return GetStateValue<string>(SV_VIEWPATH); } }

		internal bool Modal { get { return GetStateValue<bool>(SV_MODAL); } }

		public abstract Result InitView();

		/// <summary>Records the view to open and whether it is modal.</summary>
		public Result InitView(bool modal, bool unused, string viewPath)
		{
			SaveStateValue(SV_MODAL, modal);
			SaveStateValue(SV_VIEWPATH, viewPath);
			return Result.Success;
		}

		protected internal virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		protected internal abstract Result InitialLoad();

		protected internal virtual void SaveStateSettings()
		{
		}

		protected internal virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected internal virtual void CleanUpStateSettings()
		{
			ClearStateValue(SV_VIEWPATH);
			ClearStateValue(SV_MODAL);
		}

		public void SaveStateValue(string key, object value)
		{
			HttpContext.Current.Session[key] = value;
		}

		public object GetStateValue(string key)
		{
			return HttpContext.Current.Session[key];
		}

		public T GetStateValue<T>(string key)
		{
			object value = GetStateValue(key);
			return value == null ? default(T) : (T)value;
		}

		public void ClearStateValue(string key)
		{
			HttpContext.Current.Session.Remove(key);
		}

		public abstract Result PerformSearch();

		/// <summary>
		/// Runs the operatives over the rows of the object that the grid's binds start from, and hands
		/// the matching rows, a column for each grid column, to LoadGridData.
		/// </summary>
		public Result PerformSearch(DBOperativeCollection operatives, bool unused)
		{
			Grid grid = Controls().OfType<Grid>().First();
			List<GridColumn> columns = grid.Columns;
			DataTablePager table = new DataTablePager();
			foreach (GridColumn column in columns)
				table.Columns.Add(column.ColumnName, typeof(object));
			foreach (DataRow row in ProductData.Get(operatives.Product).Tables[columns[0].Bind.Split('.')[0]].Rows)
				if (operatives.TrueForAll(matches => matches(row, NewComponent)))
					table.Rows.Add(columns.Select(c => ProductData.Resolve(row, c.Bind)).ToArray());
			grid.State.Clear();
			return LoadGridData(table, grid.State);
		}

		protected virtual Result LoadGridData(DataTablePager table, GridState gridState)
		{
			gridState.AddData(table);
			return Result.Success;
		}

		public abstract Result DefaultSelectRule();

		/// <summary>Empties the view's boxes and grid.</summary>
		public virtual Result ClearForm()
		{
			foreach (EditBox box in Controls().OfType<EditBox>())
				box.Text = "";
			foreach (Grid grid in Controls().OfType<Grid>())
				grid.State.Clear();
			return Result.Success;
		}

		/// <summary>The view's control whose client id is id.</summary>
		public Control FindControl(string id)
		{
			return Controls().FirstOrDefault(c => c.ClientID == id);
		}

		/// <summary>The text of the view's first box, or the state of its first grid, whose client id contains part.</summary>
		public object GetControlValueContaining(string part)
		{
			Control control = Controls().FirstOrDefault(c => (c is EditBox || c is Grid) && c.ClientID.Contains(part));
			return control is EditBox ? ((EditBox)control).Text : control is Grid ? (object)((Grid)control).State : null;
		}

		public object GetControlValContaining(string part)
		{
			return GetControlValueContaining(part);
		}

		IEnumerable<Control> Controls()
		{
			Stack<Control> open = new Stack<Control>(new[] { View });
			while (open.Count > 0)
			{
				Control control = open.Pop();
				if (control.ID != null)
					yield return control;
				foreach (Control child in control.Controls.Cast<Control>().Reverse())
					open.Push(child);
			}
		}

		public Result CloseModalView(bool unused, params string[] values)
		{
			return Close(true, values);
		}

		public Result CloseView(string value)
		{
			return Close(false, value);
		}

		internal Result Close(bool modal, params string[] values)
		{
			ReturnedModal = modal;
			Returned = values;
			return Result.Success;
		}

		public T NewComponent<T>()
		{
			return (T)NewComponent(typeof(T));
		}

		/// <summary>Makes the class of the module that implements the component type.</summary>
		object NewComponent(Type type)
		{
			return Activator.CreateInstance(GetType().Assembly.GetTypes().First(t => t.IsClass && type.IsAssignableFrom(t)));
		}
	}
}
