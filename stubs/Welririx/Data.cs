// Stand-in for the maker's Welririx framework (Welririx.Core.Data): a data provider over a
// DataSet read from a schema and a data file, filtered by common ids. Not the real framework.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		Equal,
		GreaterEqual,
		LessEqual
	}

	/// <summary>A common id is Table.Column, or a path Table.Other.Column through the column that carries Other's key.</summary>
	public class IDOperativeByCommonID
	{
		private ComparisonOperator m_Operator;
		private object m_Value;

		public IDOperativeByCommonID(string module, string commonId)
		{
			CommonID = commonId;
		}

		public IDOperativeByCommonID(string module, string commonId, ComparisonOperator comparison, object value)
		{
			CommonID = commonId;
			m_Operator = comparison;
			m_Value = value;
		}

		public string CommonID { get; private set; }

		internal bool Matches(DataTableCollection tables, DataRow row)
		{
			string[] parts = CommonID.Split('.');
			if (parts.Length == 1)
				return true;
			for (int i = 1; i < parts.Length - 1 && row != null; i++)
			{
				DataTable table = tables[parts[i]];
				object key = row[table.Columns[0].ColumnName];
				row = key is DBNull ? null : table.Rows.Find(key);
			}
			object value = row == null ? DBNull.Value : row[parts[parts.Length - 1]];
			if (value is DBNull)
				return false;
			int compare = Comparer.Default.Compare(value, Convert.ChangeType(m_Value, value.GetType()));
			if (m_Operator == ComparisonOperator.Equal)
				return compare == 0;
			return m_Operator == ComparisonOperator.GreaterEqual ? compare >= 0 : compare <= 0;
		}
	}

	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
	}

	public class DataProvider
	{
		private DataSet m_Data = new DataSet();

		public DataProvider(string schemaFile, string dataFile)
		{
			m_Data.ReadXmlSchema(schemaFile);
			if (dataFile != null)
				m_Data.ReadXml(dataFile, XmlReadMode.IgnoreSchema);
			foreach (DataTable table in m_Data.Tables)
				table.PrimaryKey = new DataColumn[] { table.Columns[0] };
		}

		public DataTableCollection Tables { get { return m_Data.Tables; } }

		public int GetInt(object value)
		{
			return Converter.CastToInt(value);
		}

		public int NewKey(string tableName)
		{
			int key = 0;
			foreach (DataRow row in Tables[tableName].Rows)
				key = Math.Max(key, GetInt(row[0]));
			return key + 1;
		}

		/// <summary>A copy of the rows, by key, of the first operative's table that match every operative.</summary>
		public DataTable Select(DBOperativeCollection operatives)
		{
			DataTable table = Tables[operatives[0].CommonID.Split('.')[0]];
			DataTable result = table.Clone();
			foreach (DataRow row in table.Select("", table.Columns[0].ColumnName))
			{
				if (operatives.TrueForAll(operative => operative.Matches(Tables, row)))
					result.ImportRow(row);
			}
			return result;
		}
	}
}
