using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Cashiering
{
	/// <summary>The selections and sums the cashiering components share.</summary>
	internal static class CashieringData
	{
		/// <summary>The rows whose keyId column is the key and whose dateId column lies in the period.</summary>
		internal static DataTable SelectForPeriod(DataProvider provider, string keyId, int key, string dateId, DateTime startDate, DateTime stopDate)
		{
			DBOperativeCollection operatives = Operatives(keyId, key);
			operatives.Add(new IDOperativeByCommonID("Cashiering", dateId, ComparisonOperator.GreaterEqual, startDate));
			operatives.Add(new IDOperativeByCommonID("Cashiering", dateId, ComparisonOperator.LessEqual, stopDate));
			return provider.Select(operatives);
		}

		internal static DBOperativeCollection Operatives(string commonId, object value)
		{
			DBOperativeCollection operatives = new DBOperativeCollection();
			operatives.Add(new IDOperativeByCommonID("Cashiering", commonId, ComparisonOperator.Equal, value));
			return operatives;
		}

		internal static decimal Sum(DataTable table, string column, string filter)
		{
			object sum = table.Compute("Sum(" + column + ")", filter);
			return sum is DBNull ? 0 : (decimal) sum;
		}

		internal static T Get<T>(DataRow row, string column)
		{
			return row[column] is DBNull ? default(T) : (T) row[column];
		}

		/// <summary>Writes the row whose key is the first value, adding it when there is none.</summary>
		internal static void Write(DataProvider provider, string tableName, params object[] values)
		{
			DataTable table = provider.Tables[tableName];
			DataRow row = table.Rows.Find(values[0]) ?? table.NewRow();
			row.ItemArray = values;
			if (row.RowState == DataRowState.Detached)
				table.Rows.Add(row);
		}

		internal static void Delete(DataProvider provider, string tableName, object key)
		{
			DataRow row = provider.Tables[tableName].Rows.Find(key);
			if (row != null)
				provider.Tables[tableName].Rows.Remove(row);
		}
	}
}
