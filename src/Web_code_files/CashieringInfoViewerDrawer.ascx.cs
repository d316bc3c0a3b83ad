/*
 * Code-behind for a user control whose only code is control field declarations and an empty load
 * handler. The markup supplies the layout and values, and nothing in this class sets any label's
 * text. When the control is built, ASP.NET assigns each protected field from the markup control
 * with the same ID. OnInit then runs InitializeComponent, which attaches Page_Load to the Load
 * event.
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
	/// <summary>
	/// Derives from UserControl, so it renders only inside a page that hosts it, not as a page of
	/// its own.
	/// </summary>
	public class CashieringInfoViewerDrawer: System.Web.UI.UserControl
	{
		/// <summary>
		/// TextTemplate and Label fields come in pairs. A field stays null if the markup has no
		/// control with that exact ID, so renaming one side without the other breaks the binding.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttDrawer;
		protected Welririx.UI.Web.Controls.TextTemplate ttCashier;
		protected Welririx.UI.Web.Controls.Label lblDrawer;
		protected Welririx.UI.Web.Controls.Label lblCashier;
		protected Welririx.UI.Web.Controls.TextTemplate ttStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttCash;
		protected Welririx.UI.Web.Controls.TextTemplate ttTotal;
		protected Welririx.UI.Web.Controls.TextTemplate ttRegister;
		protected Welririx.UI.Web.Controls.TextTemplate ttOther;
		protected Welririx.UI.Web.Controls.Label lblStatus;
		protected Welririx.UI.Web.Controls.Label lblCash;
		protected Welririx.UI.Web.Controls.Label lblOther;
		protected Welririx.UI.Web.Controls.Label lblTotal;
		protected Welririx.UI.Web.Controls.Label lblRegister;
		protected Welririx.UI.Web.Controls.TextTemplate ttDrawerNum;
		protected Welririx.UI.Web.Controls.TextTemplate ttCashierID;
		protected Welririx.UI.Web.Controls.TextTemplate ttStatusType;
		protected Welririx.UI.Web.Controls.TextTemplate ttCashAmount;
		protected Welririx.UI.Web.Controls.TextTemplate ttOtherAmount;
		protected Welririx.UI.Web.Controls.TextTemplate ttTotalAmount;
		protected Welririx.UI.Web.Controls.TextTemplate ttRegisterNum;
		protected Welririx.UI.Web.Controls.Label lblDrawerNum;
		protected Welririx.UI.Web.Controls.Label lblCashierID;
		protected Welririx.UI.Web.Controls.Label lblStatusType;
		protected Welririx.UI.Web.Controls.Label lblCashAmount;
		protected Welririx.UI.Web.Controls.Label lblOtherAmount;
		protected Welririx.UI.Web.Controls.Label lblTotalAmount;
		protected Welririx.UI.Web.Controls.Label lblRegisterNum;
		protected Welririx.UI.Web.Controls.TextTemplate ttChangeCashier;
		protected Welririx.UI.Web.Controls.TextTemplate ttChangeStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttAdjust;
		protected Welririx.UI.Web.Controls.TextTemplate ttDeposit;
		protected Welririx.UI.Web.Controls.Label lblChangeCashier;
		protected Welririx.UI.Web.Controls.Label lblChangeStatus;
		protected Welririx.UI.Web.Controls.Label lblCountOut;
		protected Welririx.UI.Web.Controls.Label lblAdjust;
		protected Welririx.UI.Web.Controls.Label lblDeposit;
		protected Welririx.UI.Web.Controls.TextTemplate ttPrintJournal;
		protected Welririx.UI.Web.Controls.Label lblPrintJournal;
		protected Welririx.UI.Web.Controls.TextTemplate ttDrawerCountOut;
		protected Welririx.UI.Web.Controls.GroupArea gbDrawer;
	
		/// <summary>
		/// Left empty, but still attached in InitializeComponent, so logic added here runs on every
		/// request, postbacks included.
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
			// InitializeComponent runs before base.OnInit, so the Load handler is attached during
			// Init, well before Load fires. Dropping the call means Page_Load never runs.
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
