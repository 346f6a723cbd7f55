<%@ Page Language="c#" Codebehind="ErrorEvent.aspx.cs" AutoEventWireup="false" Inherits="csExceptionSnippet.ErrorEvent" %>
<html>
<body>
    <form id="Form1" method="post" runat="server">
        <asp:Literal id="litError" runat="server"></asp:Literal>
        <asp:Button id="butError" runat="server" Text="Throw Error"></asp:Button>
    </form>
</body>
</html>
