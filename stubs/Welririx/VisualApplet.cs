// Stand-in for the maker's Welririx framework (Welririx.UI.Web): applets, their lifecycle and state,
// their views and control values, message boxes and child applets, run as the host runs them.
// Not the real framework.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Page = Welririx.UI.Web.Controls.Page;

namespace Welririx.UI.Web
{
	public class ViewContext
	{
		public User CurrentUser { get; set; }
		public string SourceID { get; set; }
		public Hashtable ControlValues { get; } = new Hashtable();
	}

	public abstract class VisualApplet
	{
		internal VisualApplet m_Parent;
		internal EventDelegate m_ReturnDelegate;
		private EventDelegate m_MessageBoxDelegate;
		private Hashtable m_hState = new Hashtable();

		public Page Page { get; private set; }
		public ComponentList CompList { get; private set; }
		public ViewContext VContext { get; private set; }
		public ViewContext Context { get { return VContext; } }
		public User CurrentUser { get { return VContext.CurrentUser; } }
		/// <summary>The open child applet, which is the current one until it closes.</summary>
		public VisualApplet Child { get; private set; }
		public VisualApplet Current { get { return Child == null ? this : Child.Current; } }
		protected virtual string PageUrl { get { return null; } }
		protected string PagePath { get { return "Cashiering"; } }

		#region Host
		/// <summary>Opens the applet as the host does: default values, its view, its state saved.</summary>
		public Result Start(User user, params object[] args)
		{
			VContext = new ViewContext { CurrentUser = user };
			CompList = new ComponentList(user);
			Result result = SetDefaultValues();
			result += args != null && args.Length > 0 ? ((ChildVisualApplet) this).InitView(args[0]) : InitView();
			SaveStateSettings(false);
			return result;
		}

		/// <summary>Runs a rule: the value is the handler's argument when it takes one, else the source id.</summary>
		public Result Fire(string rule, string value)
		{
			MethodInfo method = GetType().GetMethod(rule);
			ParameterInfo[] parameters = method.GetParameters();
			if (parameters.Length == 0)
				return RunEvent(value, () => (Result) method.Invoke(this, null));
			Type type = parameters[0].ParameterType;
			object argument = type != typeof(object[]) ? Convert.ChangeType(value, type) : value == null ? new object[0] : new object[] { value };
			return RunEvent(null, () => (Result) method.Invoke(this, new object[] { argument }));
		}

		public Result Click(string controlId)
		{
			Control control = FindControl(controlId);
			return Fire(control is Button ? ((Button) control).ClickRuleId : ((Label) control).InfoViewer, controlId);
		}

		public Result Answer(string button)
		{
			EventDelegate answer = m_MessageBoxDelegate;
			m_MessageBoxDelegate = null;
			return answer == null ? Result.Success : RunEvent(null, () => answer(button));
		}

		internal Result RunEvent(string sourceId, Func<Result> handler)
		{
			VContext.SourceID = sourceId;
			Result result = RetrieveStateSettings();
			result += handler();
			SaveStateSettings(false);
			return result;
		}

		internal Result Return(object[] values)
		{
			CleanUpStateSettings();
			Result result = Result.Success;
			if (m_Parent != null)
			{
				m_Parent.Child = null;
				if (m_ReturnDelegate != null)
					result = m_Parent.RunEvent(null, () => m_ReturnDelegate(values));
			}
			return result;
		}
		#endregion

		#region Lifecycle
		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		public virtual Result InitView()
		{
			return Result.Success;
		}

		protected virtual Result InitialLoad(string id)
		{
			return InitialLoad();
		}

		protected virtual Result InitialLoad()
		{
			return Result.Success;
		}

		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected virtual void CleanUpStateSettings()
		{
		}
		#endregion

		#region State and components
		protected object GetStateValue(string key)
		{
			return m_hState[key];
		}

		protected void SaveStateValue(string key, object value)
		{
			m_hState[key] = value;
		}

		protected void ClearStateValue(string key)
		{
			m_hState.Remove(key);
		}

		protected object NewComponent(string typeName, User user)
		{
			return ServerApplication.NewComponent(typeName, user);
		}

		protected object NewComponent(string typeName)
		{
			return ServerApplication.NewComponent(typeName, CurrentUser);
		}

		protected Result LoadLocalString(ref string value, string key, string[] values = null)
		{
			Assembly assembly = GetType().Assembly;
			value = new ResourceManager(assembly.GetName().Name + ".Strings", assembly).GetString(key);
			if (values != null)
				value = string.Format(value, values);
			return Result.Success;
		}
		#endregion

		#region Views
		protected Result SetViewPage(string url)
		{
			Page = (Page) LoadView(url, null);
			return InitialLoad(Path.GetFileNameWithoutExtension(url));
		}

		protected Result OpenModalWindow(string url, int width, int height, string title)
		{
			Result result = SetViewPage(url);
			Page.HeaderTitle = Page.HeaderTitle ?? title;
			return result;
		}

		/// <summary>Loads a user control under that id, in place of the one there.</summary>
		protected Result SwapView(string containerId, string url)
		{
			Control old = FindControl(containerId);
			if (old != null)
				old.Parent.Controls.Remove(old);
			Page.Controls.Add(LoadView(url, containerId));
			return InitialLoad(containerId);
		}

		/// <summary>Creates the directive's Inherits class, its wx: tags as nested controls, and raises Init and Load.</summary>
		private Control LoadView(string url, string id)
		{
			string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, url));
			Match directive = Regex.Match(text, @"<%@\s*\w+[^%]*Inherits=""([^""]+)""");
			Control root = (directive.Success ? ServerApplication.CreateByName(directive.Groups[1].Value) as Control : null)
				?? (url.EndsWith(".aspx") ? (Control) new Page() : new UserControl());
			root.ID = id;
			Stack open = new Stack();
			open.Push(root);
			foreach (Match tag in Regex.Matches(text, @"<(/?)wx:(\w+)((?:\s+\w+=""[^""]*"")*)\s*(/?)>"))
			{
				if (tag.Groups[1].Value == "/")
				{
					open.Pop();
					continue;
				}
				Control control = (Control) Activator.CreateInstance(typeof(Page).Assembly.GetType("Welririx.UI.Web.Controls." + tag.Groups[2].Value));
				foreach (Match attribute in Regex.Matches(tag.Groups[3].Value, @"(\w+)=""([^""]*)"""))
				{
					PropertyInfo property = control.GetType().GetProperty(attribute.Groups[1].Value, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
					string value = attribute.Groups[2].Value;
					property.SetValue(control, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, value) : Convert.ChangeType(value, property.PropertyType));
				}
				((Control) open.Peek()).Controls.Add(control);
				if (control is Grid)
					VContext.ControlValues[control.ID] = new GridState(control.ID, ((Grid) control).KeyColumn);
				if (tag.Groups[4].Value != "/")
					open.Push(control);
			}
			foreach (string handler in new string[] { "OnInit", "OnLoad" })
				typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(root, new object[] { EventArgs.Empty });
			return root;
		}

		/// <summary>Searches the whole view tree.</summary>
		public Control FindControl(string id)
		{
			return Page == null ? null : FindControl(Page, id);
		}

		private static Control FindControl(Control parent, string id)
		{
			foreach (Control control in parent.Controls)
			{
				Control found = control.ID == id ? control : FindControl(control, id);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>A control's posted value, converted by its control: a date box gives a DateTime, a currency box a decimal.</summary>
		protected object GetControlValue(string id)
		{
			object value = VContext.ControlValues[id];
			EditBox box = FindControl(id) as EditBox;
			if (box == null || box.FormatType == EditBox.TextFormats.NormalFormat)
				return value;
			bool empty = value == null || value.ToString() == "";
			if (box.FormatType == EditBox.TextFormats.DateFormat)
				return empty ? DateTime.MinValue : Convert.ToDateTime(value);
			return empty ? 0m : Convert.ToDecimal(value);
		}

		protected object GetControlValueContaining(string part)
		{
			foreach (string id in VContext.ControlValues.Keys)
			{
				if (id.Contains(part))
					return GetControlValue(id);
			}
			return GetControlValue(part);
		}

		protected Result SetControlValue(string id, object value)
		{
			VContext.ControlValues[id] = value;
			return Result.Success;
		}

		protected Result SetControlAttribute(string id, string attribute, object value)
		{
			Control control = FindControl(id);
			if (control != null)
				control.GetType().GetProperty(attribute).SetValue(control, value);
			return Result.Success;
		}

		protected Result SetValidationMessage(string id, string message)
		{
			return Page.AddCommand("Validation " + id + ": " + message);
		}
		#endregion

		#region Message boxes and child applets
		protected Result OpenMessageBox(string message)
		{
			return OpenMessageBox(message, CmdShowMessageBox.MessageBoxType.OKOnly, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, EventDelegate closed, CmdShowMessageBox.MessageBoxButton button)
		{
			return OpenMessageBox(message, type, button, "", closed);
		}

		protected Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, int width, int height, bool resizable, string title, EventDelegate closed)
		{
			return OpenMessageBox(message, type, CmdShowMessageBox.MessageBoxButton.OK, title, closed);
		}

		private Result OpenMessageBox(string message, CmdShowMessageBox.MessageBoxType type, CmdShowMessageBox.MessageBoxButton button, string title, EventDelegate closed)
		{
			m_MessageBoxDelegate = closed;
			return Page.AddCommand(new CmdShowMessageBox(message, type, button, title));
		}

		protected Result OpenErrorBox(Exception ex)
		{
			return OpenMessageBox(ex.Message);
		}

		/// <summary>Opens the child applet of that name; its CloseApplet calls the delegate with what it returns.</summary>
		protected Result CallChildApplet(string appletId, EventDelegate closed, params object[] args)
		{
			VisualApplet child = ServerApplication.CreateByName(appletId) as VisualApplet;
			if (child == null)
				return new Result(1, ResultSeverity.Error, "There is no applet " + appletId + ".");
			child.m_Parent = this;
			child.m_ReturnDelegate = closed;
			Child = child;
			return child.Start(CurrentUser, args);
		}
		#endregion
	}

	public abstract class ChildVisualApplet : VisualApplet
	{
		public virtual Result InitView(object value)
		{
			return InitView();
		}

		/// <summary>Ends the applet and hands the values to its parent's delegate; none on cancel.</summary>
		protected Result CloseApplet(params object[] values)
		{
			return Return(values);
		}
	}
}
