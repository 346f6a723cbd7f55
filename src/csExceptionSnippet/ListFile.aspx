<%@ Page Language="c#" Codebehind="ListFile.aspx.cs" AutoEventWireup="false" Inherits="csExceptionSnippet.WebForm1" %>
<html>
<body>
    <form id="Form1" method="post" enctype="multipart/form-data" runat="server">
        <input type="file" id="filUpload" runat="server">
        <asp:Button id="butUpload" runat="server" Text="Upload"></asp:Button>
        <asp:ListBox id="lstFiles" runat="server"></asp:ListBox>
        <asp:Literal id="litError" runat="server"></asp:Literal>
    </form>
</body>
</html>
