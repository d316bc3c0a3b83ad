/*
 * Drives the pending-transaction clean-up applet through a host holding a small data set. The
 * tests check which transactions it lists, how its date search and Clear change that list, and
 * what cleaning up selected transactions removes from the data. Each test opens the applet and
 * sets posted control values or the grid's selection. It then clicks controls and answers message
 * boxes, and checks the listed transaction numbers or the host's tables.
 */
using System;
using System.Collections;
using System.Linq;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	public class CleanUpTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test starts from these rows.
		/// Transaction 4 is stamped with the current time and the others with times around
		/// Host.Day.
		/// </summary>
		private readonly Host m_Host = new Host("Register", "Cashiering/Register Groups/Front/Cash Register/Inquire")
			.Row("RegisterGroupSetup", 2, "Front", "A2").Row("RegisterGroupSetup", 3, "Back", "A3")
			.Row("CashRegister", 2, "R1", 2).Row("CashRegister", 3, "R3", 3)
			.Row("DrawerTransaction", 1, 2, 2, Host.Day.AddHours(9), Host.Day, "C", 10m)
			.Row("DrawerTransaction", 2, 2, 2, Host.Day.AddHours(-9), Host.Day, "C", 20m)
			.Row("DrawerTransaction", 3, 3, 3, Host.Day.AddHours(9), Host.Day, "C", 30m)
			.Row("DrawerTransaction", 4, 2, 2, DateTime.Now, DateTime.Now, "C", 40m)
			.Row("PaymentDistribution", 1, 1, "P", 10m).Row("PaymentDistribution", 2, 2, "P", 20m).Row("PaymentDistribution", 3, 3, "P", 30m)
			.Row("PaymentDistribution", 4, 1, "C", 10m).Row("PaymentDistribution", 5, 4, "P", 40m);

		private static int[] Listed(VisualApplet applet)
		{
			// Reads the collection the applet keeps under DrawerTransactions and gives its
			// transaction numbers in the collection's order.
			return ((IEnumerable) applet.CompList.GetByID("DrawerTransactions")).Cast<IDrawerTransaction>().Select(transaction => transaction.TransactionNumber).ToArray();
		}

		private static VisualApplet CleanUp(VisualApplet applet, params int[] keys)
		{
			((GridState) applet.VContext.ControlValues["gdPaymentDist"]).Select(keys);
			applet.Click("btnCleanUp");
			return applet;
		}

		[Fact]
		public void ListsThePendingTransactionsTheUserMayInquireOn()
		{
			VisualApplet applet = m_Host.Open("CleanUpPendingTransApplet");
			Assert.Equal("Clean Up Pending Transaction", applet.Page.HeaderTitle);
			Assert.Equal(new[] { 1, 2, 4 }, Listed(applet));
			Assert.False(((GridColumn) applet.FindControl("gcRegID")).HideAlways);
			// Opened with 2, the register column is hidden; opened with 3, nothing is listed.
			Assert.True(((GridColumn) m_Host.Open("CleanUpPendingTransApplet", 2).FindControl("gcRegID")).HideAlways);
			Assert.Empty(Listed(m_Host.Open("CleanUpPendingTransApplet", 3)));
		}

		[Fact]
		public void SearchesByEitherDateAndClears()
		{
			VisualApplet applet = m_Host.Open("CleanUpPendingTransApplet");
			applet.VContext.ControlValues["ebFromDate"] = "2026-12-10";
			applet.Click("btnSearch");
			Assert.Equal(new[] { 1, 4 }, Listed(applet));
			applet.VContext.ControlValues["ebFromDate"] = "";
			applet.VContext.ControlValues["ebToDate"] = "2026-12-11";
			applet.Click("btnSearch");
			Assert.Equal(new[] { 1, 2 }, Listed(applet));
			applet.Click("btnClear");
			Assert.Empty(Listed(applet));
			Assert.Equal("", applet.VContext.ControlValues["ebToDate"]);
		}

		[Fact]
		public void CleansAnOldTransactionAtOnceAndAsksForARecentOne()
		{
			VisualApplet applet = m_Host.Open("CleanUpPendingTransApplet");
			applet.Click("btnCleanUp");
			Assert.Equal("Validation gdPaymentDist: Select a pending transaction.", applet.Page.Commands[0]);
			Assert.Equal(new[] { 2, 4 }, Listed(CleanUp(applet, 1)));
			// Cleaning transaction 1 removes distribution row 1 but keeps row 4, which also
			// carries 1 in its second column.
			Assert.Null(m_Host.Data.Tables["PaymentDistribution"].Rows.Find(1));
			Assert.NotNull(m_Host.Data.Tables["PaymentDistribution"].Rows.Find(4));
			// Transaction 4 is recent, so the click asks first: No leaves it listed, and Yes
			// removes it along with its table row.
			CleanUp(applet, 4).Answer("No");
			Assert.Equal(new[] { 2, 4 }, Listed(applet));
			CleanUp(applet, 4).Answer("Yes");
			Assert.Equal(new[] { 2 }, Listed(applet));
			Assert.Null(m_Host.Data.Tables["DrawerTransaction"].Rows.Find(4));
		}

		[Fact]
		public void YesCleansTheRecentTransactionItAskedAboutWhenAnOldOneWasCheckedWithIt()
		{
			VisualApplet applet = m_Host.Open("CleanUpPendingTransApplet");
			// The old transaction 2 goes at once, and Yes still removes 4, leaving only 1.
			CleanUp(applet, 2, 4).Answer("Yes");
			Assert.Equal(new[] { 1 }, Listed(applet));
		}
	}
}
