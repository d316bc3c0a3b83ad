/*
 * Loads cash registers from the CashRegister table and answers questions about their drawers from
 * the CashDrawer table. A register is filled by LoadByKey, usually through ForKey, which the
 * drawer, template and transaction classes use for their lazily built register. Its group setup is
 * built on first read and cached until the next LoadByKey. RegisterLog and SumAllDrawerCashInAmts
 * both select the register's drawers by CashRegisterKey and start time through the shared period
 * selection. The collection turns the first column of each selected row into a loaded register.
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
	public interface ICashRegister : IComponent
	{
		int CashRegisterKey { get; set; }
		string RegisterID { get; }
		IRegisterGroupSetup RegisterGroupSetupKey { get; }
		RegisterLog RegisterLog { get; }
		Result LoadByKey();
		Result GetRegistersByRegisterGroup(DataProvider provider, int registerGroupKey, out DataSet registerSet);
		Result SumAllDrawerCashInAmts(User user, DateTime startDate, DateTime stopDate, out decimal sum);
	}

	public interface ICashRegisterCollection : IComponent, IEnumerable
	{
		Result Load(DBOperativeCollection operatives);
	}

	/// <summary>What a register last did.</summary>
	public class RegisterLog
	{
		public int CashDrawerKey { get; set; }
	}

	public class CashRegister : Component, ICashRegister
	{
		/// <summary>
		/// The group key read from the row; the group object is built from it only when first asked
		/// for.
		/// </summary>
		private int m_iRegisterGroupSetupKey;
		private RegisterGroupSetup m_RegisterGroupSetup;

		public int CashRegisterKey { get; set; }
		public string RegisterID { get; private set; }

		/// <summary>The register's group, loaded on first use.</summary>
		public IRegisterGroupSetup RegisterGroupSetupKey
		{
			get
			{
				if (m_RegisterGroupSetup == null)
				{
					// The setup's LoadByKey result is ignored, so a missing group row still yields
					// a setup object carrying the key.
					m_RegisterGroupSetup = new RegisterGroupSetup { User = User, RegisterGroupSetupKey = m_iRegisterGroupSetupKey };
					m_RegisterGroupSetup.LoadByKey();
				}
				return m_RegisterGroupSetup;
			}
		}

		/// <summary>The drawer most recently started on the register.</summary>
		public RegisterLog RegisterLog
		{
			get
			{
				// The MinValue to MaxValue period covers every drawer of the register; the
				// selection runs again on every read.
				DataTable drawers = CashieringData.SelectForPeriod(User.GetProvider(), "CashDrawer.CashRegisterKey", CashRegisterKey, "CashDrawer.StartDateTime", DateTime.MinValue, DateTime.MaxValue);
				// Newest start first, so latest[0][0] is the newest drawer's key in column 0; with
				// no drawers the log holds key 0.
				DataRow[] latest = drawers.Select("", "StartDateTime DESC");
				return new RegisterLog { CashDrawerKey = latest.Length > 0 ? (int) latest[0][0] : 0 };
			}
		}

		/// <summary>A register of that key, loaded.</summary>
		internal static CashRegister ForKey(User user, int key)
		{
			// The load's result is dropped, so a key with no row returns a register whose
			// RegisterID is still null.
			CashRegister cashRegister = new CashRegister { User = user, CashRegisterKey = key };
			cashRegister.LoadByKey();
			return cashRegister;
		}

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			DataRow row = User.GetProvider().Tables["CashRegister"].Rows.Find(CashRegisterKey);
			if (row != null)
			{
				// A null column becomes "", so a register that loaded has a non-null RegisterID.
				RegisterID = CashieringData.Get<string>(row, "RegisterID") ?? "";
				m_iRegisterGroupSetupKey = CashieringData.Get<int>(row, "RegisterGroupSetupKey");
				m_RegisterGroupSetup = null;
				result = Result.Success;
			}
			return result;
		}

		/// <summary>The registers of the group; column 0 is the key.</summary>
		public Result GetRegistersByRegisterGroup(DataProvider provider, int registerGroupKey, out DataSet registerSet)
		{
			Result result = Result.Success;
			registerSet = new DataSet();
			// Uses the provider passed in rather than User's.
			registerSet.Tables.Add(provider.Select(CashieringData.Operatives("CashRegister.RegisterGroupSetupKey", registerGroupKey)));
			return result;
		}

		/// <summary>The cash-in amounts of the register's drawers started in the period.</summary>
		public Result SumAllDrawerCashInAmts(User user, DateTime startDate, DateTime stopDate, out decimal sum)
		{
			Result result = Result.Success;
			// Selects through the user argument's provider; the bounds are inclusive, and with no
			// drawers the sum is 0 because Compute returns DBNull.
			DataTable drawers = CashieringData.SelectForPeriod(user.GetProvider(), "CashDrawer.CashRegisterKey", CashRegisterKey, "CashDrawer.StartDateTime", startDate, stopDate);
			sum = CashieringData.Sum(drawers, "CashInAmount", "");
			return result;
		}
	}

	public class CashRegisterCollection : ComponentCollection, ICashRegisterCollection
	{
		public Result Load(DBOperativeCollection operatives)
		{
			Result result = Result.Success;
			// Column 0 of each row must hold an int key; each register loads on its own, and one
			// whose row is missing is still added while the result stays Success.
			foreach (DataRow row in User.GetProvider().Select(operatives).Rows)
				List.Add(CashRegister.ForKey(User, (int) row[0]));
			return result;
		}
	}
}
