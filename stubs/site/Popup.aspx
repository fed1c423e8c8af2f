<%@ Page Language="C#" Inherits="Welririx.UI.Web.PopupPage" %>
<%-- Stand-in for the host's page: opens the popup that its URL names (see PopupPage in stubs/PopupPage.cs). --%>
<html>
<head><title>Popup</title></head>
<body><form id="form" runat="server"></form></body>
</html>
