// Stand-in for the maker's Welririx framework (Welririx.Core): results, conversion and the
// server application that creates components by name. Not the real framework.
using System;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Information,
		Warning,
		Error
	}

	public class Result
	{
		public static readonly Result Success = new Result(0, ResultSeverity.Information, "");
		public static readonly Result NoDataFound = new Result(100, ResultSeverity.Warning, "No data found.");

		private int m_iCode;

		public Result(int code, ResultSeverity severity, string description)
		{
			m_iCode = code;
			Description = description;
		}

		public string Description { get; private set; }
		public bool IsSuccess { get { return m_iCode == 0; } }
		public bool IsNoDataFound { get { return m_iCode == NoDataFound.m_iCode; } }

		public static Result operator +(Result first, Result second)
		{
			return first.IsSuccess ? second : first;
		}
	}

	public static class Converter
	{
		public static int CastToInt(object value)
		{
			return value == null || value is DBNull || value.ToString() == "" ? 0 : Convert.ToInt32(value);
		}
	}

	public static class ServerApplication
	{
		public static DateTime GetDateToday()
		{
			return DateTime.Today;
		}

		public static DateTime GetDateNow()
		{
			return DateTime.Now;
		}

		/// <summary>Creates the type of that full name from the loaded assemblies; null when there is none.</summary>
		public static object CreateByName(string typeName)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(typeName);
				if (type != null)
					return Activator.CreateInstance(type);
			}
			return null;
		}

		public static object NewComponent(string typeName, User user)
		{
			IComponent component = CreateByName(typeName) as IComponent;
			if (component != null)
				component.User = user;
			return component;
		}
	}
}
