/*
 * Lists payment distributions with status "P" and lets the user clean up the drawer transactions
 * behind them. SetDefaultValues must create both collections in CompList first, because every
 * other method looks them up by ID. InitView stores the register key in state, runs the search and
 * opens the modal page. Later clicks re-run the search with the date boxes applied. A selected
 * transaction added within 20 minutes is not cleaned at once: its number goes into state, and
 * MBRecentTransaction finishes the job when the Yes/No box answers.
 */
using System;
using System.Collections;
using Welririx.UI.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core.AppServices;
using Welririx.Core.Data;
using Welririx.Core.Rules;
using Welririx.UI.Web.Systems;
using Welririx.Core.Response;
using Convert = Welririx.Core.Converter;

namespace Welririx.Cashiering
{
	/// <summary>
	/// Summary description for CleanUpPendingTransApplet.
	/// </summary>
	public class CleanUpPendingTransApplet : Welririx.UI.Web.ChildVisualApplet
	{
		#region constructor
		public CleanUpPendingTransApplet():
		base()
		{
		}
		#endregion
		
		#region Protected methods
		/// <summary>
		/// Returns 1 when no state value is stored. A value above 1 selects one register: it
		/// filters the search and hides the register column. A value of 1 or less searches all
		/// registers; InitView() passes 1 for exactly this.
		/// </summary>
		private int CashRegisterKey
		{
			get
			{
				if (GetStateValue("CashRegisterKey") != null)
					return (int)GetStateValue("CashRegisterKey"); 
				else
					return 1;
			}
			set
			{
				SaveStateValue("CashRegisterKey", value);
			}
		}
		protected override Welririx.Core.Result RetrieveStateSettings()
		{   Welririx.Core.Result res = base.RetrieveStateSettings();

			return res;
		}
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);       
		}
		/// <summary>
		/// Clearing both keys sends the next session back to the default key of 1 with no pending
		/// confirmation.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();           

			ClearStateValue("CashRegisterKey");
			ClearStateValue("RecentTransactionNumber");
		}
		/// <summary>
		/// The second argument of each Add is the ID that the m_PaymentDistributions and
		/// m_DrawerTranscations constants later look up; the strings must stay identical.
		/// </summary>
		protected override Welririx.Core.Result SetDefaultValues()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			try
			{
				res = base.SetDefaultValues ();
				if(CompList != null)
					CompList.Clear();
				CompList.Add(NewComponent("Welririx.Cashiering.PaymentDistributionCollection", Context.CurrentUser), "PaymentDistributions");
				CompList.Add(NewComponent("Welririx.Cashiering.DrawerTransactionCollection", Context.CurrentUser), "DrawerTransactions");
			}
			catch(Exception ex)
			{
				OpenErrorBox(ex);
			}
			return(res);
		}
		protected override Welririx.Core.Result InitialLoad()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			res += base.InitialLoad();

			if (CashRegisterKey > 1)
			{
				GridColumn gcRegID = (GridColumn)FindControl("gcRegID");
				if (gcRegID != null)
					gcRegID.HideAlways = true;
			}

			return res;
		}
		public override Welririx.Core.Result InitView()
		{
			return InitView(1);
		}
		public override Welririx.Core.Result InitView(object objKey)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			try
			{
				// The key is saved before the search because SearchPendingPD reads it back through
				// CashRegisterKey.
				CashRegisterKey = Convert.CastToInt(objKey);

				// Passing false skips the date boxes, so the first load ignores any dates still on
				// screen.
				res = SearchPendingPD(false);

				if (res.IsSuccess)
					res = OpenModalWindow(this.PagePath + "/CleanUpPendingTrans.aspx", 600, 476, "Clean Up Pending Transactions");
				
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}
			return res;
		}
		/// <summary>
		/// Empties both date boxes and both collections, summing the Clear results with +=. The
		/// grid is redrawn only if every step succeeded.
		/// </summary>
		public Welririx.Core.Result OnClear()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			SetControlValue("ebFromDate", "");
			SetControlValue("ebToDate", "");
			IPaymentDistributionCollection paymentDistributions = (IPaymentDistributionCollection)CompList.GetByID(m_PaymentDistributions);

			if(paymentDistributions != null)
			{
				res = paymentDistributions.Clear();
			}

			IDrawerTransactionCollection drawerTransactions = (IDrawerTransactionCollection)CompList.GetByID(m_DrawerTranscations);
			if (drawerTransactions != null)
				res += drawerTransactions.Clear();

			if (res.IsSuccess)
			{   
				GridState gridState = (GridState)GetControlValue("gdPaymentDist");
				if (gridState != null)
					gridState.Refresh(true);
			}
			return res;
		}

		public Welririx.Core.Result OnSearchClicked()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			
			res = SearchPendingPD(true);

			if (res.IsSuccess)
			{				
				GridState gridState = (GridState)GetControlValue("gdPaymentDist");
				if (gridState != null)
					gridState.Refresh(true);				
			}
			return res;
		}

		/// <summary>
		/// Callback for the message box opened in OnCleanUpClicked. It reloads the transaction
		/// whose number was saved in RecentTransactionNumber. Cleanup and a fresh search run only
		/// when the first argument equals the Yes button's name; any other answer, or no arguments,
		/// changes nothing.
		/// </summary>
		public Welririx.Core.Result MBRecentTransaction(params object[] args)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			string mbResult = "";

			IDrawerTransaction drawerTrans = (IDrawerTransaction)NewComponent("Welririx.Cashiering.DrawerTransaction");
			int intKey = Convert.CastToInt(GetStateValue("RecentTransactionNumber"));
			drawerTrans.TransactionNumber = intKey;
			
			drawerTrans.ProcessCollectionsRecursively = true;
			res = drawerTrans.LoadByKey();

			if( res.IsSuccess && !res.IsNoDataFound)
			{
				if(args != null && args.Length > 0)
				{
					mbResult = args[0].ToString();		
					if (mbResult == CmdShowMessageBox.MessageBoxButton.Yes.ToString())
					{
						if(res.IsSuccess)
							res += drawerTrans.CleanUpPendingTransaction();
						if(res.IsSuccess)
							res += OnSearchClicked();
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Walks the keys of the grid's selected-item table as transaction numbers, reusing one
		/// component and reloading it for each key. Age is now minus AddedDateTime. For example, a
		/// transaction added at 12:00 and checked at 12:15 is 15 minutes old, so it goes to the
		/// confirmation box. Checked at 12:25, it is 25 minutes old and is cleaned at once.
		/// </summary>
		public Welririx.Core.Result OnCleanUpClicked()
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;
			IDrawerTransaction drawerTrans = (IDrawerTransaction)NewComponent("Welririx.Cashiering.DrawerTransaction");
			if (drawerTrans != null)
			{
				GridState gridState = (GridState)GetControlValue("gdPaymentDist");
				if (gridState != null)
				{
					Hashtable itemsChecked = gridState.GetSelectedList();
					IDictionaryEnumerator itr = itemsChecked.GetEnumerator();
					if (itemsChecked.Count> 0)
					{
						while (itr.MoveNext())
						{
							int intKey = Convert.CastToInt(itr.Key);
							drawerTrans.TransactionNumber = intKey;
							drawerTrans.ProcessCollectionsRecursively = true;
							res = drawerTrans.LoadByKey();

							if( res.IsSuccess && !res.IsNoDataFound)
							{								
								TimeSpan ts = DateTime.Now.Subtract(drawerTrans.AddedDateTime);
								if(ts.TotalMinutes < 20)
								{
									CompList.Add(NewComponent("Welririx.Cashiering.PaymentDistribution", Context.CurrentUser), m_PaymentDistribution);
									// Saves the key so the message-box callback can reload the
									// same transaction after the user answers.
									SaveStateValue("RecentTransactionNumber", intKey);
									res += OpenMessageBox("This transaction has occurred within the last 20 minutes. This transaction may be valid. Do you wish to continue?",
										CmdShowMessageBox.MessageBoxType.YesNo,
										new EventDelegate(MBRecentTransaction),
										CmdShowMessageBox.MessageBoxButton.Continue);
								}
								else
								{
									if(res.IsSuccess)
										res += drawerTrans.CleanUpPendingTransaction();
									if(res.IsSuccess)
										res += OnSearchClicked();
								}
							}
						}//end of while
					}
					else
					{
						// Select a pending transaction.
						SetValidationMessage(gridState.ID, "Select a pending transaction.");
					}
				}
				
			}
			return res;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Builds the filters: status equal to "P", the register key when above 1, and, when
		/// bCheckDateTime is true, each date bound not equal to DateTime.MinValue. It loads the
		/// payment distributions, then rebuilds the drawer transaction collection with one entry
		/// per distinct transaction number the user may inquire on.
		/// </summary>
		private Welririx.Core.Result SearchPendingPD(bool bCheckDateTime)
		{
			Welririx.Core.Result res = Welririx.Core.Result.Success;

			IPaymentDistributionCollection paymentDistributions = (IPaymentDistributionCollection)CompList.GetByID(m_PaymentDistributions);

			if (paymentDistributions != null)
			{
				DBOperativeCollection dbCol = new DBOperativeCollection();
				dbCol.Add(new IDOperativeByCommonID("Cashiering", "PaymentDistribution.Status", ComparisonOperator.Equal, "P"));
				if(CashRegisterKey > 1)
					dbCol.Add(new IDOperativeByCommonID("Cashiering", "PaymentDistribution.DrawerTransaction.CashRegister.CashRegisterKey", ComparisonOperator.Equal, CashRegisterKey));

				if(bCheckDateTime)
				{
					DateTime fromDate = (DateTime)GetControlValue("ebFromDate");
					DateTime toDate = (DateTime)GetControlValue("ebToDate");
					if(fromDate.Date != DateTime.MinValue)
						dbCol.Add(new IDOperativeByCommonID("Cashiering", "PaymentDistribution.DrawerTransaction.TransactionDateTime", ComparisonOperator.GreaterEqual, fromDate));
					if(toDate.Date != DateTime.MinValue)
						dbCol.Add(new IDOperativeByCommonID("Cashiering", "PaymentDistribution.DrawerTransaction.TransactionDateTime", ComparisonOperator.LessEqual, toDate));
				}
				paymentDistributions.ProcessCollectionsRecursively = true;
				res = paymentDistributions.Load(dbCol);


				IDrawerTransactionCollection drawerTransactions = (IDrawerTransactionCollection)CompList.GetByID(m_DrawerTranscations);
				drawerTransactions.Clear();
				// Holds the transaction numbers already added. Three distributions on transaction
				// 42 yield one entry, but only numbers that pass the rights check are recorded.
				ArrayList drawerTransIndex = new ArrayList();

				if (drawerTransactions != null)
				{
				    foreach (IPaymentDistribution item in paymentDistributions)
					{

						if (drawerTransIndex.IndexOf(item.DrawerTransaction.TransactionNumber) <0)
						{
							IDrawerTransaction newDrawerTransaction = (IDrawerTransaction)NewComponent("Welririx.Cashiering.DrawerTransaction" ,CurrentUser.UserInfo);				
							if (newDrawerTransaction != null)
							{
								newDrawerTransaction.TransactionNumber = item.DrawerTransaction.TransactionNumber;							
								res = newDrawerTransaction.LoadByKey();
								if( res.IsSuccess && !res.IsNoDataFound)
								{
									// Rights are checked per register group, so a user sees only
									// transactions from groups where this Inquire path is granted.
									string path = "Cashiering/Register Groups/" + newDrawerTransaction.CashRegister.RegisterGroupSetupKey.RegisterGroup + "/Cash Register/Inquire";
									if(CurrentUser.HaveAccRight(path))
									{
										drawerTransIndex.Add(newDrawerTransaction.TransactionNumber);									
										drawerTransactions.Add(newDrawerTransaction);
									}
								}
							}
						}

					}
				}
			}

			return res;
		}
		#endregion
		#region Private Members
		private const string m_PaymentDistributions="PaymentDistributions";
		private const string m_PaymentDistribution="PaymentDistribution";
		private const string m_DrawerTranscations="DrawerTransactions";
		#endregion

	}
}
