/*
 * Reads register groups and sums money for a group over a period. A group loads its name and
 * access id by key and loads its registers lazily. The two sum methods select the group's rows
 * within a date range and total them. The collection builds each group from the selected keys and
 * loads it.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	public interface IRegisterGroupSetup : IComponent
	{
		int RegisterGroupSetupKey { get; set; }
		string RegisterGroup { get; set; }
		AccessItem AccessItem { get; }
		ICashRegisterCollection CashRegisters { get; }
		Result LoadByKey();
		Result SumAllRegisters(User user, DateTime startDate, DateTime stopDate, out DataSet sumSet);
		Result SumAllDrawerCashInAmts(User user, DateTime startDate, DateTime stopDate, out decimal sum);
	}

	public interface IRegisterGroupSetupCollection : IComponent, IEnumerable
	{
		int Count { get; }
		Result Load(bool includeDefault);
	}

	public class RegisterGroupSetup : Component, IRegisterGroupSetup
	{
		private CashRegisterCollection m_CashRegisters;

		public int RegisterGroupSetupKey { get; set; }
		public string RegisterGroup { get; set; }
		public AccessItem AccessItem { get; private set; }

		/// <summary>The group's registers, loaded on first use.</summary>
		public ICashRegisterCollection CashRegisters
		{
			get
			{
				if (m_CashRegisters == null)
				{
					m_CashRegisters = new CashRegisterCollection { User = User };
					m_CashRegisters.Load(CashieringData.Operatives("CashRegister.RegisterGroupSetupKey", RegisterGroupSetupKey));
				}
				return m_CashRegisters;
			}
		}

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			// Rows.Find looks the key up through the table's primary key; with no match, the
			// result stays NoDataFound and no property changes.
			DataRow row = User.GetProvider().Tables["RegisterGroupSetup"].Rows.Find(RegisterGroupSetupKey);
			if (row != null)
			{
				RegisterGroup = (string) row["RegisterGroup"];
				AccessItem = new AccessItem { AccessId = CashieringData.Get<string>(row, "AccessId") };
				// Dropping the held registers makes the next read of CashRegisters load them again
				// for the key just loaded.
				m_CashRegisters = null;
				result = Result.Success;
			}
			return result;
		}

		/// <summary>One row whose Total is the amount of the group's transactions in the period, DBNull when none.</summary>
		public Result SumAllRegisters(User user, DateTime startDate, DateTime stopDate, out DataSet sumSet)
		{
			Result result = Result.Success;
			// The provider comes from the user passed in, not from the component's User. Rows are
			// filtered by the group key through the register and by transaction time between start
			// and stop.
			DataTable transactions = CashieringData.SelectForPeriod(user.GetProvider(), "DrawerTransaction.CashRegister.RegisterGroupSetupKey", RegisterGroupSetupKey, "DrawerTransaction.TransactionDateTime", startDate, stopDate);
			DataTable totals = new DataTable();
			totals.Columns.Add("Total", typeof(decimal));
			// Compute with an empty filter sums Amount over all selected rows, giving one row in a
			// one-column table.
			totals.Rows.Add(transactions.Compute("Sum(Amount)", ""));
			sumSet = new DataSet();
			sumSet.Tables.Add(totals);
			return result;
		}

		/// <summary>The cash-in amounts of the group's drawers started in the period.</summary>
		public Result SumAllDrawerCashInAmts(User user, DateTime startDate, DateTime stopDate, out decimal sum)
		{
			Result result = Result.Success;
			DataTable drawers = CashieringData.SelectForPeriod(user.GetProvider(), "CashDrawer.CashRegister.RegisterGroupSetupKey", RegisterGroupSetupKey, "CashDrawer.StartDateTime", startDate, stopDate);
			sum = CashieringData.Sum(drawers, "CashInAmount", "");
			return result;
		}
	}

	public class RegisterGroupSetupCollection : ComponentCollection, IRegisterGroupSetupCollection
	{
		/// <summary>The groups by key; without the default group (key 1) unless asked.</summary>
		public Result Load(bool includeDefault)
		{
			Result result = Result.Success;
			DBOperativeCollection operatives = new DBOperativeCollection();
			// With includeDefault true, keys of 1 and up are selected; with false, keys of 2 and
			// up, which leaves out key 1.
			operatives.Add(new IDOperativeByCommonID("Cashiering", "RegisterGroupSetup.RegisterGroupSetupKey", ComparisonOperator.GreaterEqual, includeDefault ? 1 : 2));
			foreach (DataRow row in User.GetProvider().Select(operatives).Rows)
			{
				RegisterGroupSetup groupSetup = new RegisterGroupSetup { User = User, RegisterGroupSetupKey = (int) row[0] };
				// Each group's load result is combined into the overall one, and the group is
				// added even if its key was not found.
				result += groupSetup.LoadByKey();
				List.Add(groupSetup);
			}
			return result;
		}
	}
}
