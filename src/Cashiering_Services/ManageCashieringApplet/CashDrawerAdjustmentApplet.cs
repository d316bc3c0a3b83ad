/*
 * Child applet that shows a small modal window for a drawer handed in by its opener and records
 * the amount typed into ebAmount against it. InitView keeps the drawer in the component list under
 * a fixed ID, and OnOK reads it back from there.
 */
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Cashiering
{
	/// <summary>Adds a cash transaction of the amount entered to the drawer it is given, and returns it.</summary>
	public class CashDrawerAdjustmentApplet : ChildVisualApplet
	{
		private const string m_sCashDrawer = "CashDrawer";

		protected override string PageUrl
		{
			get { return PagePath + "/CashDrawerAdjustment.aspx"; }
		}

		/// <summary>
		/// The entered amount is multiplied by this: an override returning -1 turns 12.50 into a
		/// -12.50 transaction.
		/// </summary>
		protected virtual decimal Sign
		{
			get { return 1; }
		}

		#region VisualApplet members
		public override Result InitView(object cashDrawer)
		{
			CompList.Add(cashDrawer, m_sCashDrawer);
			return OpenModalWindow(PageUrl, 300, 200, "Drawer " + ((ICashDrawer) cashDrawer).CashDrawerKey);
		}
		#endregion

		#region CashDrawerAdjustment
		public Result OnOK()
		{
			Result result = Result.Success;
			IDrawerTransaction drawerTransaction = (IDrawerTransaction) NewComponent("Welririx.Cashiering.DrawerTransaction");
			// The control value must already be a decimal for this cast; when the write fails the
			// window stays open.
			result = drawerTransaction.AddDrawerTransaction((ICashDrawer) CompList.GetByID(m_sCashDrawer), "C", Sign * (decimal) GetControlValue("ebAmount"));
			if (result.IsSuccess)
				result = CloseApplet(drawerTransaction);
			return result;
		}

		public Result OnCancel()
		{
			return CloseApplet();
		}
		#endregion
	}
}
