using System.Collections;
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
}
