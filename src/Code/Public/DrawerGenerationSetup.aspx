<%@ Page Language="C#" Inherits="Welririx.Cashiering.DrawerGenerationSetup" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupBox id="gbDrawerGenSetup">
	<wx:EditBox id="ebCashier" />
	<wx:EditBox id="ebRegisterID" />
	<wx:EditBox id="ebStartTime" FormatType="DateFormat" />
	<wx:EditBox id="ebStopTime" FormatType="DateFormat" />
	<wx:EditBox id="ebAmount" FormatType="CurrencyFormat" />
	<wx:EditBox id="ebCashLimit" FormatType="CurrencyFormat" />
	<wx:EditBox id="ebDrawerType" />
	<wx:EditBox id="ebBatchDesc" />
	<wx:EditBox id="ebBatchStatus" />
	<wx:EditBox id="ebSource" />
	<wx:CheckBox id="cbAutoPost" />
</wx:GroupBox>
<wx:Button id="button1" ClickRuleId="OnOK" />
<wx:Button id="button2" ClickRuleId="OnCancel" />
