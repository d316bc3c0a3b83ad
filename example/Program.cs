// The host's part: a short command shell that opens applets and clicks as a user would.
// One command a line from standard input; see README.md.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Button = Welririx.UI.Web.Controls.Button;
using Image = System.Web.UI.WebControls.Image;
using Label = Welririx.UI.Web.Controls.Label;

namespace Welririx.Cashiering.Example
{
	public static class Program
	{
		/// <summary>
		/// Reads one command per line until end of input. The logged-in user and the most recently
		/// opened root applet carry over from line to line. Every error is turned into a failed
		/// Result, so a bad line prints a message instead of ending the run.
		/// </summary>
		public static void Main(string[] args)
		{
			Assembly.Load("Welririx.Cashiering");
			// The schema file is taken from the program's own directory, and the first
			// command-line argument is passed to the provider alongside it.
			DataProvider provider = new DataProvider(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cashiering.xsd"), args[0]);
			User user = null;
			VisualApplet root = null;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				// Blank lines and lines starting with "#" are skipped without being echoed.
				if (line == "" || line.StartsWith("#"))
					continue;
				Console.WriteLine("> " + line);
				// At most three parts, so the third keeps its spaces: "set ebNote two words" gives
				// words set, ebNote and "two words", rest "ebNote two words", value "two words".
				string[] words = line.Split(new char[] { ' ' }, 3);
				string rest = line.Substring(words[0].Length).Trim();
				string value = words.Length > 2 ? words[2] : null;
				// The target is read again from root.Current on each line; before any open it is
				// null, and commands that use it fail through the catch below.
				VisualApplet applet = root == null ? null : root.Current;
				Result result = Result.Success;
				try
				{
					switch (words[0])
					{
						case "login":
							user = new User(rest, provider);
							break;
						case "grant":
							user.Rights.Add(rest);
							break;
						case "open":
							root = (VisualApplet) ServerApplication.CreateByName(words[1]);
							// An optional third word is passed to Start as a single string
							// argument: "open X 42" passes { "42" }.
							result = root.Start(user, value == null ? null : new object[] { value });
							break;
						case "set":
							// A set with no value stores an empty string.
							applet.VContext.ControlValues[words[1]] = value ?? "";
							break;
						case "select":
						case "delete":
							GridState grid = (GridState) applet.VContext.ControlValues[words[1]];
							// The value must be space-separated integers: "select gridA 3 5" gives
							// keys 3 and 5; a missing value or a non-number throws and is reported
							// as failed.
							int[] keys = value.Split(' ').Select(int.Parse).ToArray();
							if (words[0] == "select")
								grid.Select(keys);
							else
								grid.DeletedKeys.AddRange(keys);
							break;
						case "click":
							result = applet.Click(rest);
							break;
						case "fire":
							result = applet.Fire(words[1], value);
							break;
						case "answer":
							result = applet.Answer(rest);
							break;
						case "show":
							Show(applet);
							break;
						default:
							Console.WriteLine("  unknown command");
							break;
					}
				}
				catch (Exception ex)
				{
					// Unwraps to the innermost exception so that its type and message are the ones
					// printed, under error code 1.
					while (ex.InnerException != null)
						ex = ex.InnerException;
					result = new Result(1, ResultSeverity.Error, ex.GetType().Name + ": " + ex.Message);
				}
				// Success prints nothing; only failures add a line after the echo.
				if (!result.IsSuccess)
					Console.WriteLine("  failed: " + result.Description);
			}
		}

		/// <summary>Title, control values, the layout tree with each grid's rows, then the commands and messages since the last show.</summary>
		private static void Show(VisualApplet applet)
		{
			Console.WriteLine("  == " + applet.GetType().Name + ": " + applet.Page.HeaderTitle);
			// Ids are sorted so the output order is stable; grid states are skipped because
			// ShowTree prints the grids' rows.
			foreach (string id in applet.VContext.ControlValues.Keys.Cast<string>().OrderBy(id => id))
			{
				if (!(applet.VContext.ControlValues[id] is GridState))
					Console.WriteLine("  " + id + " = " + applet.VContext.ControlValues[id]);
			}
			ShowTree(applet, applet.Page, "  ");
			foreach (object command in applet.Page.Commands)
				Console.WriteLine("  ! " + command);
			// Clearing after printing makes the next show list only the commands that arrived
			// since.
			applet.Page.Commands.Clear();
		}

		/// <summary>
		/// Only recognised controls print a line and push their children one step in; any other
		/// control is passed through, with its children printed at the same indent. In the chain
		/// below the first matching case wins.
		/// </summary>
		private static void ShowTree(VisualApplet applet, Control parent, string indent)
		{
			foreach (Control control in parent.Controls)
			{
				string text = null;
				if (control is TableLayoutGroup)
					text = ((TableLayoutGroup) control).Title;
				else if (control is EditBox && ((EditBox) control).LabelText != null)
					text = ((EditBox) control).LabelText + ": " + ((EditBox) control).Text + (((EditBox) control).BackColor.IsEmpty ? "" : " (" + ((EditBox) control).BackColor.Name + ")");
				else if (control is Label && ((Label) control).InfoViewer != null)
					text = "[" + ((Label) control).Text + "] " + control.ID;
				else if (control is Button)
					text = "(" + control.ID + " -> " + ((Button) control).ClickRuleId + ")";
				else if (control is Image)
					text = "<" + control.ID + ">";
				else if (control is Grid)
					text = "grid " + control.ID;
				if (text != null)
					Console.WriteLine(indent + text);
				// Under a grid's heading its rows come first, and then the recursion still walks
				// the grid's child controls.
				if (control is Grid)
					ShowRows(applet, (Grid) control, indent + "  ");
				ShowTree(applet, control, text == null ? indent : indent + "  ");
			}
		}

		private static void ShowRows(VisualApplet applet, Grid grid, string indent)
		{
			// Columns are kept in child order, dropping hidden ones; the header line is their IDs
			// joined by " | ".
			GridColumn[] columns = grid.Controls.OfType<GridColumn>().Where(column => !column.HideAlways && column.Visible).ToArray();
			Console.WriteLine(indent + string.Join(" | ", columns.Select(column => column.ID)));
			// Rows come from the component registered under the grid's ComponentID in the applet's
			// list, enumerated as a plain IEnumerable, one line per item.
			foreach (object item in (IEnumerable) applet.CompList.GetByID(grid.ComponentID))
				Console.WriteLine(indent + string.Join(" | ", columns.Select(column => Field(item, column.DataField))));
		}

		private static object Field(object item, string path)
		{
			// Follows a dotted path by reflection: "CashRegister.RegisterID" reads
			// item.CashRegister, then its RegisterID. A null partway makes the rest null, which
			// string.Join prints as empty.
			foreach (string name in path.Split('.'))
				item = item == null ? null : item.GetType().GetProperty(name).GetValue(item);
			return item;
		}
	}
}
