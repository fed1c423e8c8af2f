<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Inventory.SetupApplet.StockAreaSearchPopup" %>
<w:SearchGridLayout id="SearchGridLayout1" runat="server">
	Stock area <w:EditBox id="ebPartNumber" runat="server" />
	Description <w:EditBox id="ebDescription" runat="server" />
	<w:Button id="Button1" runat="server" Action="Search" Text="Search" />
	<w:Button id="Button2" runat="server" Action="Clear" Text="Clear" />
	<w:Grid id="sGrid" runat="server">
		<w:GridColumn id="gcStockAreaKey" runat="server" ColumnName="STKAREAKEY" Bind="StockArea.StockAreaKey" Header="Key" />
		<w:GridColumn id="gcStockArea" runat="server" ColumnName="STKAREA" Bind="StockArea.StockArea" Header="Stock area" />
		<w:GridColumn id="gcDescription" runat="server" ColumnName="STKAREADESC" Bind="StockArea.Description" Header="Description" />
	</w:Grid>
</w:SearchGridLayout>
<w:NavigationBar id="NavigationBar1" runat="server">
	<w:Button id="Button3" runat="server" Action="Select" Text="Select" />
	<w:Button id="Button4" runat="server" Action="Close" Text="Close" />
	<w:Button id="Button5" runat="server" Action="Select" Text="OK" />
</w:NavigationBar>
