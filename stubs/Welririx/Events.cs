// Stand-in for the maker's Welririx framework (Welririx.UI.Web.Events): the event delegate and
// the commands a page sends to the browser, which the example shell prints. Not the real framework.
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] args);

	public class CmdShowMessageBox
	{
		public enum MessageBoxType
		{
			OKOnly,
			YesNo,
			Warning
		}

		public enum MessageBoxButton
		{
			OK,
			YesNo,
			Yes,
			No,
			Continue
		}

		private string m_sText;

		public CmdShowMessageBox(string message, MessageBoxType type, MessageBoxButton button, string title)
		{
			m_sText = "MessageBox " + type + " [" + button + "] " + title + ": " + message;
		}

		public override string ToString()
		{
			return m_sText;
		}
	}

	public class CmdUpdateRecordSuccess
	{
		public override string ToString()
		{
			return "UpdateRecordSuccess";
		}
	}

	public class CmdSetControlValue
	{
		private string m_sText;

		public CmdSetControlValue(string controlId, object value)
		{
			m_sText = "SetControlValue " + controlId + " = " + value;
		}

		public override string ToString()
		{
			return m_sText;
		}
	}
}
