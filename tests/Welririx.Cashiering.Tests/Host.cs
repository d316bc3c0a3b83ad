/*
 * Builds test data in a DataProvider from the Cashiering.xsd schema beside the test binaries, adds
 * the setup row carrying the cashiering style, and opens applets by class name as the signed-in
 * user.
 */
using System;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	/// <summary>Plays the host: data made by the test, a user, and applets opened as the host opens them.</summary>
	public class Host
	{
		public static readonly DateTime Day = new DateTime(2026, 12, 10);
		/// <summary>
		/// Initialized before the constructor body runs, so the User below can be built on it.
		/// </summary>
		public readonly DataProvider Data = new DataProvider(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cashiering.xsd"), null);
		public readonly User User;

		public Host(string style, params string[] rights)
		{
			User = new User("jdoe", Data);
			User.Rights.UnionWith(rights);
			Row("CashieringSetup", 1000, style);
		}

		public Host Row(string table, params object[] values)
		{
			// Values go in the table's column order; returning this lets rows be chained.
			Data.Tables[table].Rows.Add(values);
			return this;
		}

		public VisualApplet Open(string applet, params object[] args)
		{
			// Applet types are found by name in the assembly that holds CashDrawer, under the
			// Welririx.Cashiering namespace.
			VisualApplet opened = (VisualApplet) Activator.CreateInstance(typeof(CashDrawer).Assembly.GetType("Welririx.Cashiering." + applet));
			Assert.True(opened.Start(User, args).IsSuccess);
			return opened;
		}

		public static string Text(VisualApplet applet, string id)
		{
			return ((TextBox) applet.FindControl(id)).Text;
		}
	}
}
