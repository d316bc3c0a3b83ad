<%@ Page Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox id="ebBusinessDate" FormatType="DateFormat" />
<wx:Button id="btnPreviousDay" ClickRuleId="OnPreviousDay" />
<wx:Button id="btnNextDay" ClickRuleId="OnNextDay" />
<wx:Button id="btnRefresh" ClickRuleId="OnRefresh" />
<wx:Button id="btnChangeRegister" ClickRuleId="OnChangeRegister" />
