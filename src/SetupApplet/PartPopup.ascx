<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.Inventory.SetupApplet.PartPopup" %>
<w:SearchEdit id="SearchEdit" runat="server">
	Part number <w:EditBox id="ebPartNumber" runat="server" />
	Description <w:EditBox id="ebDescription" runat="server" />
	Classification <w:EditBox id="ebPartClassification" runat="server" />
	Subclass <w:EditBox id="ebSubClass" runat="server" />
	<w:Button id="btnSearch" runat="server" Action="Search" Text="Search" />
	<w:Button id="btnClear" runat="server" Action="Clear" Text="Clear" />
</w:SearchEdit>
<w:Grid id="sGrid" runat="server">
	<w:GridColumn id="gcPartNumber" runat="server" ColumnName="PRTNO" Bind="PartCatalog.PartNumber" Header="Part number" />
	<w:GridColumn id="gcDescription" runat="server" ColumnName="PRTDESC" Bind="PartCatalog.Description" Header="Description" />
	<w:GridColumn id="gcClassification" runat="server" ColumnName="PRTCLASS" Bind="PartCatalog.PartClassification" Header="Classification" />
	<w:GridColumn id="gcSubClass" runat="server" ColumnName="PRTSUBCLASS" Bind="PartCatalog.SubClass" Header="Subclass" />
</w:Grid>
<w:NavigationBar id="NavigationBar1" runat="server">
	<w:Button id="btnSelect" runat="server" Action="Select" Text="Select" />
	<w:Button id="btnClose" runat="server" Action="Close" Text="Close" />
</w:NavigationBar>
