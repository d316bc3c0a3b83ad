using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	/// <summary>Reached only behind a licence check, which always refuses here: no class implements it.</summary>
	public interface IChargeSetup : IComponent
	{
		string ChargeType { get; set; }
		bool IsLoaded { get; }
		Result LoadByKey();
	}
}
