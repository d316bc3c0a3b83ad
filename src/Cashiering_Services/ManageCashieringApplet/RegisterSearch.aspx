<%@ Page Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid id="gdRegisters" ComponentID="CashRegisters" KeyColumn="gcCashRegisterKey">
	<wx:GridColumn id="gcCashRegisterKey" DataField="CashRegisterKey" />
	<wx:GridColumn id="gcRegisterID" DataField="RegisterID" />
	<wx:GridColumn id="gcRegisterGroup" DataField="RegisterGroupSetupKey.RegisterGroup" />
</wx:Grid>
<wx:Button id="btnOK" ClickRuleId="OnOK" />
<wx:Button id="btnCancel" ClickRuleId="OnCancel" />
