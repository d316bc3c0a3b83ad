/*
 * Code-behind for the drawer generation setup form. It declares the form's controls: group box,
 * edit boxes for the template fields, auto-post check box, cash limit box, navigation bar, labels,
 * text template and three buttons. Page_Load does nothing, so all behavior comes from the
 * InfoViewerPage base class and the applet driving the page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Cashiering;
using Welririx.Resources;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Welririx.Exceptions;

namespace Welririx.Cashiering
{
	public class DrawerGenerationSetup : InfoViewerPage
	{
		protected Welririx.UI.Web.Controls.GroupBox gbDrawerGenSetup;
		protected Welririx.UI.Web.Controls.EditBox ebCashier;
		protected Welririx.UI.Web.Controls.EditBox ebRegisterID;
		protected Welririx.UI.Web.Controls.EditBox ebStartTime;
		protected Welririx.UI.Web.Controls.EditBox ebStopTime;
		protected Welririx.UI.Web.Controls.EditBox ebAmount;
		protected Welririx.UI.Web.Controls.EditBox ebDrawerType;
		protected Welririx.UI.Web.Controls.EditBox ebBatchDesc;
		protected Welririx.UI.Web.Controls.EditBox ebBatchStatus;
		protected Welririx.UI.Web.Controls.EditBox ebSource;
		protected Welririx.UI.Web.Controls.CheckBox cbAutoPost;

		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.EditBox ebCashLimit;
        protected Welririx.UI.Web.Controls.NavigationBar nvbDrawerGenerationSetup;
        protected Welririx.UI.Web.Controls.TextTemplate txtDrawerInfo;
        protected Welririx.UI.Web.Controls.Label lblDrawerInfo;
        protected Welririx.UI.Web.Controls.Label lblComments;
        protected Welririx.UI.Web.Controls.Button button3;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the Load handler is attached before
		/// the base page's initialization.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
