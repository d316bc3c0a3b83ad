<%@ Page Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox id="ebAmount" FormatType="CurrencyFormat" />
<wx:Button id="btnOK" ClickRuleId="OnOK" />
<wx:Button id="btnCancel" ClickRuleId="OnCancel" />
