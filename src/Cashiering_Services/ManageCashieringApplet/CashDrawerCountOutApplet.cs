using Welririx.Core;

namespace Welririx.Cashiering
{
	/// <summary>Confirms the count of the drawer of the key it is given: it becomes Closed.</summary>
	public class CashDrawerCountOutApplet : CashDrawerCountInApplet
	{
		protected override string PageUrl
		{
			get { return PagePath + "/CashDrawerCountOut.aspx"; }
		}

		protected override CashDrawerStatus CountedStatus
		{
			get { return CashDrawerStatus.Closed; }
		}
	}
}
