using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	public enum CashDrawerStyle
	{
		Cashier,
		Register,
		Hybrid
	}

	public interface ICashieringSetup : IComponent
	{
		int CashieringSetupKey { get; set; }
		CashDrawerStyle CashDrawerStyle { get; }
		Result LoadByKey();
	}
}
