<%@ Page Language="C#" AutoEventWireup="true" Inherits="TestFormatApp._Default" %>
<%@ Register Assembly="FormatBox" Namespace="FormatBox" TagPrefix="fb" %>
<%@ Register Assembly="CrystalDecisions" Namespace="CrystalDecisions.Web" TagPrefix="CR" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Employee Details</title>
</head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr>
                <td><asp:Label ID="Label1" runat="server" Text="First name :" /></td>
                <td><asp:TextBox ID="txtFirstname" runat="server" /> <asp:Label ID="lblID" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Last name :" /></td>
                <td><asp:TextBox ID="txtlastname" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label3" runat="server" Text="Post :" /></td>
                <td>
                    <asp:DropDownList ID="ddlpost" runat="server">
                        <asp:ListItem>Developer</asp:ListItem>
                        <asp:ListItem>Tester</asp:ListItem>
                        <asp:ListItem>Manager</asp:ListItem>
                    </asp:DropDownList>
                </td>
            </tr>
            <tr>
                <td><asp:Label ID="Label4" runat="server" Text="Description :" /></td>
                <td><fb:FormatTextControl ID="FormatTextControlDesc" runat="server" /></td>
            </tr>
            <tr>
                <td></td>
                <td>
                    <asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAdd_Click" />
                    <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                </td>
            </tr>
        </table>
        <asp:GridView ID="grvEmployeeDetails" runat="server" AutoGenerateColumns="False" DataKeyNames="ID"
            OnRowUpdating="grvEmployeeDetails_RowUpdating">
            <Columns>
                <asp:TemplateField HeaderText="First name">
                    <ItemTemplate><asp:Label ID="lblFirstname" runat="server" Text='<%# Eval("Firstname") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Last name">
                    <ItemTemplate><asp:Label ID="lbllastname" runat="server" Text='<%# Eval("Lastname") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Post">
                    <ItemTemplate><asp:Label ID="lblpost" runat="server" Text='<%# Eval("post") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Description">
                    <ItemTemplate><asp:Label ID="lbldesc" runat="server" Text='<%# Eval("Description") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField>
                    <ItemTemplate><asp:Button ID="btnSelect" runat="server" CommandName="Update" Text="Select" /></ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" />
    </form>
</body>
</html>
