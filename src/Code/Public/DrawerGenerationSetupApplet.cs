/*
 * Edits a drawer template in a modal page. The no-argument InitView opens an empty page for a new
 * template, while the keyed InitView loads the template, opens the same page and copies its fields
 * into the boxes. OnOK reads the boxes back into the same registered component, saves it and
 * closes with it; OnCancel closes without saving.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.Cashiering
{
	/// <summary>Adds a drawer template, or edits the one whose key it is given, for the user.</summary>
	public class DrawerGenerationSetupApplet : ChildVisualApplet
	{
		private const string m_sDrawerGeneration = "DrawerGeneration";

		protected override string PageUrl
		{
			get { return PagePath + "/DrawerGenerationSetup.aspx"; }
		}

		#region VisualApplet members
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Cashiering.DrawerGeneration", m_sDrawerGeneration);
			return result;
		}

		public override Result InitView()
		{
			return OpenModalWindow(PageUrl, 500, 400, "Drawer Generation Setup");
		}

		public override Result InitView(object drawerGenerationKey)
		{
			Result result = Result.Success;
			IDrawerGeneration drawerGeneration = (IDrawerGeneration) CompList.GetByID(m_sDrawerGeneration);
			// The key comes in as an object and is set as an int before LoadByKey; if loading
			// fails, the page is not opened.
			drawerGeneration.DrawerGenerationKey = Converter.CastToInt(drawerGenerationKey);
			result = drawerGeneration.LoadByKey();
			if (result.IsSuccess)
			{
				// Each control write's result is added to the one from opening the page, so the
				// applet returns the combined result.
				result = InitView();
				result += SetControlValue("ebCashier", drawerGeneration.Cashier.EmployeeID);
				result += SetControlValue("ebRegisterID", drawerGeneration.CashRegister.RegisterID);
				result += SetControlValue("ebStartTime", drawerGeneration.StartTime);
				result += SetControlValue("ebStopTime", drawerGeneration.StopTime);
				result += SetControlValue("ebAmount", drawerGeneration.CashInAmount);
				result += SetControlValue("ebCashLimit", drawerGeneration.CashLimitAmt);
				result += SetControlValue("ebDrawerType", drawerGeneration.DrawerType);
				result += SetControlValue("ebBatchDesc", drawerGeneration.Description);
				result += SetControlValue("ebBatchStatus", drawerGeneration.BatchStatus);
				result += SetControlValue("ebSource", drawerGeneration.Source);
				result += SetControlValue("cbAutoPost", drawerGeneration.IsAutoPost);
			}
			return result;
		}
		#endregion

		#region DrawerGenerationSetup
		/// <summary>Saves the template from the boxes (the cashier by employee id, the register by its RegisterID) and returns it.</summary>
		public Result OnOK()
		{
			Result result = Result.Success;
			IDrawerGeneration drawerGeneration = (IDrawerGeneration) CompList.GetByID(m_sDrawerGeneration);
			// The register box holds a RegisterID, not a key; a null value is searched as an empty
			// string.
			DataTable registers = CurrentUser.GetProvider().Select(CashieringData.Operatives("CashRegister.RegisterID", GetControlValue("ebRegisterID") ?? ""));
			drawerGeneration.Cashier = new Employee(CurrentUser.GetProvider(), GetControlValue("ebCashier"));
			// The first matching row's first column is taken as the register key; with no match,
			// key 0 is passed to ForKey.
			drawerGeneration.CashRegister = CashRegister.ForKey(CurrentUser, registers.Rows.Count > 0 ? (int) registers.Rows[0][0] : 0);
			// These are unboxing casts, so each box must give back a value of exactly that type.
			drawerGeneration.StartTime = (DateTime) GetControlValue("ebStartTime");
			drawerGeneration.StopTime = (DateTime) GetControlValue("ebStopTime");
			drawerGeneration.CashInAmount = (decimal) GetControlValue("ebAmount");
			drawerGeneration.CashLimitAmt = (decimal) GetControlValue("ebCashLimit");
			drawerGeneration.DrawerType = (string) GetControlValue("ebDrawerType");
			drawerGeneration.Description = (string) GetControlValue("ebBatchDesc");
			drawerGeneration.BatchStatus = (string) GetControlValue("ebBatchStatus");
			drawerGeneration.Source = (string) GetControlValue("ebSource");
			drawerGeneration.IsAutoPost = Convert.ToBoolean(GetControlValue("cbAutoPost"));
			result = drawerGeneration.UpdateDrawerGeneration();
			if (result.IsSuccess)
				result = CloseApplet(drawerGeneration);
			return result;
		}

		public Result OnCancel()
		{
			return CloseApplet();
		}
		#endregion
	}
}
