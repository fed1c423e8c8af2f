<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Inventory.SetupApplet.PartPopupWithStockLocation" %>
<w:SearchEdit id="SearchEdit" runat="server">
	Part number <w:EditBox id="ebPartNumber" runat="server" />
	Description <w:EditBox id="ebDescription" runat="server" />
	<w:Button id="btnSearch" runat="server" Action="Search" Text="Search" />
	<w:Button id="btnClear" runat="server" Action="Clear" Text="Clear" />
</w:SearchEdit>
<w:Grid id="sGrid" runat="server">
	<w:GridColumn id="gcPartNumber" runat="server" ColumnName="PRTNO" Bind="StockInformation.Part.PartNumber" Header="Part number" />
	<w:GridColumn id="gcDescription" runat="server" ColumnName="PRTDESC" Bind="StockInformation.Part.Description" Header="Description" />
	<w:GridColumn id="gcLocation" runat="server" ColumnName="STKLOC" Bind="StockInformation.StockLocation.LocationName" Header="Location" />
	<w:GridColumn id="gcStockArea" runat="server" ColumnName="STKAREA" Bind="StockInformation.StockArea.StockArea" Header="Stock area" />
</w:Grid>
<w:NavigationBar id="NavigationBar1" runat="server">
	<w:Button id="btnSelect" runat="server" Action="Select" Text="Select" />
	<w:Button id="btnClose" runat="server" Action="Close" Text="Close" />
</w:NavigationBar>
