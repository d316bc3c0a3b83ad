/*
 * Drives the cashiering info viewer's per-drawer links through their dialogs and checks both the
 * redrawn controls and the rows left in the test data. Each test builds fresh data and a viewer
 * with InfoViewerTests, clicks a link whose ID ends in a drawer key, works the dialog held in
 * viewer.Current, and expects control to return to the viewer after OK, Cancel or Close.
 */
using System.Collections;
using System.Data;
using System.Linq;
using System.Web.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	public class DrawerActionTests
	{
		/// <summary>
		/// Looks the drawer up by primary key; a key with no row makes Find return null, and the
		/// indexer then throws.
		/// </summary>
		private static object Status(Host host, int drawerKey)
		{
			return host.Data.Tables["CashDrawer"].Rows.Find(drawerKey)["DrawerStatus"];
		}

		[Fact]
		public void CountingInActivatesTheDrawerWithItsAmount()
		{
			Host host = InfoViewerTests.Data();
			VisualApplet viewer = InfoViewerTests.Viewer(host);
			viewer.Click("lblCountIn_3");
			viewer.Current.VContext.ControlValues["ebCashIn"] = "40";
			viewer.Current.Click("btnOK");
			Assert.Same(viewer, viewer.Current);
			Assert.Equal("A", Status(host, 3));
			// 1040 is the 1000 already booked on drawer 3 that day plus the 40 counted in.
			Assert.Equal("1040", Host.Text(viewer, "ebCashAmount_3"));
		}

		[Fact]
		public void CountingOutClosesTheDrawer()
		{
			Host host = InfoViewerTests.Data();
			VisualApplet viewer = InfoViewerTests.Viewer(host);
			viewer.Click("lblCountOut_2");
			viewer.Current.Click("btnOK");
			Assert.Equal("C", Status(host, 2));
			Assert.Null(viewer.FindControl("lblCountOut_2"));
		}

		[Fact]
		public void AdjustAndDepositAddCashTransactionsAndCancelAddsNone()
		{
			Host host = InfoViewerTests.Data();
			VisualApplet viewer = InfoViewerTests.Viewer(host);
			foreach (string link in new[] { "lblAdjust_2", "lblDeposit_2" })
			{
				Control drawn = viewer.FindControl("ebCashAmount_2");
				viewer.Click(link);
				viewer.Current.VContext.ControlValues["ebAmount"] = "15";
				viewer.Current.Click("btnOK");
				// A new text box instance shows that the viewer redrew the drawer after OK.
				Assert.NotSame(drawn, viewer.FindControl("ebCashAmount_2"));
			}
			Control before = viewer.FindControl("ebCashAmount_2");
			viewer.Click("lblAdjust_2");
			viewer.Current.Click("btnCancel");
			Assert.Same(before, viewer.FindControl("ebCashAmount_2"));
			// Adjust adds transaction 5 with +15 and deposit adds 6 with -15, both on drawer 2;
			// the cancelled adjust adds no row, so only these two pass the filter.
			Assert.Equal(new object[] { 2, "C", 15m, 2, "C", -15m },
				host.Data.Tables["DrawerTransaction"].Select("TransactionNumber > 4").SelectMany(row => new[] { row["CashDrawerKey"], row["PaymentType"], row["Amount"] }));
		}

		[Fact]
		public void PrintJournalListsTheDrawersTransactions()
		{
			VisualApplet viewer = InfoViewerTests.Viewer(InfoViewerTests.Data());
			viewer.Click("lblPrintJournal_2");
			// The journal holds all of drawer 2's transactions, including number 3 from the day
			// before, but not number 4, which is on drawer 3.
			Assert.Equal(new[] { 1, 2, 3 }, ((IEnumerable) viewer.Current.CompList.GetByID("DrawerTransactions")).Cast<IDrawerTransaction>().Select(transaction => transaction.TransactionNumber));
			viewer.Current.Click("btnClose");
			Assert.Same(viewer, viewer.Current);
		}

		[Fact]
		public void ChangeRegisterMovesTheRegistersCurrentDrawer()
		{
			Host host = InfoViewerTests.Data();
			VisualApplet viewer = InfoViewerTests.Viewer(host);
			viewer.Click("lblCountIn_3");
			viewer.Current.Click("btnCancel");
			viewer.Click("btnChangeRegister");
			viewer.Current.Click("btnOK");
			// OK with no grid row selected keeps the dialog open and queues this validation
			// command.
			Assert.Equal("Validation gdRegisters: Select a register.", viewer.Current.Page.Commands[0]);
			((GridState) viewer.Current.VContext.ControlValues["gdRegisters"]).Select(new[] { 3 });
			viewer.Current.Click("btnOK");
			Assert.Same(viewer, viewer.Current);
			Assert.Equal(3, host.Data.Tables["CashDrawer"].Rows.Find(5)["CashRegisterKey"]);
		}
	}
}
