/*
 * Shows, for one business date, a nested web layout of register groups, registers and cash drawers
 * with money totals and cash-limit markers, and opens child applets for drawer actions. InitView
 * points the view at the outer page. InitialLoad(id) defaults the date box to today and swaps in
 * the register layout control. When that control loads, GeneratePage builds the tree through
 * CreateRegisterGroups, CreateRegisters and CreateDrawers, which share the date window in
 * m_dStartDate and m_dStopDate and pass flags upward in m_bIsOverLimit, m_bHasRegisters and
 * m_bHasDrawers. Drawer handlers take the drawer key from the text after the last underscore of
 * the clicked control's ID, load the shared CompList drawer, and rebuild the layout when their
 * child applet closes.
 */
using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Label=Welririx.UI.Web.Controls.Label;
using Button=Welririx.UI.Web.Controls.Button;
using Image=System.Web.UI.WebControls.Image;

namespace Welririx.Cashiering {

    public class CashieringInfoViewerApplet : VisualApplet {
        /// <summary>
        /// CompList ID of the one CashDrawer component that every drawer action handler reloads by
        /// key and acts on; CleanUpStateSettings also clears a state value of this name.
        /// </summary>
        private const string m_sCashDrawer = "CashDrawer";
		private const string m_sCashieringSetup = "CashieringSetup";
		/// <summary>
		/// State key under which DecoratorID keeps the client ID prefix found in InitialLoad().
		/// </summary>
		private const string m_Decorator = "DecoratorID";
    	/// <summary>
    	/// State key for m_hMaxMinButtons, so expanded and collapsed sections survive postbacks.
    	/// </summary>
    	private const string m_sMaxMinHashtable = "MaxMinHashtable";
        private DateTime m_dStartDate;
        private DateTime m_dStopDate;
        private string m_sAccessPath;
		/// <summary>
		/// Set to true by CreateDrawers when a drawer total passes its positive cash limit. It is
		/// reset to false at the start of each register row in CreateRegisters, so after that call
		/// it reflects only the last register built. CreateRegisterGroups reads it to colour the
		/// group total red.
		/// </summary>
		private bool m_bIsOverLimit;
		/// <summary>
		/// Set to false by CreateRegisters when a group has no registers. CreateRegisterGroups then
		/// leaves out that group's expand button and sets the flag back to true for the next group.
		/// </summary>
		private bool m_bHasRegisters = true;
		/// <summary>
		/// Set to false by CreateDrawers when a register has no drawers for the window.
		/// CreateRegisters then leaves out the register's expand button and sets the flag back to
		/// true.
		/// </summary>
		private bool m_bHasDrawers = true;
    	/// <summary>
    	/// Maps expand button IDs such as "btn_Group5" or "btn_Reg12" to true when expanded and
    	/// false when collapsed. Entries are added as true the first time a section is drawn, and
    	/// the minimize and maximize handlers flip them.
    	/// </summary>
    	private Hashtable m_hMaxMinButtons = new Hashtable();

		public CashieringInfoViewerApplet() {}

        protected override string PageUrl {
            get { return PagePath + "/CashieringInfoViewer.aspx"; }
        }

		/// <summary>
		/// Returns an empty string rather than null when nothing has been saved yet.
		/// </summary>
		protected string DecoratorID {
			get {
				if (null != GetStateValue(m_Decorator)) 
					return (string) GetStateValue(m_Decorator);
				else
					return "";
			}
			set { SaveStateValue(m_Decorator, value); }
		}

		///<summary>	
		///This property returns stored value for the cuurent page view name. 
		///</summary>
    	protected string CurrentPage {
    		// Holds either the page name or the layout control name. InitialLoad() calls Equals on
    		// it, so InitView or InitialLoad(id) must have set it first.
    		get { return (string) GetStateValue("CurrentPage"); }
    		set { SaveStateValue("CurrentPage", value); }
    	}

        #region VisualApplet members

        ///<summary>	
        ///This initial view set up. 
        ///</summary>
        public override Welririx.Core.Result InitView() {
            Result	result = Result.Success;
			CurrentPage = "CashieringInfoViewer.aspx";
			result = SetViewPage(PageUrl);
      		return result;
        }

        /// <summary>
        /// Runs once per control ID. For any ID other than the layout control, it defaults the date
        /// box to today and swaps the layout control in. That swap triggers a later call with
        /// "uccRegisterGroupLayout", and that call builds the content from the date box; the +=
        /// keeps a failed date set visible in the result.
        /// </summary>
        protected override Result InitialLoad(string id) {
            Result result = Result.Success;
			result = base.InitialLoad(id);
			if (id != "uccRegisterGroupLayout") {
				result = SetControlValue("ebBusinessDate", ServerApplication.GetDateToday());	
				CurrentPage = "uccRegisterGroupLayout.ascx";
				result += SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");				
			}
			else if (id == "uccRegisterGroupLayout") {
				result = GeneratePage(GetControlValue("ebBusinessDate").ToString());
			}
            return result;
        }

        protected override Result InitialLoad() {
            Result result = Result.Success;
            result = base.InitialLoad();
			// While the layout is current, the part of tlgMain's ClientID before "tlgMain" is
			// saved. For example, "_ctl16_tlgMain" gives "_ctl16_". The index > 0 test skips the
			// save when the ID starts with "tlgMain" or does not contain it.
			if (CurrentPage.Equals("uccRegisterGroupLayout.ascx")) {
				TableLayoutGroup tlg = (TableLayoutGroup) FindControl("tlgMain");
				if (null != tlg) {
					int index = tlg.ClientID.IndexOf("tlgMain");
					if (index > 0) {
						string ID = tlg.ClientID.Substring(0, index);
						DecoratorID = ID;
					}
				}
			}
            return result;
        }

		///<summary>	
		///Set up default information for the current page. 
		///</summary>
		///<returns>
		///Return Result. 
		///</returns>
    	protected override Result SetDefaultValues() {
            Result result = Result.Success;
            result = base.SetDefaultValues();

            if (result.IsSuccess) {
                if (null != CompList)
                    CompList.Clear();
                CompList.Add("Welririx.Cashiering.CashDrawer", m_sCashDrawer);
				ICashieringSetup cashieringSetup = (ICashieringSetup) NewComponent("Welririx.Cashiering.CashieringSetup", CurrentUser);
				result = cashieringSetup.LoadByKey();
				if (result.IsSuccess)
					CompList.Add(cashieringSetup, m_sCashieringSetup);
            }
            return result;
        }

		///<summary>	
		///This method is used to retrieve any state information saved in the Applet State
		///Collection so that the applet may perform as the user left it. 
		///</summary>
		///<returns>
		///Result object to return status of the method. 
		///</returns>
    	protected override Result RetrieveStateSettings() {
    		// Replaces the in-memory expand map with the one SaveStateSettings stored, so the
    		// user's collapsed sections are drawn the same way after a postback.
    		Result result = base.RetrieveStateSettings();
    		m_hMaxMinButtons = (Hashtable) GetStateValue(m_sMaxMinHashtable);
    		return result;
    	}

		///<summary>	
		///This method is used to save any state information that the applet may need. 
		///</summary>
		///<param name="final">a bool, final</param>
    	protected override void SaveStateSettings(bool final) {
    		// Pairs with RetrieveStateSettings; the map must be saved here for OnMinimizeClicked
    		// and OnMaximizeClicked changes to reach the next build.
    		base.SaveStateSettings(final);
    		SaveStateValue(m_sMaxMinHashtable, m_hMaxMinButtons);
    	}

		///<summary>	
		///This method is used cleanup any state information that the applet may have saved in 
		///the Applet State if the applet is destroyed before closing. 
		///</summary>
    	protected override void CleanUpStateSettings() {
    		// Removes the drawer, setup, expand-map and current-page state entries so a later
    		// instance starts fresh.
    		base.CleanUpStateSettings();
    		ClearStateValue(m_sCashDrawer);
			ClearStateValue(m_sCashieringSetup);
    		ClearStateValue(m_sMaxMinHashtable);
			ClearStateValue("CurrentPage");
    	}

        #endregion VisualApplet members

		#region CashieringInfoViewer
		/// <summary>
		/// The new date is not read here. Swapping the control in again makes
		/// InitialLoad("uccRegisterGroupLayout") read ebBusinessDate and call GeneratePage.
		/// </summary>
		public Result OnDateChanged() {
			Result result = Result.Success;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Moves the date box one day forward and rebuilds the view only if the set succeeded. An
		/// empty date box leaves everything unchanged and returns success.
		/// </summary>
		public Result OnNextDay() {
			Result result = Result.Success;
			object businessDate = GetControlValue("ebBusinessDate");
			if (businessDate != null) {
				DateTime sessionDate = (DateTime) businessDate;
				DateTime nextDate = sessionDate.AddDays(1);
				result = SetControlValue("ebBusinessDate", nextDate);
				if (result.IsSuccess) 
					result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");				
			}
			return result;
		}

		/// <summary>
		/// Mirror of OnNextDay, stepping one day back.
		/// </summary>
		public Result OnPreviousDay() {
			Result result = Result.Success;
			object businessDate = GetControlValue("ebBusinessDate");
			if (businessDate != null) {
				DateTime sessionDate = (DateTime) businessDate;
				DateTime nextDate = sessionDate.AddDays(-1);
				result = SetControlValue("ebBusinessDate", nextDate);
				if (result.IsSuccess) 
					result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");				
			}
			return result;
		}

		/// <summary>
		/// The source ID of a link such as "lblCountIn_42" yields drawer key "42". The drawer is
		/// loaded by that key and the child applet receives the key, not the component. When
		/// SourceID is null, the drawer keeps whatever key it last held and is not reloaded before
		/// the child opens.
		/// </summary>
		public Result OnCountIn() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			if (drawerkey != null) 
				drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);

			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				if(null != drawerkey) {
					cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
					result = cashDrawer.LoadByKey();
				}
				if (result.IsSuccess) {
					string appletId = "Welririx.Cashiering.CashDrawerCountInApplet";
					EventDelegate dlg = new EventDelegate(OnCountInClosed);
					object [] AppletArgs = new object[1] { cashDrawer.CashDrawerKey };	
					result = CallChildApplet(appletId, dlg, AppletArgs);			
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the layout whatever the child returned, so counted-in totals and statuses show
		/// at once.
		/// </summary>
		public Result OnCountInClosed(params object [] temp) {
			Result result = Result.Success;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Same flow as OnCountIn, opening the count-out applet. OnFoundMessageBoxClosed also calls
		/// it after closing a drawer.
		/// </summary>
		public Result OnCountOut() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			if (drawerkey != null) 
				drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);

			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				if(null != drawerkey) {
					cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
					result = cashDrawer.LoadByKey();
				}
				if (result.IsSuccess) {
					string appletId = "Welririx.Cashiering.CashDrawerCountOutApplet";
					EventDelegate dlg = new EventDelegate(OnCountOutClosed);
					object [] AppletArgs = new object[1] { cashDrawer.CashDrawerKey };	
					result = CallChildApplet(appletId, dlg, AppletArgs);			
				}
			}
			return result;
		}

		public Result OnCountOutClosed(params object [] temp) {
			Result result = Result.Success;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Unlike count in and count out, this passes the loaded drawer component itself to the
		/// child applet. SourceID is used without a null check.
		/// </summary>
		public Result OnAdjust() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
				result = cashDrawer.LoadByKey();
				if (result.IsSuccess) {
					string appletId = "Welririx.Cashiering.CashDrawerAdjustmentApplet";
					EventDelegate dlg = new EventDelegate(OnAdjustmentClosed);
					object [] AppletArgs = new object[1] { cashDrawer };	
					result = CallChildApplet(appletId, dlg, AppletArgs);			
				}
			}
			return result;
		}
		/// <summary>
		/// Rebuilds only when the child applet returned at least one value; a close with no values
		/// leaves the page as it was.
		/// </summary>
		public Result OnAdjustmentClosed(params object [] temp) {
			Result result = Result.Success;
			if (temp.Length > 0) 
				result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Same flow as OnAdjust, opening the deposit applet with the loaded drawer component.
		/// </summary>
		public Result OnDeposit() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
				result = cashDrawer.LoadByKey();
				if (result.IsSuccess) {
					string appletId = "Welririx.Cashiering.CashDrawerDepositApplet";
					EventDelegate dlg = new EventDelegate(OnDepositClosed);
					object [] AppletArgs = new object[1] { cashDrawer };	
					result = CallChildApplet(appletId, dlg, AppletArgs);			
				}
			}
			return result;
		}
		public Result OnDepositClosed(params object [] temp) {
			Result result = Result.Success;
			if (temp.Length > 0) 
				result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Opens the register search. ChangeRegisterClosed receives the chosen register key as its
		/// first value.
		/// </summary>
		public Result OnChangeRegister(params object[] temp) {
			Result result = Result.Success;
			result = CallChildApplet("Welririx.Cashiering.RegisterSearchApplet", new EventDelegate(ChangeRegisterClosed), null);
			return result;
		}

		/// <summary>
		/// Loads the chosen register. It then reloads the shared drawer by the drawer key held in
		/// its current register's RegisterLog, assigns the new register and saves. The view is
		/// rebuilt only if every step succeeded; with no returned values it simply rebuilds.
		/// </summary>
		public Result ChangeRegisterClosed(params object [] val) {
			Result result = Result.Success;
			if (val.Length > 0) {
				ICashRegister cashRegister = (ICashRegister) NewComponent("Welririx.Cashiering.CashRegister", CurrentUser);
				ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
				ICashRegister origCashRegister = cashDrawer.CashRegister;
				if (null != cashDrawer && null != cashRegister) {
					cashRegister.CashRegisterKey = Converter.CastToInt(val[0]);
					result += cashRegister.LoadByKey();
					if (result.IsSuccess) {
						cashDrawer.CashDrawerKey = origCashRegister.RegisterLog.CashDrawerKey;
						result += cashDrawer.LoadByKey();
						if (result.IsSuccess) {
							cashDrawer.CashRegister = cashRegister;
							result = cashDrawer.UpdateCashDrawer();
						}
					}
				}
			}
			if (result.IsSuccess) 
				result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// The journal applet opens only when the parsed drawer key is greater than 1. No close
		/// delegate is given, so the layout is not rebuilt afterwards.
		/// </summary>
		public Result OnPrintJournal() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);
			if (Converter.CastToInt(drawerkey) > 1) {
				string appletId = "Welririx.Cashiering.PrintJournalApplet";
				object [] AppletArgs = new object[1] { Converter.CastToInt(drawerkey) };	
				result = CallChildApplet(appletId, null, AppletArgs);			
			}
			return result;
		}

		public Result OnMinimizeClicked() {
			Result result = Result.Success;
			string key = VContext.SourceID;
			// Keeps the text from "btn_" onward so the key matches the map entries made from
			// ExpandButton IDs. For example, "_ctl16_btn_Reg12" becomes "btn_Reg12".
			key = key.Substring(key.LastIndexOf("btn_"));
			// false makes the next build draw this section collapsed with a maximize button.
			m_hMaxMinButtons[key] = false;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}


		/// <summary>
		/// Same key extraction as OnMinimizeClicked; storing true makes the next build expand the
		/// section.
		/// </summary>
		public Result OnMaximizeClicked() {
			Result result = Result.Success;
			string key = VContext.SourceID.Substring(VContext.SourceID.LastIndexOf("btn_"));
			m_hMaxMinButtons[key] = true;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// Rebuilds the whole layout from the database for the current date.
		/// </summary>
		public Result OnRefresh() {
			Result result = Result.Success;
			result = SwapView("uccRegisterGroupLayout", PagePath + "/RegisterGroupLayout.ascx");
			return result;
		}

		/// <summary>
		/// A drawer in Closing status gets a warning box, and its OK handler closes the drawer and
		/// starts count out. An Open drawer is closed at once. Drawers in any other status are left
		/// unchanged.
		/// </summary>
		public Result OnCloseDrawer() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			if (drawerkey != null) 
				drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);

			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
				result = cashDrawer.LoadByKey();
				if (result.IsSuccess) {
					if (CashDrawerStatus.Closing == cashDrawer.DrawerStatus) {
						string message = "Drawer must be Counted Out.";
						result = result + OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Warning,
							new EventDelegate(OnFoundMessageBoxClosed), CmdShowMessageBox.MessageBoxButton.OK);
					}
				}
				if (result.IsSuccess) {
					if (CashDrawerStatus.Open == cashDrawer.DrawerStatus)
						result += CloseActiveDrawer();
				}
			}
			return result;
		}

		/// <summary>
		/// Runs only when the box returned a value. CloseActiveDrawer acts on the drawer still
		/// loaded in CompList, while OnCountOut reads its key again from VContext.SourceID.
		/// </summary>
		public Result OnFoundMessageBoxClosed(params object[] args) {
			Result result = Result.Success;
			if (null != args && args.Length > 0) {
				result += CloseActiveDrawer();
				if (result.IsSuccess)
					result += OnCountOut();
			}
			return result;
		}

		/// <summary>
		/// Acts on whichever drawer the shared component holds, so callers must load it by key
		/// first. On a successful save it queues CmdUpdateRecordSuccess on the page.
		/// </summary>
		public Result CloseActiveDrawer() {
			Result result = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.DrawerStatus = CashDrawerStatus.Closed;
				result = cashDrawer.UpdateCashDrawer();
				if (result.IsSuccess)
					result = Page.AddCommand(new CmdUpdateRecordSuccess());
			}
			return result;
		}

		/// <summary>
		/// Loads the drawer, then asks a yes/no question. The status is changed only in
		/// OnClosedToActive, after the answer comes back.
		/// </summary>
		public Result OnActivateDrawer() {
			Result result = Result.Success;
			string drawerkey = VContext.SourceID;
			drawerkey = drawerkey.Substring(drawerkey.LastIndexOf("_") + 1);

			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.CashDrawerKey = Converter.CastToInt(drawerkey);
				result = cashDrawer.LoadByKey();
				if (result.IsSuccess) {
					string message = "Are you sure you want re-Activate this Closed drawer?";
					result = OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.Warning,
						new EventDelegate(OnClosedToActive), CmdShowMessageBox.MessageBoxButton.YesNo);
				}
			}
			return result;
		}

		public Result OnClosedToActive(params object[] args) {
			Result result = Result.Success;
			string answer = "";
			if (null != args && args.Length > 0) {
				answer = args[0].ToString();
				// The answer is compared as text against the Yes button's enum name; any other
				// answer does nothing.
				if (answer == CmdShowMessageBox.MessageBoxButton.Yes.ToString()) {
					result += ActivateClosedDrawer();
				}
			}
			return result;
		}

		/// <summary>
		/// Same pattern as CloseActiveDrawer, setting the loaded drawer to Active.
		/// </summary>
		public Result ActivateClosedDrawer() {
			Result result = Result.Success;
			ICashDrawer cashDrawer = (ICashDrawer) CompList.GetByID(m_sCashDrawer);
			if (null != cashDrawer) {
				cashDrawer.DrawerStatus = CashDrawerStatus.Active;
				result = cashDrawer.UpdateCashDrawer();
				if (result.IsSuccess)
					result = Page.AddCommand(new CmdUpdateRecordSuccess());
			}
			return result;
		}
		#endregion

		#region CreatePage

		/// <summary>
		/// Builds the whole layout under tlgMain, falling back to "_ctl16_tlgMain" when the short
		/// ID is not found. Each register group the user has access to becomes a nested row, and
		/// the loop stops at the first failed result. When the setup style is Hybrid, setup key 1
		/// is loaded and renamed "Default Register" so it gets the default title. Nothing is added
		/// when no groups load.
		/// </summary>
		private Result GeneratePage(string businessDate) {
			Result result = Result.Success;
			TableLayoutGroup groupLayout = null;

			groupLayout =(TableLayoutGroup) FindControl("tlgMain");
			if (null == groupLayout)
				groupLayout = (TableLayoutGroup) FindControl("_ctl16_tlgMain");

			// The window covers the whole business date: start at the time parsed from the string
			// and stop 23:59:59.059 later. TimeSpan(0,23,59,59,59) reads as days, hours, minutes,
			// seconds and milliseconds, so the last part is 59 ms.
			m_dStartDate = Convert.ToDateTime(businessDate);
			m_dStopDate = Convert.ToDateTime(businessDate);
			TimeSpan ts = new TimeSpan(0,23,59,59,59);
			m_dStopDate = m_dStopDate.Add(ts);


			IRegisterGroupSetupCollection regGroupSetupCollection = (IRegisterGroupSetupCollection) NewComponent("Welririx.Cashiering.RegisterGroupSetupCollection", CurrentUser);
			if (null != regGroupSetupCollection) {
				result = regGroupSetupCollection.Load(false);
				if (result.IsSuccess && regGroupSetupCollection.Count > 0) {
					foreach (IRegisterGroupSetup regGroupSetup in regGroupSetupCollection) {
						if (!result.IsSuccess)
							break;
						if (CurrentUser.HasAccess(regGroupSetup.AccessItem.AccessId)) {
							TableLayoutGroup regGroupLayout = new TableLayoutGroup();
							result = CreateRegisterGroups(regGroupSetup, regGroupLayout);
							if (result.IsSuccess) {
								groupLayout.PositionedControls.AddControlRow(new  Control[] {regGroupLayout});
							}
						}
					}
					ICashieringSetup cashieringSetup = (ICashieringSetup) NewComponent("Welririx.Cashiering.CashieringSetup", CurrentUser);
					if (cashieringSetup != null) {
						cashieringSetup.CashieringSetupKey = 1000;     // Hard Coded Key
						result += cashieringSetup.LoadByKey();
					}
					if (cashieringSetup.CashDrawerStyle == CashDrawerStyle.Hybrid) {
						IRegisterGroupSetup regGroupSetup = (IRegisterGroupSetup) NewComponent("Welririx.Cashiering.RegisterGroupSetup");
                        TableLayoutGroup regGroupLayout = new TableLayoutGroup();
						regGroupSetup.RegisterGroupSetupKey = 1;    // Hard Coded Key
						regGroupSetup.LoadByKey();
						regGroupSetup.RegisterGroup = "Default Register";
						result = CreateRegisterGroups(regGroupSetup, regGroupLayout);
						if (result.IsSuccess) {
							groupLayout.PositionedControls.AddControlRow(new  Control[] {regGroupLayout});
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Draws one group: title, expand button at (0,0), read-only total at (1,0), an optional
		/// limit image at (2,0) and registers from row 1 down. The group total is the group's
		/// drawer cash-in sum plus the "Total" column of the first register-sum row. For example,
		/// 100.00 cash-in and 250.50 total show 350.50, and a DBNull total shows the cash-in alone.
		/// </summary>
		private Result CreateRegisterGroups(IRegisterGroupSetup groupSetup, TableLayoutGroup layoutGroup) {
			Result result = Result.Success;
			DataSet registerSet = null;
			decimal sums = 0;
			decimal drawersum = 0;
            Button button = null;

			if (groupSetup.RegisterGroup == "Default Register") {
				layoutGroup.Title = "DEFAULT REGISTER GROUP";
			}
			else 
				layoutGroup.Title = "REGISTER GROUP - " + groupSetup.RegisterGroup;
			layoutGroup.IconUrl = "Cashiering/32x32_RegisterInfo.gif";
			// A group seen before keeps its stored state; a new group starts expanded and is
			// recorded, which is why the cast below always finds an entry.
			if (m_hMaxMinButtons.Contains("btn_Group" + groupSetup.RegisterGroupSetupKey)) {
				button = ExpandButton("btn_Group" + groupSetup.RegisterGroupSetupKey, ((bool) m_hMaxMinButtons["btn_Group" + groupSetup.RegisterGroupSetupKey]), true);
			}
			else {
				button = ExpandButton("btn_Group" + groupSetup.RegisterGroupSetupKey, true, true);
				m_hMaxMinButtons.Add(button.ID, true);
			}
			EditBox groupSumEditBox = CurrencyEditBox("ebRegGroup_" + groupSetup.RegisterGroupSetupKey, false, 50, "Total", 185);
			result = groupSetup.SumAllRegisters(CurrentUser, m_dStartDate, m_dStopDate, out registerSet);
			if (result.IsSuccess && registerSet != null) {
				result = groupSetup.SumAllDrawerCashInAmts(CurrentUser, m_dStartDate, m_dStopDate, out sums);
				if (result.IsSuccess) {
					drawersum = sums;
					// Only table 0, row 0 is read, so SumAllRegisters is relied on to return at
					// least one row whenever it returns a set.
					if (registerSet.Tables[0].Rows[0]["Total"] != System.DBNull.Value) {
						drawersum += (decimal) registerSet.Tables[0].Rows[0]["Total"];
					}
					groupSumEditBox.Text = drawersum.ToString();
				}
			}
			layoutGroup.PositionedControls.AddAtPosition(groupSumEditBox,1,0);
			// Expanded groups draw their registers and mark the total red from m_bIsOverLimit.
			// Collapsed groups instead check every drawer of the group's registers against the
			// group total and show an image.
			if ((bool) m_hMaxMinButtons["btn_Group" + groupSetup.RegisterGroupSetupKey]) {
				result = CreateRegisters(groupSetup.RegisterGroupSetupKey, layoutGroup);
				if (result.IsSuccess && m_bIsOverLimit) 
					CurrencyOverLimit(ref groupSumEditBox);
				// A group with no registers gets no expand button, and the flag is reset for the
				// next group.
				if (m_bHasRegisters) 
					layoutGroup.PositionedControls.AddAtPosition(button,0,0);
				else 
					m_bHasRegisters = true;
			}
			else {
				if (m_bHasRegisters) {
					if (IsCashDrawerOverLimit(groupSetup.CashRegisters, drawersum)) {
						Image overLimitImage = new Image();
						overLimitImage.ImageUrl = Page.ImagePath + "Cashiering/CashLimit.gif";
						overLimitImage.ImageAlign = ImageAlign.Left;
						overLimitImage.ID = "imgLimitReached_" + groupSetup.RegisterGroupSetupKey;
						layoutGroup.PositionedControls.AddAtPosition(overLimitImage,2,0);
					}
					layoutGroup.PositionedControls.AddAtPosition(button,0,0);
				} 
			}
			return result;
		}

		/// <summary>
		/// Loads the registers of one group and places each as a nested layout at (1, i+1). A
		/// register's total is its transaction sum for the window plus its drawers' cash-in sums.
		/// One CashRegister component is reused and reloaded by the key in column 0 of each row. An
		/// empty register set sets m_bHasRegisters to false.
		/// </summary>
		private Result CreateRegisters(int regGroupKey, TableLayoutGroup layoutGroup) {
			Result result = Result.Success;
			DataSet registerSet = null;
			DataSet drawerSet = null;
			decimal sums = 0;
			decimal cashinsums = 0;
			decimal drawersum = 0;
            Button button = null;

			ICashRegister cashRegister = (ICashRegister) NewComponent("Welririx.Cashiering.CashRegister", CurrentUser);
			if (null != cashRegister) {
				result = cashRegister.GetRegistersByRegisterGroup(CurrentUser.GetProvider(), regGroupKey,  out registerSet);  
				if (result.IsSuccess && registerSet != null) {
					if (registerSet.Tables[0].Rows.Count > 0) {
						IDrawerTransaction drawerTransaction = (IDrawerTransaction) NewComponent("Welririx.Cashiering.DrawerTransaction", CurrentUser);
						if (null != drawerTransaction) {
							for (int i=0; i<registerSet.Tables[0].Rows.Count; i++) {
								// Reset per register, so the flag set by CreateDrawers reflects
								// only the register being built.
								m_bIsOverLimit = false;
								TableLayoutGroup registerLayout = new TableLayoutGroup();
								cashRegister.CashRegisterKey = CurrentUser.GetProvider().GetInt(registerSet.Tables[0].Rows[i][0]);
								result = cashRegister.LoadByKey();
                                    
								if (result.IsSuccess) {
									if (cashRegister.RegisterID == "") {
										registerLayout.Title = "DEFAULT REGISTER";
									}
									else {
										registerLayout.Title = "REGISTER - " + cashRegister.RegisterID;
									}
									registerLayout.IconUrl = "Cashiering/Register.gif";
									registerLayout.DebugShowTableLines = false;
									if (m_hMaxMinButtons.Contains("btn_Reg" + cashRegister.CashRegisterKey)) {
										button = ExpandButton("btn_Reg" + cashRegister.CashRegisterKey, ((bool) m_hMaxMinButtons["btn_Reg" + cashRegister.CashRegisterKey]), true);
									}
									else {
										button = ExpandButton("btn_Reg" + cashRegister.CashRegisterKey, true, true);
										m_hMaxMinButtons.Add(button.ID, true);
									}
									// The shared transaction component is cleared before each
									// register's sum is requested.
									result = drawerTransaction.Clear();
									result += drawerTransaction.RegisterSumsForSpecifiedDate(CurrentUser.GetProvider(), CurrentUser.GetProvider().GetInt(registerSet.Tables[0].Rows[i][0]),  m_dStartDate, m_dStopDate, out sums);
									if (result.IsSuccess) {
										result = cashRegister.SumAllDrawerCashInAmts(CurrentUser, m_dStartDate, m_dStopDate, out cashinsums);
										if (result.IsSuccess) { 
											drawersum = sums + cashinsums;
											EditBox registerSumEditBox = CurrencyEditBox ("ebRegister_" + cashRegister.CashRegisterKey, false, 50, "Total", 150);
											registerSumEditBox.Text = drawersum.ToString();
											registerLayout.PositionedControls.AddAtPosition(registerSumEditBox,1,0);
											// Expanded registers list their drawers. Collapsed
											// registers fetch their drawers only to test them
											// against the register total for the limit image.
											if((bool) m_hMaxMinButtons["btn_Reg" + cashRegister.CashRegisterKey]) {
												result = CreateDrawers(cashRegister.CashRegisterKey, registerLayout);
												if (m_bHasDrawers) 
													registerLayout.PositionedControls.AddAtPosition(button,0,0);
												else 
													m_bHasDrawers = true;
											}
											else {
												if (m_bHasDrawers) {
													ICashDrawer tmpCashDrawer = (ICashDrawer) NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
													if (tmpCashDrawer != null) {
														result = tmpCashDrawer.GetDrawersByRegisterKey(
															CurrentUser.GetProvider(),  
															m_dStartDate, m_dStopDate, 
															cashRegister.CashRegisterKey,  
															out drawerSet);
														// Uses the key overload, which tests each drawer's
														// limit against the whole register total rather than
														// the drawer's own amounts.
														if (result.IsSuccess && drawerSet != null && IsCashDrawerOverLimit(tmpCashDrawer,cashRegister.CashRegisterKey,drawersum)) {
															Image overLimitImage = new Image();
															overLimitImage.ImageUrl = Page.ImagePath + "Cashiering/CashLimit.gif";
															overLimitImage.ImageAlign = ImageAlign.Left;
															overLimitImage.ID = "imgLimitReached_" + cashRegister.CashRegisterKey;
															registerLayout.PositionedControls.AddAtPosition(overLimitImage,2,0);
														}
													}
													registerLayout.PositionedControls.AddAtPosition(button,0,0);
												}
											}
											layoutGroup.PositionedControls.AddAtPosition(registerLayout,1,i + 1);
										}												
									}
								}
							}
						}
					} 
					else {
						m_bHasRegisters = false;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Draws one nested layout per drawer of the register in the window. Fields go in column 1:
		/// cashier (row 0), cash (row 2), other (row 3) and total (row 4). Limit images go in
		/// column 2 on the same rows. Action links stack down column 4, shown only when the drawer
		/// status and the user's rights allow them. An empty drawer set sets m_bHasDrawers to
		/// false.
		/// </summary>
		private Result CreateDrawers(int registerKey, TableLayoutGroup groupLayout) {
			Result result = Result.Success;
			DataSet drawerSet = null;
			decimal cashSum = 0;
			decimal otherSum = 0;
			decimal totalAmount = 0;

			IDrawerTransaction drawerTransaction = (IDrawerTransaction) NewComponent("Welririx.Cashiering.DrawerTransaction", CurrentUser);
			ICashDrawer cashDrawer = (ICashDrawer) NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
			if (null != cashDrawer && drawerTransaction != null) {
				result = cashDrawer.GetDrawersByRegisterKey(CurrentUser.GetProvider(),  m_dStartDate, m_dStopDate, registerKey,  out drawerSet);
				if (result.IsSuccess && drawerSet != null) {
					if (drawerSet.Tables[0].Rows.Count > 0) {
						m_bHasDrawers = true;
						for (int j=0; j<drawerSet.Tables[0].Rows.Count; j++) {
							// Next free row in the link column, so each shown link sits directly
							// under the previous one with no gaps.
							int rowCounter = 0;
							cashDrawer.CashDrawerKey = CurrentUser.GetProvider().GetInt(drawerSet.Tables[0].Rows[j][0]);
							result = cashDrawer.LoadByKey();
							if (result.IsSuccess) {
								TableLayoutGroup drawerTableLayout = new TableLayoutGroup();
								drawerTableLayout.Title = "DRAWER - " + cashDrawer.CashDrawerKey;
								drawerTableLayout.IconUrl = "Cashiering/CashDrawer.gif";
								drawerTableLayout.DebugShowTableLines = false;
								EditBox cashierEditBox = TextEditBox("ebCashier_" + cashDrawer.CashDrawerKey, false, 50, "Cashier", 200, cashDrawer.Cashier.Name);
								drawerTableLayout.PositionedControls.AddAtPosition(cashierEditBox,1,0);
								// Rights are checked as paths under m_sAccessPath, such as
								// m_sAccessPath + "/Print Journal".
								if (CurrentUser.HaveAccRight(m_sAccessPath + "/Print Journal")) {
									Label printJournalLabel = LinkLabels("lblPrintJournal_" + cashDrawer.CashDrawerKey, "OnPrintJournal", "Print Journal", 110);
									drawerTableLayout.PositionedControls.AddAtPosition(printJournalLabel,4,rowCounter);
									rowCounter++;
								}


								EditBox cashAmountEditBox = CurrencyEditBox("ebCashAmount_" + cashDrawer.CashDrawerKey, false, 50, "Cash", 200);
								result = drawerTransaction.AmountSumsForSpecifiedDate(CurrentUser.GetProvider(), cashDrawer.CashDrawerKey, "C", m_dStartDate, m_dStopDate, out cashSum);
								if (result.IsSuccess) {
									// The cash box shows the transaction cash plus the drawer's
									// cash-in amount. For example, 300 in transactions and 100
									// cash-in show 400.
									totalAmount = cashSum + cashDrawer.CashInAmount;
									cashAmountEditBox.Text = totalAmount.ToString();
									// The limit test uses only the transaction cash, not the
									// cash-in amount, and a limit of zero or less turns the marker
									// off. With a limit of 420, 300 in cash gets no image here.
									if (cashDrawer.CashLimitAmt < cashSum && cashDrawer.CashLimitAmt > 0) {
										Image cashLimitImage = new Image();
										cashLimitImage.ImageUrl = Page.ImagePath + "Cashiering/CashLimit.gif";
										cashLimitImage.ImageAlign = ImageAlign.Left;
										cashLimitImage.ID = "imgCashLimit_" + cashDrawer.CashDrawerKey;
										drawerTableLayout.PositionedControls.AddAtPosition(cashLimitImage,2,2);
									}
								}
								drawerTableLayout.PositionedControls.AddAtPosition(cashAmountEditBox,1,2);
								if (CashDrawerStatus.Active == cashDrawer.DrawerStatus && CurrentUser.HaveAccRight(m_sAccessPath + "/Deposit")) {
									Label depositLabel = LinkLabels("lblDeposit_" + cashDrawer.CashDrawerKey, "OnDeposit", "Deposit", 110);
									drawerTableLayout.PositionedControls.AddAtPosition(depositLabel,4,rowCounter);
									rowCounter++;
								}

								EditBox otherAmountEditBox = CurrencyEditBox("ebOtherAmount_" + cashDrawer.CashDrawerKey, false, 50, "Other", 200);
								// cashSum is reused to receive the "other" sum, and the + keeps an
								// earlier failure in the result.
								result = result + drawerTransaction.OtherSumsForSpecifiedDate(CurrentUser.GetProvider(), cashDrawer.CashDrawerKey, m_dStartDate, m_dStopDate, out cashSum);
								if (result.IsSuccess) {
									otherAmountEditBox.Text = cashSum.ToString();
									otherSum = cashSum;
									if (cashDrawer.CashLimitAmt < cashSum && cashDrawer.CashLimitAmt > 0) {
										Image cashLimitImage = new Image();
										cashLimitImage.ImageUrl = Page.ImagePath + "Cashiering/CashLimit.gif";
										cashLimitImage.ImageAlign = ImageAlign.Left;
										cashLimitImage.ID = "imgOtherCashLimit_" + cashDrawer.CashDrawerKey;
										drawerTableLayout.PositionedControls.AddAtPosition(cashLimitImage,2,3);
									}
								}
								drawerTableLayout.PositionedControls.AddAtPosition(otherAmountEditBox,1,3);
								if (CashDrawerStatus.Active == cashDrawer.DrawerStatus && CurrentUser.HaveAccRight(m_sAccessPath + "/Adjust")) {
									Label adjustLabel = LinkLabels("lblAdjust_" + cashDrawer.CashDrawerKey, "OnAdjust", "Adjust", 110);
									drawerTableLayout.PositionedControls.AddAtPosition(adjustLabel,4,rowCounter);
									rowCounter++;
								}

								EditBox totalAmountEditBox = CurrencyEditBox("ebTotalAmount_" + cashDrawer.CashDrawerKey, false, 50, "Total", 200);
								// cashSum is reused again, now holding cash plus cash-in plus
								// other. Continuing the example, 400 + 50 = 450, which exceeds a
								// limit of 420, so an image appears and m_bIsOverLimit is set.
								cashSum = totalAmount + otherSum;
								totalAmountEditBox.Text = cashSum.ToString();
								if (cashDrawer.CashLimitAmt < cashSum && cashDrawer.CashLimitAmt > 0) {
									Image cashLimitImage = new Image();
									cashLimitImage.ImageUrl = Page.ImagePath + "Cashiering/CashLimit.gif";
									cashLimitImage.ImageAlign = ImageAlign.Left;
									cashLimitImage.ID = "imgTotalCashLimit_" + cashDrawer.CashDrawerKey;
									drawerTableLayout.PositionedControls.AddAtPosition(cashLimitImage,2,4);
									m_bIsOverLimit = true;
								}
								drawerTableLayout.PositionedControls.AddAtPosition(totalAmountEditBox,1,4);

								// Count In shows only for Open drawers, Count Out for Active,
								// Closing or Pending drawers, and Close Drawer for Open drawers
								// without any rights check.
								if (CashDrawerStatus.Open == cashDrawer.DrawerStatus && CurrentUser.HaveAccRight(m_sAccessPath + "/Count In")) {
									Label countInLabel = LinkLabels("lblCountIn_" + cashDrawer.CashDrawerKey, "OnCountIn", "Count In", 110);
									drawerTableLayout.PositionedControls.AddAtPosition(countInLabel,4,rowCounter);
									rowCounter++;
								}

								if (CashDrawerStatus.Active == cashDrawer.DrawerStatus || CashDrawerStatus.Closing == cashDrawer.DrawerStatus || CashDrawerStatus.Pending == cashDrawer.DrawerStatus) {
									if (CurrentUser.HaveAccRight(m_sAccessPath + "/Count Out")) {
										Label countOutLabel = LinkLabels("lblCountOut_" + cashDrawer.CashDrawerKey, "OnCountOut", "Count Out", 110);
										drawerTableLayout.PositionedControls.AddAtPosition(countOutLabel,4,rowCounter);
										rowCounter++;
									}
								}

								if (CashDrawerStatus.Open == cashDrawer.DrawerStatus) {
									Label closeDrawerLabel = LinkLabels("lblCloseDrawer_" + cashDrawer.CashDrawerKey, "OnCloseDrawer", "Close Drawer", 110);
									drawerTableLayout.PositionedControls.AddAtPosition(closeDrawerLabel,4,rowCounter);
									rowCounter++;
								}

								// Each drawer goes one row below the previous one in the register
								// layout, starting at row 1.
								groupLayout.PositionedControls.AddAtPosition(drawerTableLayout,1,j + 1);
							}
						}
					} 
					else 
						m_bHasDrawers = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Used for register collections, where no register key applies, so 0 is passed through.
		/// </summary>
		private bool IsCashDrawerOverLimit(IComponent comp, decimal sums) {
			return IsCashDrawerOverLimit(comp, 0, sums);
		}

		/// <summary>
		/// Returns true at the first drawer whose CashLimitAmt is below sums. Unlike CreateDrawers,
		/// there is no check that the limit is positive. For a single drawer component, the drawers
		/// of the given register key are tested. For a register collection, each register's drawers
		/// are tested with a new drawer component. For example, sums 500 with limits 1000 and 400
		/// returns true at the second drawer. Any other component type returns false.
		/// </summary>
		private bool IsCashDrawerOverLimit(IComponent comp, int key, decimal sums) {
			bool overLimit = false;
			Result result = Result.Success;
			DataSet registerSet = null;
			if (comp is ICashDrawer) {
				ICashDrawer cashDrawer = (ICashDrawer) comp;
				result = cashDrawer.GetDrawersByRegisterKey(CurrentUser.GetProvider(),  m_dStartDate, m_dStopDate, key,  out registerSet);
				if (result.IsSuccess && registerSet != null && registerSet.Tables[0].Rows.Count > 0) {
					for (int i=0; i<registerSet.Tables[0].Rows.Count; i++) {
						cashDrawer.CashDrawerKey = CurrentUser.GetProvider().GetInt(registerSet.Tables[0].Rows[i][0]);
						result = cashDrawer.LoadByKey();
						if (result.IsSuccess) {
							if (cashDrawer.CashLimitAmt < sums) {
								overLimit = true;
								break;
							}
						}
					}
				}
			}
			else if (comp is ICashRegisterCollection) {
				ICashRegisterCollection registerCollection = (ICashRegisterCollection) comp;
				foreach (ICashRegister register in registerCollection) {
					ICashDrawer cashDrawer = (ICashDrawer) NewComponent("Welririx.Cashiering.CashDrawer", CurrentUser);
					if (cashDrawer != null) {
						result = cashDrawer.GetDrawersByRegisterKey(CurrentUser.GetProvider(),  m_dStartDate, m_dStopDate, register.CashRegisterKey, out registerSet);
						if (result.IsSuccess && registerSet != null && registerSet.Tables[0].Rows.Count > 0) {
							for (int i=0; i<registerSet.Tables[0].Rows.Count; i++) {
								cashDrawer.CashDrawerKey = CurrentUser.GetProvider().GetInt(registerSet.Tables[0].Rows[i][0]);
								result = cashDrawer.LoadByKey();
								if (result.IsSuccess) {
									if (cashDrawer.CashLimitAmt < sums) {
										overLimit = true;
										// This break leaves only the drawer loop; later registers
										// are still queried, but overLimit stays true.
										break;
									}
								}
							}
						}
					}
				}
			}
		return overLimit;
		}

		/// <summary>
		/// The button ID becomes the m_hMaxMinButtons key. An expanded section shows the minimize
		/// icons and runs OnMinimizeClicked; a collapsed one shows the maximize icons and runs
		/// OnMaximizeClicked.
		/// </summary>
		private Button ExpandButton(string ID, bool Expanded, bool Enabled) {
			Button groupExpandimage = new Button();
			groupExpandimage.ID = ID;
			groupExpandimage.Enabled = Enabled;

			if (Expanded) {
				groupExpandimage.OverImageUrl = "Cashiering/GBH_Icon_Min_mo.gif";
				groupExpandimage.UpImageUrl = "Cashiering/GBH_Icon_Min.gif";
				groupExpandimage.ClickRuleId = "OnMinimizeClicked";
			}
			else {
				groupExpandimage.OverImageUrl = "Cashiering/GBH_Icon_Max_mo.gif";
				groupExpandimage.UpImageUrl = "Cashiering/GBH_Icon_Max.gif";
				groupExpandimage.ClickRuleId = "OnMaximizeClicked";
			}
			return groupExpandimage;
		}

		/// <summary>
		/// Marks an over-limit group total by painting its background red.
		/// </summary>
		private void CurrencyOverLimit(ref EditBox editBox) {
			editBox.BackColor = System.Drawing.Color.Red;
		}

		/// <summary>
		/// Builds a currency-formatted box with two decimals, its label offset and width given in
		/// pixels. Every caller passes false, so the totals are display-only.
		/// </summary>
		private EditBox CurrencyEditBox(string ID, bool Enabled, int OffSet, string LabelText, int Width) {
			EditBox editBox = new EditBox();
			editBox.ID = ID;
			editBox.Enabled = Enabled;
			editBox.FormatType = EditBox.TextFormats.CurrencyFormat;
			editBox.DecimalPlaces = 2;
			editBox.LabelOffset = Unit.Pixel(OffSet);
			editBox.LabelText = LabelText;
			editBox.Width = Unit.Pixel(Width);
			return editBox;
		}

		
		/// <summary>
		/// Same layout as CurrencyEditBox, but in plain text format with its text filled in, used
		/// for the cashier name.
		/// </summary>
		private EditBox TextEditBox(string ID, bool Enabled, int OffSet, string LabelText, int Width, string Text) {
			EditBox editBox = new EditBox();
			editBox.ID = ID;
			editBox.Enabled = Enabled;
			editBox.FormatType = EditBox.TextFormats.NormalFormat;
			editBox.LabelOffset = Unit.Pixel(OffSet);
			editBox.LabelText = LabelText;
			editBox.Width = Unit.Pixel(Width);
			editBox.Text = Text;
			return editBox;
		}

		/// <summary>
		/// InfoViewer carries the handler name, such as "OnDeposit". The ID ends in "_" plus the
		/// drawer key, which each handler reads back from VContext.SourceID.
		/// </summary>
		private Label LinkLabels(string ID, string InfoViewer, string LabelText, int Width) {
			Label label = new Label();
			label.ID = ID;
			label.Text = LabelText;
			label.Width = Unit.Pixel(Width);
			label.InfoViewer = InfoViewer;
			return label;
		}
		#endregion
    }
}
