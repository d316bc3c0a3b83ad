/*
 * Code-behind for a user control that declares an edit box, a grid with its columns, a button and
 * a group area, and has no logic of its own. ASP.NET fills each protected field from the markup
 * control with the same ID. OnInit attaches the empty Page_Load to the Load event through
 * InitializeComponent before calling base.OnInit.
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
	public class CashieringInfoViewerGenerateDrawers: System.Web.UI.UserControl
	{
	
		#region UI Control Declarations

		protected Welririx.UI.Web.Controls.EditBox ebGenDate;
		protected Welririx.UI.Web.Controls.GridColumn gcCashier;
		protected Welririx.UI.Web.Controls.GridColumn gcRegisterID;
		protected Welririx.UI.Web.Controls.GridColumn gcStartTime;
		protected Welririx.UI.Web.Controls.GridColumn gcStopTime;
		protected Welririx.UI.Web.Controls.GridColumn gcCashInAmount;
		protected Welririx.UI.Web.Controls.GridColumn gcDrawerStatus;		
		/// <summary>
		/// Each GridColumn field is assigned on its own, apart from the grid. A column declared
		/// here but missing from the markup stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid grdGenDrawer;
		/// <summary>
		/// This class attaches no click handler to btnGenerate; InitializeComponent wires only
		/// Load.
		/// </summary>
		protected Welririx.UI.Web.Controls.Button btnGenerate;
		protected Welririx.UI.Web.Controls.GridColumn gcGenKey;
		protected Welririx.UI.Web.Controls.GridColumn gcDrawerType;
		protected Welririx.UI.Web.Controls.GridColumn gcBatchDesc;
		protected Welririx.UI.Web.Controls.GridColumn gcPostBatch;
		protected Welririx.UI.Web.Controls.GridColumn gcSource;
		protected Welririx.UI.Web.Controls.GridColumn gcAddCashDrawer;
		protected Welririx.UI.Web.Controls.GroupArea gbGenerateDrawers;
		#endregion
	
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
