<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="evsaBex/AppForm_new.aspx.cs" Inherits="evsaBex.AppForm_new" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <link id="changeColorScheme" runat="server" rel="stylesheet" />
    <title id="titleId" runat="server">Apprentice Trainee - Online Application</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="lblBennarHeading" runat="server" Text="Online Application for Engagement of Apprentice Trainees" /></h1>
        <h2><asp:Label ID="lblHeading" runat="server" Text="Advertisement No. AT/2023D" /></h2>
        <div id="CO" runat="server">
            <div id="divlogin" runat="server">1. Sign In</div>
            <div id="divPerInfo" runat="server">2. Personal Details</div>
            <div id="divEduDetails" runat="server">3. Education Details</div>
            <div id="divDocsUpload" runat="server">4. Upload Documents</div>
        </div>
        <p>
            <asp:Button ID="btnNewUser" runat="server" Text="New User" OnClick="btnNewUser_Click" />
            <img id="idGif" runat="server" alt="New" />
        </p>
        <h3>Advertisement</h3>
        <asp:GridView ID="gvAdvertisement" runat="server" AutoGenerateColumns="false" ShowHeader="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <h3>Extension Notice</h3>
        <asp:GridView ID="gvAdvertisementExt" runat="server" AutoGenerateColumns="false" ShowHeader="false">
            <Columns>
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
