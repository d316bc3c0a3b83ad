/*
 * Code-behind for a user control made only of Label and TextTemplate field declarations plus a
 * group area; it reads and sets no values. ASP.NET assigns each field from the markup control
 * whose ID matches the field name. OnInit wires the empty Page_Load to Load through
 * InitializeComponent, then calls base.OnInit.
 */
using Welririx.UI.Web;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core.Business;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Systems;

namespace Welririx.Cashiering
{
	public class CashieringInfoViewerRegister: System.Web.UI.UserControl
	{
		/// <summary>
		/// Field names must match markup IDs exactly, including the default-style TextTemplate1 and
		/// TextTemplate4. Renaming either side leaves the field null.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate TextTemplate1;
		protected Welririx.UI.Web.Controls.TextTemplate ttAmount;
		protected Welririx.UI.Web.Controls.Label lblAmount;
		protected Welririx.UI.Web.Controls.Label lblGroup;
		protected Welririx.UI.Web.Controls.TextTemplate ttActiveDrawer;
		protected Welririx.UI.Web.Controls.TextTemplate ttPrimaryCashier;
		protected Welririx.UI.Web.Controls.Label lblActiveDrawer;
		protected Welririx.UI.Web.Controls.Label lblPrimaryCashier;
		protected Welririx.UI.Web.Controls.TextTemplate ttGroupID;
		protected Welririx.UI.Web.Controls.TextTemplate TextTemplate4;
		protected Welririx.UI.Web.Controls.TextTemplate ttAmountTotal;
		protected Welririx.UI.Web.Controls.TextTemplate ttActiveDrawerID;
		protected Welririx.UI.Web.Controls.TextTemplate ttPrimaryCashierID;
		protected Welririx.UI.Web.Controls.Label lblPrimareCashierID;
		protected Welririx.UI.Web.Controls.Label lblActiveDrawerID;
		protected Welririx.UI.Web.Controls.Label lblCountOut;
		protected Welririx.UI.Web.Controls.Label lblAmountTotal;
		protected Welririx.UI.Web.Controls.Label lblGroupID;
		protected Welririx.UI.Web.Controls.GroupArea gbRegister;
		protected Welririx.UI.Web.Controls.TextTemplate ttRegCountOut;
		protected Welririx.UI.Web.Controls.Label lblGenerateDrawer;
		
		/// <summary>
		/// Empty, but attached, so code placed here runs on the first load and on every postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{			
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Calling base.OnInit after InitializeComponent raises the Init event with the Load
			// handler already attached.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
