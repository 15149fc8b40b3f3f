<%@ Page Language="C#" AutoEventWireup="true" CodeFile="addRedeemManagementPayment.aspx.cs" Inherits="Redeem_addRedeemManagementPayment" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Redeem Payment</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><asp:Label ID="lbBackMainPage" runat="server" /></p>
        <p>Redeem Point <asp:TextBox ID="txtRedeemPoint" runat="server" /></p>
        <p>Payment Amount <asp:TextBox ID="txtRedeemPaymentAmount" runat="server" /></p>
        <p>Description <asp:TextBox ID="txtDescription" runat="server" /></p>
        <p>Status <asp:RadioButtonList ID="rdActivated" runat="server" RepeatDirection="Horizontal" /></p>
        <p>
            <asp:Button ID="btnAddData" runat="server" Text="Save" OnClick="btnAddData_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:LinkButton ID="linkShopLink" runat="server" Text="Shop Link" OnClick="linkShopLink_Click" />
        </p>
    </form>
</body>
</html>
