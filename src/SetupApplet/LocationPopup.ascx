<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.Inventory.SetupApplet.LocationPopup" %>
<w:Button id="btnSearch" runat="server" Action="Search" Text="Search" />
<w:Grid id="sGrid" runat="server">
	<w:GridColumn id="gcLocationKey" runat="server" ColumnName="STKLOCKEY" Bind="StockLocation.LocationKey" Header="Key" />
	<w:GridColumn id="gcLocationName" runat="server" ColumnName="STKLOC" Bind="StockLocation.LocationName" Header="Location" />
</w:Grid>
<w:NavigationBar id="NavigationBar1" runat="server">
	<w:Button id="btnSelect" runat="server" Action="Select" Text="Select" />
	<w:Button id="btnClose" runat="server" Action="Close" Text="Close" />
</w:NavigationBar>
