using System.Data;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	/// <summary>A cashier; empty EmployeeID and Name when there is none.</summary>
	public class Employee
	{
		public Employee(DataProvider provider, object employeeId)
		{
			EmployeeID = employeeId as string ?? "";
			DataRow row = provider.Tables["Employee"].Rows.Find(EmployeeID);
			Name = row == null ? "" : (string) row["Name"];
		}

		public string EmployeeID { get; private set; }
		public string Name { get; private set; }
	}
}
