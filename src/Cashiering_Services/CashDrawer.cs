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
}
