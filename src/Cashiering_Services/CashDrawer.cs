/*
 * Models a cash drawer as an object mapped to one row of the provider's CashDrawer table.
 * LoadByKey fills the fields from the row found by CashDrawerKey, and Load runs a selection first
 * to pick that key. UpdateCashDrawer writes the fields back, taking a new key when the key is 0.
 * Add copies a drawer template's cashier, register, times and amounts onto this object for a given
 * day and saves it as a new row. The register and cashier are built lazily from User's provider,
 * so User must be set before either is read or a save runs.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	/// <summary>Stored as its letter.</summary>
	public enum CashDrawerStatus
	{
		/// <summary>
		/// Each member's number is its letter's char code, so a status round-trips through one
		/// character: UpdateCashDrawer writes ((char)Closing).ToString() as "L", and LoadByKey
		/// casts the first character of "L" back to Closing.
		/// </summary>
		Active = 'A',
		Open = 'O',
		Closed = 'C',
		Closing = 'L',
		Pending = 'P'
	}

	public interface ICashDrawer : IComponent
	{
		int CashDrawerKey { get; set; }
		ICashRegister CashRegister { get; set; }
		Employee Cashier { get; set; }
		DateTime StartDateTime { get; set; }
		DateTime StopDateTime { get; set; }
		decimal CashInAmount { get; set; }
		decimal CashLimitAmt { get; set; }
		CashDrawerStatus DrawerStatus { get; set; }
		DateTime StatusDateTime { get; set; }
		string Type { get; set; }
		Result LoadByKey();
		Result Load(DBOperativeCollection tables, DBOperativeCollection filters);
		Result UpdateCashDrawer();
		Result Add(IDrawerGeneration drawerGeneration);
		Result GetDrawersByRegisterKey(DataProvider provider, DateTime startDate, DateTime stopDate, int registerKey, out DataSet drawerSet);
	}

	public class CashDrawer : Component, ICashDrawer
	{
		/// <summary>
		/// Register key read from the row; only used when no register object is cached. Setting
		/// CashRegister does not change it, but UpdateCashDrawer saves
		/// CashRegister.CashRegisterKey.
		/// </summary>
		private int m_iCashRegisterKey;
		private ICashRegister m_CashRegister;
		private Employee m_Cashier;

		public int CashDrawerKey { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
		public decimal CashInAmount { get; set; }
		public decimal CashLimitAmt { get; set; }
		public CashDrawerStatus DrawerStatus { get; set; }
		public DateTime StatusDateTime { get; set; }
		public string Type { get; set; }

		/// <summary>The drawer's register, loaded on first use.</summary>
		public ICashRegister CashRegister
		{
			// ForKey's object is cached even when its load found no row.
			get { return m_CashRegister ?? (m_CashRegister = Cashiering.CashRegister.ForKey(User, m_iCashRegisterKey)); }
			set { m_CashRegister = value; }
		}

		public Employee Cashier
		{
			// With no cashier set or loaded, an Employee with empty ID and Name is created and
			// kept, so a save writes "" as the cashier.
			get { return m_Cashier ?? (m_Cashier = new Employee(User.GetProvider(), null)); }
			set { m_Cashier = value; }
		}

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			// Rows.Find searches on the table's primary key, so the CashDrawer table must have
			// one.
			DataRow row = User.GetProvider().Tables["CashDrawer"].Rows.Find(CashDrawerKey);
			if (row != null)
			{
				m_iCashRegisterKey = CashieringData.Get<int>(row, "CashRegisterKey");
				// Clears the cached register so the next read loads the one for the key just read.
				m_CashRegister = null;
				m_Cashier = new Employee(User.GetProvider(), row["Cashier"]);
				StartDateTime = CashieringData.Get<DateTime>(row, "StartDateTime");
				StopDateTime = CashieringData.Get<DateTime>(row, "StopDateTime");
				CashInAmount = CashieringData.Get<decimal>(row, "CashInAmount");
				CashLimitAmt = CashieringData.Get<decimal>(row, "CashLimitAmt");
				// A letter outside the enum still casts without error, giving an unnamed status
				// value.
				DrawerStatus = (CashDrawerStatus) ((string) row["DrawerStatus"])[0];
				StatusDateTime = CashieringData.Get<DateTime>(row, "StatusDateTime");
				Type = CashieringData.Get<string>(row, "Type");
				result = Result.Success;
			}
			return result;
		}

		/// <summary>Loads the first drawer that matches the filters.</summary>
		public Result Load(DBOperativeCollection tables, DBOperativeCollection filters)
		{
			Result result = Result.NoDataFound;
			// The filters are appended to the caller's tables collection, which stays changed
			// after the call.
			tables.AddRange(filters);
			DataTable drawers = User.GetProvider().Select(tables);
			if (drawers.Rows.Count > 0)
			{
				// Column 0 of the first row is taken as the key; any further matching rows are
				// ignored.
				CashDrawerKey = (int) drawers.Rows[0][0];
				result = LoadByKey();
			}
			return result;
		}

		/// <summary>Writes the drawer's row, under a new key when it has none.</summary>
		public Result UpdateCashDrawer()
		{
			Result result = Result.Success;
			// Key 0 marks a drawer that has no row yet.
			if (CashDrawerKey == 0)
				CashDrawerKey = User.GetProvider().NewKey("CashDrawer");
			// Write assigns these values as the row's ItemArray, so their order must match the
			// table's column order; reading CashRegister here may load the register.
			CashieringData.Write(User.GetProvider(), "CashDrawer", CashDrawerKey, CashRegister.CashRegisterKey, Cashier.EmployeeID, StartDateTime,
				StopDateTime, CashInAmount, CashLimitAmt, ((char) DrawerStatus).ToString(), StatusDateTime, Type);
			return result;
		}

		public Result Add(IDrawerGeneration drawerGeneration)
		{
			return Add(drawerGeneration, ServerApplication.GetDateToday());
		}

		/// <summary>Inserts a drawer copied from the template, on that date.</summary>
		public Result Add(IDrawerGeneration drawerGeneration, DateTime date)
		{
			// Resetting the key makes UpdateCashDrawer take a new key, so each call inserts a new
			// row instead of overwriting this object's previous one.
			CashDrawerKey = 0;
			Cashier = drawerGeneration.Cashier;
			CashRegister = drawerGeneration.CashRegister;
			// Only the day comes from date and only the time of day from the template: a
			// generation date at 15:30 with a StartTime of 08:00 gives 08:00 on that day. A
			// StopTime earlier than StartTime stays on the same day.
			StartDateTime = date.Date + drawerGeneration.StartTime.TimeOfDay;
			StopDateTime = date.Date + drawerGeneration.StopTime.TimeOfDay;
			CashInAmount = drawerGeneration.CashInAmount;
			DrawerStatus = drawerGeneration.DrawerStatus;
			StatusDateTime = ServerApplication.GetDateNow();
			Type = drawerGeneration.DrawerType;
			CashLimitAmt = drawerGeneration.CashLimitAmt;
			return UpdateCashDrawer();
		}

		/// <summary>The register's drawers started in the period; column 0 is the key.</summary>
		public Result GetDrawersByRegisterKey(DataProvider provider, DateTime startDate, DateTime stopDate, int registerKey, out DataSet drawerSet)
		{
			Result result = Result.Success;
			drawerSet = new DataSet();
			// Both period bounds are inclusive, and the selection runs on the provider passed in,
			// not User's.
			drawerSet.Tables.Add(CashieringData.SelectForPeriod(provider, "CashDrawer.CashRegisterKey", registerKey, "CashDrawer.StartDateTime", startDate, stopDate));
			return result;
		}
	}
}
