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
	/// <summary>
	/// Holder control for a tab pane and a group box. ASP.NET binds both by ID, and no code here
	/// sets them.
	/// </summary>
	public class CashieringInfoViewerSwap: System.Web.UI.UserControl
	{
	
		#region UI Control Declaration
		protected Welririx.UI.Web.Controls.TabPane tpInfoView;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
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
