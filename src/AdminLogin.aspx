<%@ Page Language="C#" MasterPageFile="~/webmaster.master" AutoEventWireup="true" CodeBehind="ApprenticeTrainee/AdminLogin.aspx.cs" Inherits="ApprenticeTrainee.AdminLogin" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Admin Login</h3>
    <p>E-mail ID: <asp:TextBox ID="txtEmail" runat="server" MaxLength="50" /></p>
    <p>Mobile No.: <asp:TextBox ID="txtMobile" runat="server" MaxLength="10" /></p>
    <p>
        <asp:Button ID="btnSendOTP" runat="server" Text="Send OTP" OnClick="btnSendOTP_Click" />
        <asp:Button ID="btnResendOTP" runat="server" Text="Resend OTP" Visible="false" OnClick="btnResendOTP_Click" />
    </p>
    <p>OTP: <asp:TextBox ID="txtOTP" runat="server" MaxLength="6" /></p>
    <p><asp:Image ID="Image1" runat="server" ImageUrl="MathCaptcha.ashx" AlternateText="Captcha" /></p>
    <p>Captcha: <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="3" /></p>
    <p><asp:Button ID="btnProceed" runat="server" Text="Proceed" OnClick="btnProceed_Click" /></p>
    <asp:Label ID="lblmsg" runat="server" />
</asp:Content>
