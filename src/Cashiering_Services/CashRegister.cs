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
	}

	/// <summary>What a register last did.</summary>
	public class RegisterLog
	{
		public int CashDrawerKey { get; set; }
	}
}
