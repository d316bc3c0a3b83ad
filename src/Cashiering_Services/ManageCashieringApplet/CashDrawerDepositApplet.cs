namespace Welririx.Cashiering
{
	/// <summary>Adds a cash transaction of minus the amount deposited to the drawer it is given, and returns it.</summary>
	public class CashDrawerDepositApplet : CashDrawerAdjustmentApplet
	{
		protected override string PageUrl
		{
			get { return PagePath + "/CashDrawerDeposit.aspx"; }
		}

		protected override decimal Sign
		{
			get { return -1; }
		}
	}
}
