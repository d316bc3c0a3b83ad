/*
 * Tests the drawer generation applet, which turns the current user's drawer templates into
 * CashDrawer rows for a chosen date and also adds, edits and deletes templates. Data seeds a setup
 * in the given style, two registers, one employee and four templates. Generate selects template
 * keys in the grid, sets the date and fires OnGenerate. Outcomes are read from the data tables and
 * from the last page command.
 */
using System.Data;
using System.Linq;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	public class DrawerGenerationTests
	{
		/// <summary>
		/// Register 1 has an empty register ID, template 2 has no cashier, template 3 belongs to
		/// another user and template 4 points at register 1, so each style leaves one of the
		/// current user's templates without the field it needs.
		/// </summary>
		private static Host Data(string style = "Register")
		{
			return new Host(style)
				.Row("CashRegister", 1, "", 1).Row("CashRegister", 2, "R1", 2).Row("Employee", "E1", "Ann")
				.Row("DrawerGeneration", 1, "jdoe", "E1", 2, Host.Day.AddHours(8), Host.Day.AddHours(17), 100m, 500m, "O", "S", "D1", "Open", false, "POS")
				.Row("DrawerGeneration", 2, "jdoe", null, 2, Host.Day, Host.Day, 0m, 0m, "O", "S", "D2", "Open", false, "POS")
				.Row("DrawerGeneration", 3, "other", "E1", 2, Host.Day, Host.Day, 0m, 0m, "O", "S", "D3", "Open", false, "POS")
				.Row("DrawerGeneration", 4, "jdoe", "E1", 1, Host.Day, Host.Day, 0m, 0m, "O", "S", "D4", "Open", false, "POS");
		}

		private static VisualApplet Generate(Host host, params int[] keys)
		{
			VisualApplet applet = host.Open("DrawerGenerationApplet");
			((GridState) applet.VContext.ControlValues["grdGenDrawer"]).Select(keys);
			// One day before Host.Day, which the expected drawer times below depend on.
			applet.VContext.ControlValues["ebGenDate"] = "2026-12-09";
			applet.Fire("OnGenerate", null);
			return applet;
		}

		private static string LastCommand(VisualApplet applet)
		{
			return applet.Page.Commands.Cast<object>().Last().ToString();
		}

		[Fact]
		public void ListsTheUsersTemplates()
		{
			VisualApplet applet = Data().Open("DrawerGenerationApplet");
			Assert.Equal("Generate Drawers", applet.Page.HeaderTitle);
			Assert.Equal(new[] { 1, 2, 4 }, ((IDrawerGenerationCollection) applet.CompList.GetByID("DrawerGenerationCollection")).Cast<IDrawerGeneration>().Select(template => template.DrawerGenerationKey));
		}

		[Fact]
		public void GeneratesADrawerPerTemplateOnTheDate()
		{
			Host host = Data();
			VisualApplet applet = Generate(host, 1);
			Assert.Equal("SetControlValue lblProcessed = 1 of 1", LastCommand(applet));
			DataRow drawer = host.Data.Tables["CashDrawer"].Rows[0];
			// The template's 8:00 and 17:00 land on the generate date, one day before Day, hence
			// -16 and -7 hours; register 2, cashier, amounts and status come from template 1.
			Assert.Equal(new object[] { 1, 2, "E1", Host.Day.AddHours(-16), Host.Day.AddHours(-7), 100m, 500m, "O" }, drawer.ItemArray.Take(8));
		}

		/// <summary>
		/// Register style skips template 4, whose register has an empty ID, and Cashier style skips
		/// template 2, which has no cashier; the processed count still reports one selected.
		/// </summary>
		[Theory]
		[InlineData("Register", 2, 1)]
		[InlineData("Register", 4, 0)]
		[InlineData("Cashier", 2, 0)]
		[InlineData("Cashier", 4, 1)]
		public void GeneratesOnlyWhenTheTemplateHasTheStylesField(string style, int key, int generated)
		{
			Host host = Data(style);
			VisualApplet applet = Generate(host, key);
			Assert.Equal(generated, host.Data.Tables["CashDrawer"].Rows.Count);
			Assert.Equal("SetControlValue lblProcessed = " + generated + " of 1", LastCommand(applet));
		}

		[Fact]
		public void AsksForARowAndNamesAGoneTemplate()
		{
			Host host = Data();
			Assert.Contains("Select one or more drawer templates", LastCommand(Generate(host)));
			ICashieringSetup setup = null;
			IDrawerGenerationCollection templates = new DrawerGenerationCollection { User = host.User };
			// Key 9 has no template row, so the returned result's description names the key.
			Assert.Contains("template 9", templates.GenerateDrawer(ref setup, 9, Host.Day).Description);
		}

		[Fact]
		public void AddsEditsAndDeletesTemplates()
		{
			Host host = Data();
			VisualApplet applet = host.Open("DrawerGenerationApplet");
			applet.Fire("OnAddGridRows", null);
			applet.Current.Fire("OnCancel", null);
			applet.Fire("OnAddGridRows", null);
			applet.Current.VContext.ControlValues["ebCashier"] = "E1";
			applet.Current.VContext.ControlValues["ebRegisterID"] = "R1";
			applet.Current.VContext.ControlValues["ebAmount"] = "40";
			applet.Current.Click("button1");
			// The new template gets key 5, the current user and register key 2 resolved from the
			// ID R1; the cancelled first add left no row.
			Assert.Equal(new object[] { 5, "jdoe", "E1", 2 }, host.Data.Tables["DrawerGeneration"].Rows.Find(5).ItemArray.Take(4));
			Assert.Equal(4, ((IDrawerGenerationCollection) applet.CompList.GetByID("DrawerGenerationCollection")).Cast<object>().Count());

			applet.Fire("OnUpdateGridRows", "1");
			// The edit dialog loads template 1's stored amount as a decimal.
			Assert.Equal(100m, applet.Current.VContext.ControlValues["ebAmount"]);
			applet.Current.VContext.ControlValues["ebAmount"] = "250";
			applet.Current.Click("button1");
			Assert.Equal(250m, host.Data.Tables["DrawerGeneration"].Rows.Find(1)["CashInAmount"]);

			((GridState) applet.VContext.ControlValues["grdGenDrawer"]).DeletedKeys.Add(1);
			applet.Fire("OnDeleteGridRow", null);
			Assert.Null(host.Data.Tables["DrawerGeneration"].Rows.Find(1));
			Assert.Equal(3, ((IDrawerGenerationCollection) applet.CompList.GetByID("DrawerGenerationCollection")).Cast<object>().Count());
		}
	}
}
