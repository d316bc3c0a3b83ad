using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core.Business;
using Welririx.Core;
using Welririx.Core.AppServices;
using Welririx.Core.AppServices.ProcessManagement;
using Welririx.Core.Applets;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Systems;
using Welririx.UI.Web.Pages;
using Welririx.UI.Web.Applets;
using Welririx.Core.Response;
using Welririx.Common.DataSetup.FinancialData;


namespace Welririx.Cashiering
{
	/// <summary>
	/// Summary description for DrawerGenerationASPX.
	/// </summary>
	public class DrawerGenerationASPX : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Each field is bound by ASP.NET to the markup control with the same ID and stays null if
		/// no such control exists.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.Grid grdGenDrawer;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.EditBox ebGenDate;
		protected Welririx.UI.Web.Controls.TextTemplate txtGenerateDrawers;
		protected Welririx.UI.Web.Controls.Label lblGenerateDrawers;
		protected Welririx.UI.Web.Controls.Label lblProcessed;
		protected Welririx.UI.Web.Controls.Button btnRefresh;
		protected Welririx.UI.Web.Controls.Button button2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The title is set on every load, postbacks included.
			base.HeaderTitle = "Generate Drawers";
		}

		#region OnInit
		/// <summary>
		/// InitializeComponent must run before Load fires so that Page_Load is subscribed.
		/// base.OnInit then raises Init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
	}
}
