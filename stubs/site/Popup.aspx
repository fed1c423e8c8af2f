<%@ Page Language="C#" Inherits="Welririx.UI.Web.PopupPage" %>
<html>
<head><title>Popup</title></head>
<body><form id="form" runat="server"></form></body>
</html>
