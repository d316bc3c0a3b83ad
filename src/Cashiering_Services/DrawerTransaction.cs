using System;
using System.Collections;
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
		Result AmountSumsForSpecifiedDate(DataProvider provider, int drawerKey, string paymentType, DateTime startDate, DateTime stopDate, out decimal sum);
		Result OtherSumsForSpecifiedDate(DataProvider provider, int drawerKey, DateTime startDate, DateTime stopDate, out decimal sum);
		Result RegisterSumsForSpecifiedDate(DataProvider provider, int registerKey, DateTime startDate, DateTime stopDate, out decimal sum);
	}

	public interface IDrawerTransactionCollection : IComponent, IEnumerable
	{
		Result Clear();
		Result Add(IDrawerTransaction drawerTransaction);
	}
}
