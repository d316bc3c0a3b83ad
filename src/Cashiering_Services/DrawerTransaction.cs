/*
 * Records money movements against a drawer in the DrawerTransaction table and sums them for
 * reports. AddDrawerTransaction takes a new transaction number, writes the row with the drawer's
 * key and that drawer's register key, stamps both dates with the current time and reloads itself
 * from the row. The three sum methods select by drawer or register key with the transaction date
 * inside an inclusive period, then total Amount, filtered by payment type where needed.
 * CleanUpPendingTransaction removes the pending distribution rows first and then the transaction
 * row. The collection loads one transaction per selected row.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	public interface IDrawerTransaction : IComponent
	{
		int TransactionNumber { get; set; }
		ICashRegister CashRegister { get; }
		DateTime AddedDateTime { get; }
		bool ProcessCollectionsRecursively { get; set; }
		Result LoadByKey();
		Result Clear();
		Result CleanUpPendingTransaction();
		Result AddDrawerTransaction(ICashDrawer cashDrawer, string paymentType, decimal amount);
		Result AmountSumsForSpecifiedDate(DataProvider provider, int drawerKey, string paymentType, DateTime startDate, DateTime stopDate, out decimal sum);
		Result OtherSumsForSpecifiedDate(DataProvider provider, int drawerKey, DateTime startDate, DateTime stopDate, out decimal sum);
		Result RegisterSumsForSpecifiedDate(DataProvider provider, int registerKey, DateTime startDate, DateTime stopDate, out decimal sum);
	}

	public interface IDrawerTransactionCollection : IComponent, IEnumerable
	{
		Result Clear();
		Result Add(IDrawerTransaction drawerTransaction);
		Result Load(DBOperativeCollection operatives);
	}

	public class DrawerTransaction : Component, IDrawerTransaction
	{
		/// <summary>
		/// The register key read from the row; there is no setter for CashRegister, so only
		/// LoadByKey and Clear change which register is built.
		/// </summary>
		private int m_iCashRegisterKey;
		private ICashRegister m_CashRegister;

		public int TransactionNumber { get; set; }
		public DateTime TransactionDateTime { get; private set; }
		public DateTime AddedDateTime { get; private set; }
		public string PaymentType { get; private set; }
		public decimal Amount { get; private set; }
		public bool ProcessCollectionsRecursively { get; set; }

		/// <summary>The transaction's register, loaded on first use.</summary>
		public ICashRegister CashRegister
		{
			get { return m_CashRegister ?? (m_CashRegister = Cashiering.CashRegister.ForKey(User, m_iCashRegisterKey)); }
		}

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			DataRow row = User.GetProvider().Tables["DrawerTransaction"].Rows.Find(TransactionNumber);
			if (row != null)
			{
				m_iCashRegisterKey = CashieringData.Get<int>(row, "CashRegisterKey");
				m_CashRegister = null;
				TransactionDateTime = CashieringData.Get<DateTime>(row, "TransactionDateTime");
				AddedDateTime = CashieringData.Get<DateTime>(row, "AddedDateTime");
				PaymentType = CashieringData.Get<string>(row, "PaymentType");
				Amount = CashieringData.Get<decimal>(row, "Amount");
				result = Result.Success;
			}
			return result;
		}

		public Result Clear()
		{
			Result result = Result.Success;
			// Everything read from the row is reset, so a stale register or amount cannot carry
			// into the next load; ProcessCollectionsRecursively is left as it is.
			TransactionNumber = m_iCashRegisterKey = 0;
			m_CashRegister = null;
			TransactionDateTime = AddedDateTime = DateTime.MinValue;
			PaymentType = null;
			Amount = 0;
			return result;
		}

		/// <summary>The drawer's amounts of that payment type in the period.</summary>
		public Result AmountSumsForSpecifiedDate(DataProvider provider, int drawerKey, string paymentType, DateTime startDate, DateTime stopDate, out decimal sum)
		{
			Result result = Result.Success;
			DataTable transactions = CashieringData.SelectForPeriod(provider, "DrawerTransaction.CashDrawerKey", drawerKey, "DrawerTransaction.TransactionDateTime", startDate, stopDate);
			// Only rows whose PaymentType equals the given code are summed; with no matching rows
			// the sum is 0.
			sum = CashieringData.Sum(transactions, "Amount", "PaymentType = '" + paymentType + "'");
			return result;
		}

		/// <summary>The drawer's amounts of every payment type but cash in the period.</summary>
		public Result OtherSumsForSpecifiedDate(DataProvider provider, int drawerKey, DateTime startDate, DateTime stopDate, out decimal sum)
		{
			Result result = Result.Success;
			DataTable transactions = CashieringData.SelectForPeriod(provider, "DrawerTransaction.CashDrawerKey", drawerKey, "DrawerTransaction.TransactionDateTime", startDate, stopDate);
			// "C" is the same code the adjustment applet writes for cash, so this totals every
			// other payment type.
			sum = CashieringData.Sum(transactions, "Amount", "PaymentType <> 'C'");
			return result;
		}

		/// <summary>All the register's amounts in the period.</summary>
		public Result RegisterSumsForSpecifiedDate(DataProvider provider, int registerKey, DateTime startDate, DateTime stopDate, out decimal sum)
		{
			Result result = Result.Success;
			// Selects on the transaction's own CashRegisterKey column, so each transaction counts
			// toward the register recorded when it was inserted, across all of that register's
			// drawers.
			DataTable transactions = CashieringData.SelectForPeriod(provider, "DrawerTransaction.CashRegisterKey", registerKey, "DrawerTransaction.TransactionDateTime", startDate, stopDate);
			sum = CashieringData.Sum(transactions, "Amount", "");
			return result;
		}

		/// <summary>Inserts a transaction on the drawer, made now.</summary>
		public Result AddDrawerTransaction(ICashDrawer cashDrawer, string paymentType, decimal amount)
		{
			// A new number is taken on every call, and this object moves to the new row.
			TransactionNumber = User.GetProvider().NewKey("DrawerTransaction");
			// The order is number, drawer key, register key, transaction time, added time, payment
			// type, amount, matching the table's columns; reading cashDrawer.CashRegister may load
			// that register.
			CashieringData.Write(User.GetProvider(), "DrawerTransaction", TransactionNumber, cashDrawer.CashDrawerKey, cashDrawer.CashRegister.CashRegisterKey,
				ServerApplication.GetDateNow(), ServerApplication.GetDateNow(), paymentType, amount);
			// The returned result is the reload's, so Success means the row just written was found
			// again.
			return LoadByKey();
		}

		/// <summary>Deletes the transaction's pending payment distributions and the transaction.</summary>
		public Result CleanUpPendingTransaction()
		{
			Result result = Result.Success;
			DataProvider provider = User.GetProvider();
			DBOperativeCollection operatives = CashieringData.Operatives("PaymentDistribution.TransactionNumber", TransactionNumber);
			// Only distributions with status "P" are selected; others on the same transaction are
			// kept.
			operatives.Add(new IDOperativeByCommonID("Cashiering", "PaymentDistribution.Status", ComparisonOperator.Equal, "P"));
			foreach (DataRow row in provider.Select(operatives).Rows)
				CashieringData.Delete(provider, "PaymentDistribution", row[0]);
			// The transaction row goes even when it had no pending distributions; a missing row is
			// skipped quietly.
			CashieringData.Delete(provider, "DrawerTransaction", TransactionNumber);
			return result;
		}
	}

	public class DrawerTransactionCollection : ComponentCollection, IDrawerTransactionCollection
	{
		public Result Add(IDrawerTransaction drawerTransaction)
		{
			List.Add(drawerTransaction);
			return Result.Success;
		}

		public Result Load(DBOperativeCollection operatives)
		{
			Result result = Result.Success;
			foreach (DataRow row in User.GetProvider().Select(operatives).Rows)
			{
				// Each row's column 0 is the transaction number, and each transaction is reloaded
				// by it; one that fails to load is still added.
				DrawerTransaction drawerTransaction = new DrawerTransaction { User = User, TransactionNumber = (int) row[0] };
				result += drawerTransaction.LoadByKey();
				List.Add(drawerTransaction);
			}
			return result;
		}
	}
}
