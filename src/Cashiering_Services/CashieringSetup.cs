/*
 * Reads the cashiering setup row, whose key defaults to 1000, and exposes its drawer style. Until
 * LoadByKey succeeds the style stays Cashier, the enum's zero value.
 */
using System;
using System.Data;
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

	/// <summary>The one setup row.</summary>
	public class CashieringSetup : Component, ICashieringSetup
	{
		public int CashieringSetupKey { get; set; } = 1000;
		public CashDrawerStyle CashDrawerStyle { get; private set; }

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			DataRow row = User.GetProvider().Tables["CashieringSetup"].Rows.Find(CashieringSetupKey);
			if (row != null)
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException for a name
				// outside the enum: "Hybrid" parses, "hybrid" throws.
				CashDrawerStyle = (CashDrawerStyle) Enum.Parse(typeof(CashDrawerStyle), (string) row["CashDrawerStyle"]);
				result = Result.Success;
			}
			return result;
		}
	}
}
