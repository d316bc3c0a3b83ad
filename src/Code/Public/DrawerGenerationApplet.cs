/*
 * Serves the drawer generation page for the current user. It keeps its working objects in the
 * applet's component list under fixed IDs: the user's generation templates, the cashiering setup
 * and a second collection for drawers waiting to be generated. Page events then act on that shared
 * state and the "grdGenDrawer" grid. Add, edit and delete go through a child setup applet and a
 * callback, or through the grid's deleted keys, and the grid is refreshed afterwards. Generation
 * first checks the selected templates against the setup's drawer style, then generates one drawer
 * per selected row for the date in the date box.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.License;
using Welririx.Exceptions;
using Welririx.Common;
using Welririx.UI.Web.Controls;

using Welririx.Cashiering;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.Resources;


namespace Welririx.Cashiering
{
	public class DrawerGenerationApplet : Welririx.UI.Web.VisualApplet
	{
		/// <summary>
		/// Component-list and state IDs; SetDefaultValues registers objects under these IDs and the
		/// other methods look them up again by the same IDs.
		/// </summary>
		private const string m_sDrawerGenerationCollection = "DrawerGenerationCollection";
		private const string m_sDrawersToBeGenerated = "DrawersToBeGenerated";
		private const string m_sCashieringSetup = "CashieringSetup";

		const string m_sAccessPath = "Cashiering/Register Groups/";

		#region Constructor
		public DrawerGenerationApplet()
		{
		}
		#endregion

		#region Override Properties
		protected override string PageUrl
		{
			get
			{
				return PagePath + "/DrawerGeneration.aspx";
			}
		}
		#endregion

		#region Public Methods
		public override Result InitView()
		{
			Result result = Result.Success;

			result = SetViewPage(PageUrl);

			return result;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Loads the user's templates into the collection made by SetDefaultValues; if that
		/// collection is not registered yet, the load does nothing. The date box defaults to the
		/// server's today.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result = base.InitialLoad();
			result += SetControlValue("ebGenDate", ServerApplication.GetDateToday());

			result += LoadDrawerGenerationData();

			if (result.IsSuccess)
			{
				// The three batch and source grid columns are hidden when the user has the CDR
				// Billing license, or has Utility Billing and a loaded "Billing.Bill" charge
				// setup.
				if (CurrentUser.HasLicense("CDR Billing") || (CurrentUser.HasLicense("Utility Billing") && HasChargeSetup("Billing.Bill")))
				{
					result = SetControlAttribute("gcBatchDesc", "Visible", false);
					result += SetControlAttribute("gcPostBatch", "Visible", false);
					result += SetControlAttribute("gcSource", "Visible", false);
				}
			}
			return result;
		}

		/// <summary>
		/// Each collection is created only if its ID is not in the component list yet, so repeated
		/// calls keep the existing instances. The cashiering setup is loaded on every call and is
		/// added only when its load succeeds.
		/// </summary>
		protected override Result SetDefaultValues()
		{
            Result result = Result.Success;

			result = base.SetDefaultValues();

			IDrawerGenerationCollection genDrawers;

			if(CompList.GetByID(m_sDrawerGenerationCollection) == null)
			{
                genDrawers = (IDrawerGenerationCollection)NewComponent("Welririx.Cashiering.DrawerGenerationCollection", CurrentUser);
				if(genDrawers != null)
				{
					CompList.Add(genDrawers, m_sDrawerGenerationCollection);
				}
			}

			ICashieringSetup cashierSetup = (ICashieringSetup)NewComponent("Welririx.Cashiering.CashieringSetup", CurrentUser);
			result = cashierSetup.LoadByKey();
			if(result.IsSuccess)
			{
				CompList.Add(cashierSetup, m_sCashieringSetup);
			}
			
			if(CompList.GetByID(m_sDrawersToBeGenerated) == null)
			{
				IDrawerGenerationCollection drawersGen = (IDrawerGenerationCollection)NewComponent("Welririx.Cashiering.DrawerGenerationCollection", CurrentUser);
				if(drawersGen != null)
				{
					CompList.Add(drawersGen, m_sDrawersToBeGenerated);
				}
			}
			
			return result;
		}

		/// <summary>
		/// Only the template collection's state is cleared here; the setup and pending-drawer
		/// entries are left in state.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();

			ClearStateValue(m_sDrawerGenerationCollection);
        }

		public Welririx.Core.Result OnAddGridRows()
		{
			// Opens the setup applet with no key, so it starts a new template;
			// DrawerGenSetupClosed merges whatever it returns.
			return CallChildApplet("Welririx.Cashiering.DrawerGenerationSetupApplet", new EventDelegate(DrawerGenSetupClosed), null);
        }

		public Welririx.Core.Result OnUpdateGridRows(int iDrwrGenKey)
		{
			Result result = Result.Success;

			// Passes the template key for editing. On close, the whole collection is reloaded from
			// storage rather than merged in place.
			result = CallChildApplet("Welririx.Cashiering.DrawerGenerationSetupApplet",
										new EventDelegate(OnUpdateGridRowsClosed),  iDrwrGenKey);

			return result;
		}

		public Welririx.Core.Result OnUpdateGridRowsClosed(params object[] args)
		{
			Result result = Result.Success;

			result = LoadDrawerGenerationData();
			result += OnRefresh();

			return result;
		}

		/// <summary>
		/// For each key the grid reports as deleted, the matching template is removed from the
		/// in-memory collection and then deleted from storage. Processing stops at the first failed
		/// step, but the grid is refreshed either way.
		/// </summary>
		public Welririx.Core.Result OnDeleteGridRow()
		{
			Result result = Result.Success;
			GridState gSel = FindGridState("grdGenDrawer");

			if(gSel != null)
			{
				IDrawerGenerationCollection genDrawers = CompList.GetByID(m_sDrawerGenerationCollection) as IDrawerGenerationCollection;
				if(genDrawers != null)
				{
					foreach(int deletedKey in gSel.DeletedKeys)
					{
						foreach(IDrawerGeneration drawerGeneration in genDrawers)
						{
							if(drawerGeneration.DrawerGenerationKey == deletedKey)
							{
								result = genDrawers.Remove(drawerGeneration);
								if(!result.IsSuccess)
								{
									break;
								}

								result = drawerGeneration.DeleteDrawerGeneration();
								
								// Each key matches at most one template, so the inner search ends
								// once it is found.
								break;
							}
							
							if(!result.IsSuccess)
							{
								break;
							}
						}
	
						if(!result.IsSuccess)
						{
							break;
						}
					}
				}

				gSel.Refresh(true);
			}
			
            return result;
		}

		/// <summary>
		/// Generates drawers for the selected grid rows and reports "generated of attempted" in the
		/// lblProcessed label. If validation fails, nothing is generated and the label still shows
		/// 0 of the selected count.
		/// </summary>
		public Welririx.Core.Result OnGenerate()
		{
			Result result = Result.Success;

			string Message = null;

			int drawersAttempted = 0;
			int drawersGenerated = 0;


			ICashieringSetup cashierSetup = CompList.GetByID(m_sCashieringSetup) as ICashieringSetup;

			GridState gSel = FindGridState("grdGenDrawer");
			if(gSel != null)
			{
				GridState.GridRowCollection selected = gSel.SelectedRows;
 				if(selected != null && selected.Count > 0)
				{
					IDrawerGeneration drawerGeneration = ServerApplication.NewComponent("Welririx.Cashiering.DrawerGeneration", CurrentUser) as IDrawerGeneration;
					IDrawerGenerationCollection genDrawers = CompList.GetByID(m_sDrawerGenerationCollection) as IDrawerGenerationCollection;
					// The attempted count is set before validation, so it reflects the selection
					// even when no drawer is produced.
					drawersAttempted = selected.Count;

					if(drawerGeneration != null && genDrawers != null && validateDrawerGeneration(gSel.GetSelectedList()))
					{
						string drawersNotGenerated = string.Empty;
						int genKey; 
						DateTime genDate;
						GridState.GridCell cGenKey;

						foreach(GridState.GridRow row in selected)
						{
							genKey = 0;
							// The generation date is read again for each row from the date box; it
							// is not taken from the template.
							genDate = (DateTime)GetControlValueContaining("ebGenDate");
							cGenKey = (GridState.GridCell)row.Cells["gcGenKey"];

							// The row's gcGenKey cell holds the template key as text, which is
							// parsed here and used to choose the template to generate.
							genKey = int.Parse(cGenKey.Value.ToString());

							result = genDrawers.GenerateDrawer(ref cashierSetup, genKey, genDate);
							if(result.IsSuccess)
							{
								drawersGenerated ++;
							}
							else
							{
								// Each failure's description is collected and separated by a blank
								// line, so all failures appear together in one message box after
								// the loop.
								drawersNotGenerated += result.Description + "\n\n";
							}
							
						}
						
						 
						if(drawersNotGenerated != string.Empty) 
						{
							result += OpenMessageBox(drawersNotGenerated);
						}
					}
					else
					{
						result += new Result(3002, ResultSeverity.Error, "Unable to create DrawerGeneration");
					}
				}
				else
				{
                    result = LoadLocalString(ref Message, "DrawerGeneration_SelectARow");
					result = OpenMessageBox(Message, CmdShowMessageBox.MessageBoxType.OKOnly, 350, 250, false, "Select a row", null);
				}	
			}
			if(drawersAttempted > 0)
			{
                // Placeholder values are passed as generated then attempted; for example, 3
                // successes out of 4 rows gives { "3", "4" }.
                string[] values = { drawersGenerated.ToString(), drawersAttempted.ToString() };
                result = LoadLocalString(ref Message, "DrawerGeneration_Completed", values);
                result = base.Page.AddCommand(new CmdSetControlValue("lblProcessed", Message));
			}
			return result;
		}

		/// <summary>
		/// The table passed in is the grid's selected list, keyed by template key. One component is
		/// reused and reloaded for each key. Under the Cashier drawer style a template needs a
		/// non-blank cashier employee ID; under any other style it needs a register key above 1.
		/// With no cashiering setup loaded, the check fails.
		/// </summary>
		private bool validateDrawerGeneration(Hashtable htGenCheck)
		{
			Result rs = Result.Success;
			bool bIsOK = true;
			ICashieringSetup cashierSetup = CompList.GetByID(m_sCashieringSetup) as ICashieringSetup;
			if (cashierSetup != null)
			{
				IDrawerGeneration iGen = ServerApplication.NewComponent("Welririx.Cashiering.DrawerGeneration", CurrentUser) as IDrawerGeneration;

				IDictionaryEnumerator enumDict = htGenCheck.GetEnumerator();

				while (enumDict.MoveNext())
				{
					iGen.DrawerGenerationKey = Convert.ToInt32(enumDict.Key);

					rs += iGen.LoadByKey();
					
					// The flag is checked after the next key has been loaded, so a failed template
					// stops the loop on the following pass.
					if (!bIsOK) break;

					if (cashierSetup.CashDrawerStyle == CashDrawerStyle.Cashier)
					{
						bIsOK = iGen.Cashier.EmployeeID.Trim() != string.Empty;
					}
					else
					{
						bIsOK = iGen.CashRegister.CashRegisterKey > 1;
					}
				}
			}
			else
			{
				bIsOK = false;
			}

			if (!bIsOK)
			{
				// The message names the field the setup's drawer style requires: "Register" by
				// default, or "Cashier" for the Cashier style.
				string sType = "Register";
				if (cashierSetup != null && cashierSetup.CashDrawerStyle == CashDrawerStyle.Cashier)
					sType = "Cashier";
			

				rs += OpenMessageBox("Generation Failed: One or more selected drawer templates did not have the required " + sType + " field defined.");
			}
			return bIsOK;
		}

		/// <summary>
		/// Callback for the setup applet. The first argument is the template it returns. A template
		/// with a positive key updates the matching entry in place, or is added if no entry has
		/// that key. Otherwise the collection is left unchanged, but the grid is still refreshed.
		/// </summary>
		public Result DrawerGenSetupClosed(params object[] temp)
		{
			Result result = Result.Success;
			bool bNew = true;

			if(temp.Length > 0)
			{
                IDrawerGenerationCollection genDrawers = CompList.GetByID(m_sDrawerGenerationCollection) as IDrawerGenerationCollection;
				if(genDrawers != null)
				{
					IDrawerGeneration drawerGeneration = (IDrawerGeneration)temp[0];
					if(drawerGeneration != null && drawerGeneration.DrawerGenerationKey > 0)
					{
						foreach(IDrawerGeneration drawerGen in genDrawers)
						{
							if(drawerGen.DrawerGenerationKey == drawerGeneration.DrawerGenerationKey)
							{
								bNew = false;
								CopyData(drawerGen, drawerGeneration);
								break;
							}
						}
						if(bNew)
						{
							result += genDrawers.Add(drawerGeneration);
						}
					}

					GridState gSel = FindGridState("grdGenDrawer");
					if(gSel != null)
					{
						gSel.Refresh(true);
					}
				}
			}
			
			return result;
		}

		public Welririx.Core.Result OnMessageBoxClosed(params object[] args)
		{
			Result result = Result.Success;
			string retVal = "";

			// The first argument is the pressed button, compared by enum name. "No" discards the
			// pending drawers held in state.
			if(args != null && args.Length > 0)
			{
				retVal = args[0].ToString();
				if(retVal == CmdShowMessageBox.MessageBoxButton.Yes.ToString())
				{
					IDrawerGenerationCollection drawersGened = CompList.GetByID(m_sDrawersToBeGenerated) as IDrawerGenerationCollection;
					if(drawersGened != null)
					{
						ICashDrawer cashDrawer = null;
						foreach(IDrawerGeneration drawerGeneration in drawersGened)
						{
							if(cashDrawer != null)
							{
								result = cashDrawer.Add(drawerGeneration);
								break;
							}
						}
					}
					
				}
				else if(retVal == CmdShowMessageBox.MessageBoxButton.No.ToString())
				{
					ClearStateValue(m_sDrawersToBeGenerated);
				}
			}

			return result;
		}

		public Result OnRefresh()
		{
			Result result = Result.Success;

			GridState gSel = FindGridState("grdGenDrawer");
			if(gSel != null)
			{
				gSel.Refresh(true);
			}
			
			return result;
		}

		/// <summary>
		/// Returns true only when a charge setup of the given type could be loaded for the user.
		/// </summary>
		private bool HasChargeSetup(string sCharge)
		{
            IChargeSetup chargeSetup = (IChargeSetup)ServerApplication.NewComponent("Welririx.Cashiering.ChargeSetup", CurrentUser.UserInfo);
			chargeSetup.ChargeType = sCharge;
			chargeSetup.LoadByKey();
			
			if (chargeSetup.IsLoaded) 
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The collection is cleared before reloading, so it never keeps templates from an earlier
		/// load.
		/// </summary>
		private Result LoadDrawerGenerationData()
		{
            Result result = Result.Success;

			IDrawerGenerationCollection iDrawersGen = CompList.GetByID(m_sDrawerGenerationCollection) as IDrawerGenerationCollection;
			if (iDrawersGen != null)
			{
                result = iDrawersGen.Clear();
                result += iDrawersGen.LoadDrawerGenerationsForUser();
			}

			return result;
		}

		/// <summary>
		/// Builds a cash drawer from a template. The template's start and stop times keep only
		/// their hour, minute and second and are placed on today's date, so 08:30:00 becomes today
		/// at 08:30:00. The status time is the server's current time.
		/// </summary>
		private void CopyToCashDrawer(IDrawerGeneration drawerGeneration, out ICashDrawer cashDrawer)
		{
			cashDrawer = (ICashDrawer)NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
			if(cashDrawer != null)
			{
				DateTime dtDateToday = DateTime.Today;

                DateTime dtStartTime = new DateTime(dtDateToday.Year, dtDateToday.Month, dtDateToday.Day, drawerGeneration.StartTime.Hour, drawerGeneration.StartTime.Minute, drawerGeneration.StartTime.Second);
				DateTime dtStopTime = new DateTime(dtDateToday.Year, dtDateToday.Month, dtDateToday.Day, drawerGeneration.StopTime.Hour, drawerGeneration.StopTime.Minute, drawerGeneration.StopTime.Second);

				cashDrawer.Cashier = drawerGeneration.Cashier;
				cashDrawer.CashRegister = drawerGeneration.CashRegister;
				cashDrawer.StartDateTime = dtStartTime;
				cashDrawer.StopDateTime = dtStopTime;
				cashDrawer.CashInAmount = drawerGeneration.CashInAmount;
				cashDrawer.DrawerStatus = drawerGeneration.DrawerStatus;
				cashDrawer.StatusDateTime = ServerApplication.GetDateNow();
				cashDrawer.Type = drawerGeneration.DrawerType;
                cashDrawer.CashLimitAmt = drawerGeneration.CashLimitAmt;
            }
		}

		/// <summary>
		/// Copies the editable fields from the returned template onto the stored one. The stored
		/// object keeps its own key and identity, so references held by the collection stay valid.
		/// </summary>
		private void CopyData(IDrawerGeneration original, IDrawerGeneration copy)
		{
			original.BatchStatus = copy.BatchStatus;
			original.Cashier = copy.Cashier;
			original.CashInAmount = copy.CashInAmount;
			original.CashRegister = copy.CashRegister;
			original.Description = copy.Description;
			original.DrawerStatus = copy.DrawerStatus;
			original.DrawerType = copy.DrawerType;
			original.IsAutoPost = copy.IsAutoPost;
			original.Source = copy.Source;
			original.StartTime = copy.StartTime;
			original.StopTime = copy.StopTime;
            original.CashLimitAmt = copy.CashLimitAmt;
        }

		/// <summary>
		/// True unless the query reports no data, looking for an "A"-status cash drawer for the
		/// given cashier.
		/// </summary>
		private bool DoesCashDrawerExist(string cashier)
		{
			bool exist = false;
			Result result = Result.Success;

			DBOperativeCollection dbOpsCashDrawer = new DBOperativeCollection();
			DBOperativeCollection dbOpsCashier = new DBOperativeCollection();

			dbOpsCashDrawer.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer"));
			dbOpsCashier.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer.Cashier", ComparisonOperator.Equal, cashier));
			dbOpsCashier.Add(new IDOperativeByCommonID("Cashiering", "CashDrawer.DrawerStatus", ComparisonOperator.Equal, "A"));

			ICashDrawer cashDrawer = (ICashDrawer)NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
			result = cashDrawer.Load(dbOpsCashDrawer, dbOpsCashier);

			if (!result.IsNoDataFound)
			{
				exist = true;
			}
			
			return exist;
		}

		/// <summary>
		/// Finds the grid's state among the posted control values. A key matches if it equals the
		/// grid ID or contains "_" plus the ID, such as "panel_grdGenDrawer". The type is compared
		/// by full name, and the first match is returned, or null.
		/// </summary>
		private GridState FindGridState(string sGridID)
		{
			GridState gVal;

			string sNewGridID = "_" + sGridID;
			IDictionaryEnumerator cEnum = VContext.ControlValues.GetEnumerator();
			while(cEnum.MoveNext())
			{
				if(cEnum.Key.ToString() == sGridID || cEnum.Key.ToString().IndexOf(sNewGridID) != -1)
				{
					if(cEnum.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
					{
						gVal = (GridState)cEnum.Value;
						return gVal;
					}
				}
			}
			return null;
		}
		#endregion
	}
	
}
