// Stand-in for the host framework's web controls, built on ASP.NET's own.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web;

namespace Welririx.UI.Web.Controls
{
	public class EditBox : TextBox
	{
	}

	public class LabelControl : Label
	{
	}

	public class NavigationBar : Panel
	{
	}

	public class SearchGridLayout : Panel
	{
	}

	/// <summary>The container of a view's search boxes.</summary>
	public class SearchEdit : Panel, INamingContainer
	{
	}

	/// <summary>Runs one action of the popup's applet: Search, Clear, Select or Close.</summary>
	public class Button : System.Web.UI.WebControls.Button
	{
		public string Action { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			((PopupPage)Page).Run(Action);
		}
	}

	/// <summary>A column of a grid: the column name of the search's rows, its bind and header.</summary>
	public class GridColumn : Control
	{
		public string ColumnName { get; set; }
		public string Bind { get; set; }
		public string Header { get; set; }
	}

	/// <summary>The rows of a grid and those whose check box is ticked.</summary>
	public class GridState
	{
		public class GridCell
		{
			public object Value;
			public GridColumn Column;
		}

		public class GridRow
		{
			public List<GridCell> Cells;
		}

		readonly List<GridColumn> columns;
		public readonly List<GridRow> Rows = new List<GridRow>();
		public readonly List<GridRow> SelectedRows = new List<GridRow>();

		public GridState(List<GridColumn> columns)
		{
			this.columns = columns;
		}

		public void AddData(DataTable table)
		{
			foreach (DataRow row in table.Rows)
				Add(columns.Select(c => row[c.ColumnName]).ToArray());
		}

		internal void Add(object[] values)
		{
			Rows.Add(new GridRow { Cells = columns.Select((c, i) => new GridCell { Value = values[i], Column = c }).ToList() });
		}

		internal void Clear()
		{
			Rows.Clear();
			SelectedRows.Clear();
		}
	}

	/// <summary>A grid of GridColumn children; its rows are kept in view state, each with a check box.</summary>
	public class Grid : Control
	{
		GridState state;

		public List<GridColumn> Columns { get { return Controls.OfType<GridColumn>().ToList(); } }

		public GridState State { get { return state ?? (state = new GridState(Columns)); } }

		protected override object SaveViewState()
		{
			return new object[] { base.SaveViewState(), State.Rows.Select(r => (object)r.Cells.Select(c => c.Value).ToArray()).ToArray() };
		}

		protected override void LoadViewState(object saved)
		{
			object[] parts = (object[])saved;
			base.LoadViewState(parts[0]);
			foreach (object[] row in (object[])parts[1])
				State.Add(row);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			foreach (string index in Page.Request.Form.GetValues(UniqueID) ?? new string[0])
				State.SelectedRows.Add(State.Rows[int.Parse(index)]);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<table id=\"{0}\"><tr><th></th>", ClientID);
			foreach (GridColumn column in Columns)
				writer.Write("<th>{0}</th>", HttpUtility.HtmlEncode(column.Header));
			writer.Write("</tr>");
			for (int i = 0; i < State.Rows.Count; i++)
			{
				writer.Write("<tr><td><input type=\"checkbox\" name=\"{0}\" value=\"{1}\" /></td>", UniqueID, i);
				foreach (GridState.GridCell cell in State.Rows[i].Cells)
					writer.Write("<td>{0}</td>", HttpUtility.HtmlEncode(Convert.ToString(cell.Value)));
				writer.Write("</tr>");
			}
			writer.Write("</table>");
		}
	}
}
