<%@ Page Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:Grid id="gdJournal" ComponentID="DrawerTransactions" KeyColumn="gcTransactionNumber">
	<wx:GridColumn id="gcTransactionNumber" DataField="TransactionNumber" />
	<wx:GridColumn id="gcTransactionDateTime" DataField="TransactionDateTime" />
	<wx:GridColumn id="gcPaymentType" DataField="PaymentType" />
	<wx:GridColumn id="gcAmount" DataField="Amount" />
</wx:Grid>
<wx:Button id="btnClose" ClickRuleId="OnClose" />
