using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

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
}
