// Stand-in for the maker's Welririx framework (Welririx.UI.Web.Controls): the web controls the
// views and applets use, built on System.Web controls. Not the real framework.
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	public class Page : System.Web.UI.Page
	{
		public string HeaderTitle { get; set; }
		public string ImagePath { get; set; }
		/// <summary>The commands and messages sent to the browser, which the example shell prints and empties.</summary>
		public ArrayList Commands { get; } = new ArrayList();

		public Result AddCommand(object command)
		{
			Commands.Add(command);
			return Result.Success;
		}
	}

	public class InfoViewerPage : Page
	{
	}

	public class EditBox : System.Web.UI.WebControls.TextBox
	{
		public enum TextFormats
		{
			NormalFormat,
			CurrencyFormat,
			DateFormat
		}

		public TextFormats FormatType { get; set; }
		public int DecimalPlaces { get; set; }
		public System.Web.UI.WebControls.Unit LabelOffset { get; set; }
		public string LabelText { get; set; }
	}

	public class Label : System.Web.UI.WebControls.Label
	{
		/// <summary>The rule fired when the label is clicked.</summary>
		public string InfoViewer { get; set; }
	}

	public class Button : System.Web.UI.WebControls.Button
	{
		public string OverImageUrl { get; set; }
		public string UpImageUrl { get; set; }
		public string ClickRuleId { get; set; }
	}

	public class TableLayoutGroup : System.Web.UI.Control
	{
		public TableLayoutGroup()
		{
			PositionedControls = new PositionedControlCollection(this);
		}

		public string Title { get; set; }
		public string IconUrl { get; set; }
		public bool DebugShowTableLines { get; set; }
		public PositionedControlCollection PositionedControls { get; private set; }

		public class PositionedControlCollection
		{
			private System.Web.UI.Control m_Owner;

			public PositionedControlCollection(System.Web.UI.Control owner)
			{
				m_Owner = owner;
			}

			public void AddAtPosition(System.Web.UI.Control control, int column, int row)
			{
				m_Owner.Controls.Add(control);
			}

			public void AddControlRow(System.Web.UI.Control[] controls)
			{
				foreach (System.Web.UI.Control control in controls)
					m_Owner.Controls.Add(control);
			}
		}
	}

	public class Grid : System.Web.UI.Control
	{
		/// <summary>The id in the applet's CompList of the collection the grid shows.</summary>
		public string ComponentID { get; set; }
		public string KeyColumn { get; set; }
	}

	public class GridColumn : System.Web.UI.Control
	{
		public string DataField { get; set; }
		public bool HideAlways { get; set; }
	}

	/// <summary>What the browser posts of a grid: its selected rows (with their key cell) and deleted keys.</summary>
	public class GridState
	{
		private string m_sKeyColumn;

		public GridState(string id, string keyColumn)
		{
			ID = id;
			m_sKeyColumn = keyColumn;
			SelectedRows = new GridRowCollection();
			DeletedKeys = new ArrayList();
		}

		public string ID { get; private set; }
		public GridRowCollection SelectedRows { get; private set; }
		public ArrayList DeletedKeys { get; private set; }

		public object SelectedKey
		{
			get { return SelectedRows.Count > 0 ? ((GridCell) SelectedRows[0].Cells[m_sKeyColumn]).Value : null; }
		}

		public void Select(int[] keys)
		{
			SelectedRows.Clear();
			foreach (int key in keys)
			{
				GridRow row = new GridRow();
				row.Cells[m_sKeyColumn] = new GridCell { Value = key };
				SelectedRows.Add(row);
			}
		}

		public Hashtable GetSelectedList()
		{
			Hashtable list = new Hashtable();
			foreach (GridRow row in SelectedRows)
				list[((GridCell) row.Cells[m_sKeyColumn]).Value] = row;
			return list;
		}

		/// <summary>The grid is drawn again from its collection: the posted selection and deletions are spent.</summary>
		public void Refresh(bool reload)
		{
			SelectedRows.Clear();
			DeletedKeys.Clear();
		}

		public class GridRowCollection : List<GridRow>
		{
		}

		public class GridRow
		{
			public Hashtable Cells { get; } = new Hashtable();
		}

		public class GridCell
		{
			public object Value { get; set; }
		}
	}

	public class CheckBox : System.Web.UI.WebControls.CheckBox
	{
	}

	public class GroupBox : System.Web.UI.Control
	{
	}

	public class GroupArea : System.Web.UI.Control
	{
	}

	public class NavigationBar : System.Web.UI.Control
	{
	}

	public class TextTemplate : System.Web.UI.Control
	{
	}

	public class TabPane : System.Web.UI.Control
	{
	}
}
