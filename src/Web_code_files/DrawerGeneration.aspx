<%@ Page Language="C#" Inherits="Welririx.Cashiering.DrawerGenerationASPX" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:EditBox id="ebGenDate" FormatType="DateFormat" />
<wx:Grid id="grdGenDrawer" ComponentID="DrawerGenerationCollection" KeyColumn="gcGenKey">
	<wx:GridColumn id="gcGenKey" DataField="DrawerGenerationKey" />
	<wx:GridColumn id="gcCashier" DataField="Cashier.Name" />
	<wx:GridColumn id="gcRegisterID" DataField="CashRegister.RegisterID" />
	<wx:GridColumn id="gcStartTime" DataField="StartTime" />
	<wx:GridColumn id="gcStopTime" DataField="StopTime" />
	<wx:GridColumn id="gcCashInAmount" DataField="CashInAmount" />
	<wx:GridColumn id="gcDrawerStatus" DataField="DrawerStatus" />
	<wx:GridColumn id="gcDrawerType" DataField="DrawerType" />
	<wx:GridColumn id="gcBatchDesc" DataField="Description" />
	<wx:GridColumn id="gcPostBatch" DataField="IsAutoPost" />
	<wx:GridColumn id="gcSource" DataField="Source" />
</wx:Grid>
<wx:Label id="lblProcessed" />
<wx:Button id="button1" ClickRuleId="OnGenerate" />
<wx:Button id="btnRefresh" ClickRuleId="OnRefresh" />
<wx:Button id="button2" ClickRuleId="OnAddGridRows" />
<wx:Button id="btnDelete" ClickRuleId="OnDeleteGridRow" />
