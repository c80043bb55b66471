<%@ Page Language="C#" %>
<%@ Register Assembly="FormatTextBox" Namespace="FormatTextBox" TagPrefix="ft" %>
<script runat="server">
    // Mono writes a multi-line text box's text after the writer's indent tabs, which a browser posts back
    protected override HtmlTextWriter CreateHtmlTextWriter(System.IO.TextWriter tw) {
        return new HtmlTextWriter(tw, string.Empty);
    }

    protected void btnShow_Click(object sender, EventArgs e) {
        lblUserName.Text = Server.HtmlEncode(FormatText1.UserName);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>FormatText example</title>
</head>
<body>
    <form id="form1" runat="server">
        <ft:FormatText ID="FormatText1" runat="server" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <p>You typed: <asp:Label ID="lblUserName" runat="server" /></p>
    </form>
</body>
</html>
