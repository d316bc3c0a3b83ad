/*
 * Child applet that loads a drawer by the key its opener passes, shows its cash-in amount in
 * ebCashIn, and on OK saves the edited amount with the counted status and the current time.
 * SetDefaultValues creates the drawer component under a fixed ID, and InitView and OnOK both rely
 * on finding it there. On success the applet closes with the drawer's key; a failed save leaves it
 * open, and Cancel closes with no result.
 */
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Cashiering
{
	/// <summary>Counts the drawer of the key it is given in: its cash-in amount, and it becomes Active.</summary>
	public class CashDrawerCountInApplet : ChildVisualApplet
	{
		private const string m_sCashDrawer = "CashDrawer";

		protected override string PageUrl
		{
			get { return PagePath + "/CashDrawerCountIn.aspx"; }
		}

		/// <summary>
		/// Overriding this counts the drawer into a different status.
		/// </summary>
		protected virtual CashDrawerStatus CountedStatus
		{
			get { return CashDrawerStatus.Active; }
		}

		#region VisualApplet members
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Cashiering.CashDrawer", m_sCashDrawer);
			return result;
		}

		public override Result InitView(object drawerKey)
		{
			Result result = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			cashDrawer.CashDrawerKey = Converter.CastToInt(drawerKey);
			// When no row has the key, the load's failure is returned and no window is opened.
			result = cashDrawer.LoadByKey();
			if (result.IsSuccess)
			{
				result = OpenModalWindow(PageUrl, 300, 200, "Drawer " + cashDrawer.CashDrawerKey);
				// The amount is put in the field only after the window opens.
				result += SetControlValue("ebCashIn", cashDrawer.CashInAmount);
			}
			return result;
		}
		#endregion

		#region CashDrawerCount
		public Result OnOK()
		{
			Result result = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			// The control value must already be a decimal for this cast.
			cashDrawer.CashInAmount = (decimal) GetControlValue("ebCashIn");
			cashDrawer.DrawerStatus = CountedStatus;
			cashDrawer.StatusDateTime = ServerApplication.GetDateNow();
			result = cashDrawer.UpdateCashDrawer();
			if (result.IsSuccess)
				result = CloseApplet(cashDrawer.CashDrawerKey);
			return result;
		}

		public Result OnCancel()
		{
			return CloseApplet();
		}
		#endregion
	}
}
