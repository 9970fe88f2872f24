<%@ Page Language="C#" MasterPageFile="~/webmaster.master" AutoEventWireup="true" CodeBehind="ApprenticeTrainee/EnrollmentNoEntry.aspx.cs" Inherits="ApprenticeTrainee.EnrollmentNoEntry" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>View Application</h3>
    <p>Enrollment No.: <asp:TextBox ID="txtEnrollmentNo" runat="server" MaxLength="9" /></p>
    <p><asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" /></p>
</asp:Content>
