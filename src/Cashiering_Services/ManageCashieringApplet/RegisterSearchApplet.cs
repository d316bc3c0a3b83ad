/*
 * Lists registers in a modal grid and closes with the chosen register's key. SetDefaultValues
 * registers the collection, InitView fills it before opening the page, and OnOK or OnCancel ends
 * the applet.
 */
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Cashiering
{
	/// <summary>Picks a register from the list of all registers and returns its key.</summary>
	public class RegisterSearchApplet : ChildVisualApplet
	{
		private const string m_sCashRegisters = "CashRegisters";

		#region VisualApplet members
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Cashiering.CashRegisterCollection", m_sCashRegisters);
			return result;
		}

		public override Result InitView()
		{
			Result result = Result.Success;
			DBOperativeCollection operatives = new DBOperativeCollection();
			operatives.Add(new IDOperativeByCommonID("Cashiering", "CashRegister"));
			result = ((ICashRegisterCollection) CompList.GetByID(m_sCashRegisters)).Load(operatives);
			if (result.IsSuccess)
				result = OpenModalWindow(PagePath + "/RegisterSearch.aspx", 400, 300, "Register Search");
			return result;
		}
		#endregion

		#region RegisterSearch
		public Result OnOK()
		{
			Result result = Result.Success;
			GridState gridState = (GridState) GetControlValue("gdRegisters");
			// With no row chosen, the window stays open with a message on the grid; otherwise the
			// selected key is handed back as the applet's result.
			if (gridState.SelectedKey == null)
				result = SetValidationMessage(gridState.ID, "Select a register.");
			else
				result = CloseApplet(gridState.SelectedKey);
			return result;
		}

		/// <summary>
		/// Closes without passing back a key.
		/// </summary>
		public Result OnCancel()
		{
			return CloseApplet();
		}
		#endregion
	}
}
