/*
 * Keeps drawer templates in the DrawerGeneration table, each saved under the current user's ID,
 * and turns one into a real drawer. A template loads and saves the way a drawer does: fields come
 * from the row found by its key, the register and cashier are built lazily, and a save takes a new
 * key when the key is 0. The collection loads every template whose UserID matches the current
 * user. GenerateDrawer reloads one template by key and hands it to CashDrawer.Add with the chosen
 * date, so a drawer is created only when the template row still exists.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Cashiering
{
	/// <summary>A drawer template of the user who saved it.</summary>
	public interface IDrawerGeneration : IComponent
	{
		int DrawerGenerationKey { get; set; }
		Employee Cashier { get; set; }
		ICashRegister CashRegister { get; set; }
		DateTime StartTime { get; set; }
		DateTime StopTime { get; set; }
		decimal CashInAmount { get; set; }
		decimal CashLimitAmt { get; set; }
		CashDrawerStatus DrawerStatus { get; set; }
		string DrawerType { get; set; }
		string Description { get; set; }
		string BatchStatus { get; set; }
		bool IsAutoPost { get; set; }
		string Source { get; set; }
		Result LoadByKey();
		Result UpdateDrawerGeneration();
		Result DeleteDrawerGeneration();
	}

	public interface IDrawerGenerationCollection : IComponent, IEnumerable
	{
		Result Clear();
		Result Add(IDrawerGeneration drawerGeneration);
		Result Remove(IDrawerGeneration drawerGeneration);
		Result LoadDrawerGenerationsForUser();
		Result GenerateDrawer(ref ICashieringSetup cashieringSetup, int drawerGenerationKey, DateTime generationDate);
	}

	public class DrawerGeneration : Component, IDrawerGeneration
	{
		private int m_iCashRegisterKey;
		private ICashRegister m_CashRegister;
		private Employee m_Cashier;

		public int DrawerGenerationKey { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime StopTime { get; set; }
		public decimal CashInAmount { get; set; }
		public decimal CashLimitAmt { get; set; }
		/// <summary>
		/// A new template is Open until set; LoadByKey replaces this with the stored letter.
		/// </summary>
		public CashDrawerStatus DrawerStatus { get; set; } = CashDrawerStatus.Open;
		public string DrawerType { get; set; }
		public string Description { get; set; }
		public string BatchStatus { get; set; }
		public bool IsAutoPost { get; set; }
		public string Source { get; set; }

		/// <summary>The template's register, loaded on first use.</summary>
		public ICashRegister CashRegister
		{
			get { return m_CashRegister ?? (m_CashRegister = Cashiering.CashRegister.ForKey(User, m_iCashRegisterKey)); }
			set { m_CashRegister = value; }
		}

		public Employee Cashier
		{
			get { return m_Cashier ?? (m_Cashier = new Employee(User.GetProvider(), null)); }
			set { m_Cashier = value; }
		}

		public Result LoadByKey()
		{
			Result result = Result.NoDataFound;
			DataRow row = User.GetProvider().Tables["DrawerGeneration"].Rows.Find(DrawerGenerationKey);
			if (row != null)
			{
				m_Cashier = new Employee(User.GetProvider(), row["Cashier"]);
				// The register key is kept and the cached register dropped, so the next read of
				// CashRegister loads the register for this row.
				m_iCashRegisterKey = CashieringData.Get<int>(row, "CashRegisterKey");
				m_CashRegister = null;
				StartTime = CashieringData.Get<DateTime>(row, "StartTime");
				StopTime = CashieringData.Get<DateTime>(row, "StopTime");
				CashInAmount = CashieringData.Get<decimal>(row, "CashInAmount");
				CashLimitAmt = CashieringData.Get<decimal>(row, "CashLimitAmt");
				// The stored letter's first character is cast back to the status, as for drawers.
				DrawerStatus = (CashDrawerStatus) ((string) row["DrawerStatus"])[0];
				DrawerType = CashieringData.Get<string>(row, "DrawerType");
				Description = CashieringData.Get<string>(row, "Description");
				BatchStatus = CashieringData.Get<string>(row, "BatchStatus");
				IsAutoPost = CashieringData.Get<bool>(row, "IsAutoPost");
				Source = CashieringData.Get<string>(row, "Source");
				result = Result.Success;
			}
			return result;
		}

		/// <summary>Saves the template for the user, under a new key when it has none.</summary>
		public Result UpdateDrawerGeneration()
		{
			Result result = Result.Success;
			if (DrawerGenerationKey == 0)
				DrawerGenerationKey = User.GetProvider().NewKey("DrawerGeneration");
			// User.UserID goes in as the second value, which is the column
			// LoadDrawerGenerationsForUser filters on; the order of the values must match the
			// table's columns.
			CashieringData.Write(User.GetProvider(), "DrawerGeneration", DrawerGenerationKey, User.UserID, Cashier.EmployeeID, CashRegister.CashRegisterKey,
				StartTime, StopTime, CashInAmount, CashLimitAmt, ((char) DrawerStatus).ToString(), DrawerType, Description, BatchStatus, IsAutoPost, Source);
			return result;
		}

		public Result DeleteDrawerGeneration()
		{
			Result result = Result.Success;
			// Delete does nothing when no row has the key, and the result is Success either way.
			CashieringData.Delete(User.GetProvider(), "DrawerGeneration", DrawerGenerationKey);
			return result;
		}
	}

	public class DrawerGenerationCollection : ComponentCollection, IDrawerGenerationCollection
	{
		public Result Add(IDrawerGeneration drawerGeneration)
		{
			List.Add(drawerGeneration);
			return Result.Success;
		}

		public Result Remove(IDrawerGeneration drawerGeneration)
		{
			List.Remove(drawerGeneration);
			return Result.Success;
		}

		public Result LoadDrawerGenerationsForUser()
		{
			Result result = Result.Success;
			// One template is built per matching row, and each is loaded again by its own key.
			foreach (DataRow row in User.GetProvider().Select(CashieringData.Operatives("DrawerGeneration.UserID", User.UserID)).Rows)
			{
				DrawerGeneration drawerGeneration = new DrawerGeneration { User = User, DrawerGenerationKey = (int) row[0] };
				// Each load's result is combined into the returned result, and the template is
				// added to the list even when its load fails.
				result += drawerGeneration.LoadByKey();
				List.Add(drawerGeneration);
			}
			return result;
		}

		/// <summary>Inserts a drawer copied from the template, on that date.</summary>
		public Result GenerateDrawer(ref ICashieringSetup cashieringSetup, int drawerGenerationKey, DateTime generationDate)
		{
			DrawerGeneration drawerGeneration = new DrawerGeneration { User = User, DrawerGenerationKey = drawerGenerationKey };
			Result result = drawerGeneration.LoadByKey();
			if (result.IsSuccess)
				result = new CashDrawer { User = User }.Add(drawerGeneration, generationDate);
			else
				result = new Result(3001, ResultSeverity.Error, "Drawer template " + drawerGenerationKey + " no longer exists.");
			return result;
		}
	}
}
