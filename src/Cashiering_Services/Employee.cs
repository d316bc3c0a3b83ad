namespace Welririx.Cashiering
{
	/// <summary>A cashier.</summary>
	public class Employee
	{
		public string EmployeeID { get; set; }
		public string Name { get; set; }
	}
}
