using System;
using System.Collections;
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
}
