/*
 * Serves the tests both as a column template and as database access. Build adds twelve template
 * columns, giving controls only to the named ones, and binds the rows. DataBind then calls
 * InstantiateIn for every item, and DataKeys collects each row's id. Tick checks one item's
 * chkItem box, and Rows and Row read the database through the connection string the library uses.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Safe.Class.Constant;
using Share.Data;

namespace Safe.Class.Tests
{
	// The calling page's DataGrid, built as the page builds it: cell 0 holds CheckBox chkItem,
	// cells 7-11 Population's TextBoxes and CheckBoxes, DataKeys the rows' IDs.
	public class PageGrid : ITemplate
	{
		/// <summary>
		/// The control id placed in each cell that this template fills.
		/// </summary>
		private string id;

		private PageGrid(string id)
		{
			this.id = id;
		}

		public void InstantiateIn(Control container)
		{
			Control control;
			// chkItem and the ids starting with is become CheckBoxes, and the rest become
			// TextBoxes; FindControl in the tests relies on these ids.
			if (id == "chkItem" || id.StartsWith("is"))
			{
				control = new CheckBox();
			}
			else
			{
				control = new TextBox();
			}
			control.ID = id;
			container.Controls.Add(control);
		}

		public static DataGrid Build(DataTable rows)
		{
			// Empty ids leave cells 1 to 6 without controls, so the named controls sit at the cell
			// indexes the tests address.
			string[] ids = { "chkItem", "", "", "", "", "", "", "comeLocalDateID1", "handleDateID1", "tempLiveAddr", "isLiveID", "isWHCenter" };
			DataGrid grid = new DataGrid();
			grid.AutoGenerateColumns = false;
			// The bound table must have an id column, whose values fill DataKeys.
			grid.DataKeyField = "id";
			foreach (string id in ids)
			{
				TemplateColumn column = new TemplateColumn();
				if (id != "")
				{
					column.ItemTemplate = new PageGrid(id);
				}
				grid.Columns.Add(column);
			}
			grid.DataSource = rows;
			// Binding here creates the Items, so Tick and FindControl work on the returned grid.
			grid.DataBind();
			return grid;
		}

		/// <summary>
		/// The row index must lie within the bound rows.
		/// </summary>
		public static void Tick(DataGrid grid, int row)
		{
			((CheckBox)grid.Items[row].Cells[0].FindControl("chkItem")).Checked = true;
		}

		// rows of the database, through the library's SqlHelper
		public static DataTable Rows(string sql)
		{
			return SqlHelper.ExecuteDataset(HelpConstant.DBCONN_STRING, CommandType.Text, sql).Tables[0];
		}

		public static DataRow Row(string sql)
		{
			DataTable rows = Rows(sql);
			// Fails the calling test unless exactly one row matches.
			Xunit.Assert.Equal(1, rows.Rows.Count);
			return rows.Rows[0];
		}
	}
}
