<%@ Page Language="C#" Inherits="Welririx.Cashiering.CleanUpPendingTrans" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox id="ebFromDate" FormatType="DateFormat" />
<wx:EditBox id="ebToDate" FormatType="DateFormat" />
<wx:Grid id="gdPaymentDist" ComponentID="DrawerTransactions" KeyColumn="gcTransNum">
	<wx:GridColumn id="gcTransNum" DataField="TransactionNumber" />
	<wx:GridColumn id="gcRegID" DataField="CashRegister.RegisterID" />
	<wx:GridColumn id="gcTransDate" DataField="TransactionDateTime" />
	<wx:GridColumn id="gcAmount" DataField="Amount" />
</wx:Grid>
<wx:Button id="btnSearch" ClickRuleId="OnSearchClicked" />
<wx:Button id="btnClear" ClickRuleId="OnClear" />
<wx:Button id="btnCleanUp" ClickRuleId="OnCleanUpClicked" />
