/*
 * Models payment distributions that each point to a drawer transaction by number. The collection
 * builds one distribution per selected row, and each distribution loads its transaction only when
 * it is first asked for.
 */
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	public interface IPaymentDistribution : IComponent
	{
		IDrawerTransaction DrawerTransaction { get; }
	}

	public interface IPaymentDistributionCollection : IComponent, IEnumerable
	{
		bool ProcessCollectionsRecursively { get; set; }
		Result Clear();
		Result Load(DBOperativeCollection operatives);
	}

	public class PaymentDistribution : Component, IPaymentDistribution
	{
		private DrawerTransaction m_DrawerTransaction;

		public int TransactionNumber { get; set; }

		/// <summary>The distribution's transaction, loaded on first use.</summary>
		public IDrawerTransaction DrawerTransaction
		{
			get
			{
				// The transaction is built from the current User and TransactionNumber at first
				// read and then kept, so a later change to TransactionNumber does not reload it.
				if (m_DrawerTransaction == null)
				{
					m_DrawerTransaction = new DrawerTransaction { User = User, TransactionNumber = TransactionNumber };
					m_DrawerTransaction.LoadByKey();
				}
				return m_DrawerTransaction;
			}
		}
	}

	public class PaymentDistributionCollection : ComponentCollection, IPaymentDistributionCollection
	{
		/// <summary>The distributions that match, in place of those held.</summary>
		public Result Load(DBOperativeCollection operatives)
		{
			// Clearing first means a second Load replaces the held items instead of adding to
			// them; the returned result is the one from Clear.
			Result result = Clear();
			foreach (DataRow row in User.GetProvider().Select(operatives).Rows)
				List.Add(new PaymentDistribution { User = User, TransactionNumber = (int) row["TransactionNumber"] });
			return result;
		}
	}
}
