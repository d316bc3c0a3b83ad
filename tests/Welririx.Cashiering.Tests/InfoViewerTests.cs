/*
 * Checks what the cashiering info viewer draws for a business date: register groups, registers and
 * drawers with their sums, limit images, action links by drawer status and user rights, and the
 * confirm steps for closing and activating. Data seeds a Hybrid-style setup with three groups,
 * three registers, four drawers and four transactions, and grants the A2 group right plus each
 * link right. Viewer opens the applet and loads Host.Day; the drawer action tests reuse both.
 */
using System.Linq;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Cashiering.Tests
{
	public class InfoViewerTests
	{
		public static Host Data(string style = "Hybrid")
		{
			// Drawer 4 and transaction 3 are timed on the day before Day and everything else on
			// Day, which the previous-day test relies on.
			return new Host(style, "A2", "/Print Journal", "/Deposit", "/Adjust", "/Count In", "/Count Out")
				.Row("RegisterGroupSetup", 1, "Default", "A1").Row("RegisterGroupSetup", 2, "Front", "A2").Row("RegisterGroupSetup", 3, "Back", "A3")
				.Row("CashRegister", 1, "", 1).Row("CashRegister", 2, "R1", 2).Row("CashRegister", 3, "R3", 3)
				.Row("Employee", "E1", "Ann")
				.Row("CashDrawer", 2, 2, "E1", Host.Day.AddHours(8), Host.Day.AddHours(17), 100m, 50m, "A", Host.Day, "S")
				.Row("CashDrawer", 3, 2, null, Host.Day.AddHours(9), Host.Day.AddHours(17), 0m, 0m, "O", Host.Day, "S")
				.Row("CashDrawer", 4, 2, "E1", Host.Day.AddHours(-9), Host.Day, 5m, 0m, "C", Host.Day, "S")
				.Row("CashDrawer", 5, 2, "E1", Host.Day.AddHours(10), Host.Day.AddHours(17), 0m, 0m, "L", Host.Day, "S")
				.Row("DrawerTransaction", 1, 2, 2, Host.Day.AddHours(9), Host.Day, "C", 60m)
				.Row("DrawerTransaction", 2, 2, 2, Host.Day.AddHours(10), Host.Day, "K", 30m)
				.Row("DrawerTransaction", 3, 2, 2, Host.Day.AddHours(-2), Host.Day, "C", 500m)
				.Row("DrawerTransaction", 4, 3, 2, Host.Day.AddHours(11), Host.Day, "C", 1000m);
		}

		public static VisualApplet Viewer(Host host)
		{
			VisualApplet viewer = host.Open("CashieringInfoViewerApplet");
			viewer.VContext.ControlValues["ebBusinessDate"] = "2026-12-10";
			Assert.True(viewer.Fire("OnDateChanged", null).IsSuccess);
			return viewer;
		}

		[Fact]
		public void ShowsTheDaysGroupsRegistersAndDrawersTheUserMaySee()
		{
			VisualApplet viewer = Viewer(Data());
			// 160 is drawer 2's 100 plus its 60 C transaction, the K row's 30 is the other amount,
			// and 190 is their total; register 2 adds drawer 3's 1000 to reach 1190.
			Assert.Equal("160", Host.Text(viewer, "ebCashAmount_2"));
			Assert.Equal("30", Host.Text(viewer, "ebOtherAmount_2"));
			Assert.Equal("190", Host.Text(viewer, "ebTotalAmount_2"));
			Assert.Equal("Ann", Host.Text(viewer, "ebCashier_2"));
			Assert.Equal("", Host.Text(viewer, "ebCashier_3"));
			Assert.Equal("1190", Host.Text(viewer, "ebRegister_2"));
			Assert.Equal("1190", Host.Text(viewer, "ebRegGroup_2"));
			// Group 1 appears without its own right in Hybrid style, group 3 is left out because
			// A3 is not granted, and drawer 4 lies on the day before.
			Assert.NotNull(viewer.FindControl("ebRegGroup_1"));
			Assert.Null(viewer.FindControl("ebRegGroup_3"));
			Assert.Null(viewer.FindControl("ebCashier_4"));
		}

		[Fact]
		public void DefaultGroupShowsInHybridStyleOnly()
		{
			Assert.Null(Viewer(Data("Register")).FindControl("ebRegGroup_1"));
		}

		[Fact]
		public void DaysMoveTheSums()
		{
			VisualApplet viewer = Viewer(Data());
			viewer.Fire("OnPreviousDay", null);
			// On the day before, drawer 4's 5 and transaction 3's 500 give 505, while drawer 2
			// itself is not drawn.
			Assert.Equal("505", Host.Text(viewer, "ebRegister_2"));
			Assert.Null(viewer.FindControl("ebTotalAmount_2"));
			viewer.Fire("OnNextDay", null);
			Assert.Equal("190", Host.Text(viewer, "ebTotalAmount_2"));
		}

		[Fact]
		public void LimitsAndLinksFollowTheDrawer()
		{
			VisualApplet viewer = Viewer(Data());
			Assert.NotNull(viewer.FindControl("imgCashLimit_2"));
			Assert.Null(viewer.FindControl("imgOtherCashLimit_2"));
			Assert.NotNull(viewer.FindControl("imgTotalCashLimit_2"));
			Assert.Null(viewer.FindControl("imgTotalCashLimit_3"));
			// An active drawer 2 gets print, deposit, adjust and count out, open drawer 3 gets
			// print, count in and close, and drawer 5 in status L gets print and count out.
			Assert.Equal(new[] { "lblPrintJournal_2", "lblDeposit_2", "lblAdjust_2", "lblCountOut_2", "lblPrintJournal_3", "lblCountIn_3", "lblCloseDrawer_3", "lblPrintJournal_5", "lblCountOut_5" },
				new[] { 2, 3, 5 }.SelectMany(key => viewer.FindControl("ebCashier_" + key).Parent.Controls.OfType<Welririx.UI.Web.Controls.Label>()).Select(label => label.ID));
			Host host = Data();
			// With only A2 and /Count Out granted, the deposit and count-in links vanish while the
			// close link stays.
			host.User.Rights.Clear();
			host.User.Rights.Add("A2");
			host.User.Rights.Add("/Count Out");
			viewer = Viewer(host);
			Assert.Null(viewer.FindControl("lblDeposit_2"));
			Assert.Null(viewer.FindControl("lblCountIn_3"));
			Assert.NotNull(viewer.FindControl("lblCountOut_2"));
			Assert.NotNull(viewer.FindControl("lblCloseDrawer_3"));
		}

		[Fact]
		public void CollapsedStateLastsAndFlagsTheLimit()
		{
			VisualApplet viewer = Viewer(Data());
			viewer.Click("btn_Reg2");
			viewer.Fire("OnRefresh", null);
			Assert.Null(viewer.FindControl("ebCashier_2"));
			// A collapsed register hides its drawers but shows the limit flag, and the state
			// survives OnRefresh.
			Assert.NotNull(viewer.FindControl("imgLimitReached_2"));
			viewer.Click("btn_Reg2");
			Assert.NotNull(viewer.FindControl("ebCashier_2"));
		}

		[Fact]
		public void ClosingAnOpenDrawerClosesIt()
		{
			Host host = Data();
			VisualApplet viewer = Viewer(host);
			viewer.Click("lblCloseDrawer_3");
			Assert.Equal("C", host.Data.Tables["CashDrawer"].Rows.Find(3)["DrawerStatus"]);
			Assert.Equal("UpdateRecordSuccess", viewer.Page.Commands.Cast<object>().Last().ToString());
		}

		[Fact]
		public void ActivatingAClosedDrawerAsksFirst()
		{
			Host host = Data();
			VisualApplet viewer = Viewer(host);
			// Drawer 4 is not drawn for Day, so the event is fired with the link ID instead of a
			// click; the status changes only after Yes.
			viewer.Fire("OnActivateDrawer", "lblActivate_4");
			viewer.Answer("No");
			Assert.Equal("C", host.Data.Tables["CashDrawer"].Rows.Find(4)["DrawerStatus"]);
			viewer.Fire("OnActivateDrawer", "lblActivate_4");
			viewer.Answer("Yes");
			Assert.Equal("A", host.Data.Tables["CashDrawer"].Rows.Find(4)["DrawerStatus"]);
		}

		[Fact]
		public void AClosingDrawerIsClosedAfterTheWarning()
		{
			Host host = Data();
			VisualApplet viewer = Viewer(host);
			// The drawer stays in status L until the warning is answered, then closes and the
			// count-out applet becomes current.
			viewer.Fire("OnCloseDrawer", "lblCloseDrawer_5");
			Assert.Equal("L", host.Data.Tables["CashDrawer"].Rows.Find(5)["DrawerStatus"]);
			viewer.Answer("OK");
			Assert.Equal("C", host.Data.Tables["CashDrawer"].Rows.Find(5)["DrawerStatus"]);
			Assert.IsType<CashDrawerCountOutApplet>(viewer.Current);
		}
	}
}
