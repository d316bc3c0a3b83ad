/*
 * Loads one drawer's transactions into a collection and shows them in a modal journal page.
 * SetDefaultValues registers the collection under a fixed id, InitView fetches it by that id, and
 * the page opens only if the load succeeds.
 */
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Cashiering
{
	/// <summary>Shows the transactions of the drawer of the key it is given.</summary>
	public class PrintJournalApplet : ChildVisualApplet
	{
		private const string m_sDrawerTransactions = "DrawerTransactions";

		#region VisualApplet members
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Cashiering.DrawerTransactionCollection", m_sDrawerTransactions);
			return result;
		}

		public override Result InitView(object drawerKey)
		{
			Result result = Result.Success;
			IDrawerTransactionCollection drawerTransactions = (IDrawerTransactionCollection) CompList.GetByID(m_sDrawerTransactions);
			// The key arrives as an object and is turned into an int before filtering on the
			// transactions' drawer key.
			result = drawerTransactions.Load(CashieringData.Operatives("DrawerTransaction.CashDrawerKey", Converter.CastToInt(drawerKey)));
			if (result.IsSuccess)
				result = OpenModalWindow(PagePath + "/PrintJournal.aspx", 500, 400, "Journal of Drawer " + drawerKey);
			return result;
		}
		#endregion

		public Result OnClose()
		{
			return CloseApplet();
		}
	}
}
