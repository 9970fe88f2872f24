<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="evsaBex/ApplicationFormView.aspx.cs" Inherits="evsaBex.ApplicationFormView" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <link id="changeColorScheme" runat="server" rel="stylesheet" />
    <title>Apprentice Trainee - Application</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="lblBennarHeading" runat="server" Text="Online Application for Engagement of Apprentice Trainees" /></h1>
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="Print" OnClientClick="window.print(); return false;" />
        <h2><asp:Label ID="lblHeading" runat="server" Text="Application Form - Advertisement No. AT/2023D" /></h2>
        <div id="CO" runat="server">
            <asp:Label ID="lblmsg" runat="server" />
        </div>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Image ID="Image2" runat="server" AlternateText="Logo" />
            <table>
                <tr><th>Enrollment No.</th><td><asp:Label ID="lblEnrollmentNumber" runat="server" /></td></tr>
                <tr><th>Date of Submission</th><td><asp:Label ID="lblDateOfSubmission" runat="server" /></td></tr>
                <tr><th>Apprenticeship Registration No.</th><td><asp:Label ID="lblExRegdNo" runat="server" /></td></tr>
                <tr><th>Post Applied</th><td><asp:Label ID="lblPostApplied" runat="server" /></td></tr>
                <tr><th>Proficiency in Hindi</th><td><asp:Label ID="lblProficiency" runat="server" /></td></tr>
                <tr><th>Seat Location</th><td><asp:Label ID="lblPostLocation" runat="server" /></td></tr>
                <tr><th>Name</th><td><asp:Label ID="lblFullName" runat="server" /></td></tr>
                <tr><th>Date of Birth</th><td><asp:Label ID="lblDOB" runat="server" /></td></tr>
                <tr><th>Age as on 01/12/2023</th><td><asp:Label ID="lblYear" runat="server" /> Years <asp:Label ID="lblMonth" runat="server" /> Months <asp:Label ID="lblDay" runat="server" /> Days</td></tr>
                <tr><th>Photo</th><td><asp:Image ID="ImgPhoto" runat="server" AlternateText="Photo" /></td></tr>
                <tr><th>Nationality</th><td><asp:Label ID="lblNationality" runat="server" /></td></tr>
                <tr><th>Gender</th><td><asp:Label ID="lblGender" runat="server" /></td></tr>
                <tr><th>Religion</th><td><asp:Label ID="lblReligion" runat="server" /></td></tr>
                <tr><th>Marital Status</th><td><asp:Label ID="lblMaritalStatus" runat="server" /></td></tr>
                <tr><th>Category</th><td><asp:Label ID="lblCaste" runat="server" /></td></tr>
                <tr><th>Guardian Name</th><td><asp:Label ID="lblGuardianName" runat="server" /></td></tr>
                <tr><th>Relationship</th><td><asp:Label ID="lblRelGuardian" runat="server" /></td></tr>
                <tr><th>Physically Challenged</th><td><asp:Label ID="lblPhCh" runat="server" /></td></tr>
                <tr><th>Disability</th><td><asp:Label ID="lblDisability" runat="server" /></td></tr>
                <tr><th>Telephone No.</th><td><asp:Label ID="lblPhoneNo" runat="server" /></td></tr>
                <tr><th>Mobile No.</th><td><asp:Label ID="lblMobileNo" runat="server" /></td></tr>
                <tr><th>E-mail ID</th><td><asp:Label ID="lblemailid" runat="server" /></td></tr>
            </table>
            <table>
                <tr><th></th><th>Correspondence Address</th><th>Permanent Address</th></tr>
                <tr><th>Address</th><td><asp:Label ID="lblAddressCorres" runat="server" /></td><td><asp:Label ID="lblAddressPerma" runat="server" /></td></tr>
                <tr><th>City</th><td><asp:Label ID="lblCityCorres" runat="server" /></td><td><asp:Label ID="lblCityPerma" runat="server" /></td></tr>
                <tr><th>District</th><td><asp:Label ID="lblDistrictCorres" runat="server" /></td><td><asp:Label ID="lblDistrictPerma" runat="server" /></td></tr>
                <tr><th>State/UT</th><td><asp:Label ID="lblStateCorres" runat="server" /></td><td><asp:Label ID="lblStatePerma" runat="server" /></td></tr>
                <tr><th>Pin Code</th><td><asp:Label ID="lblPincodeCorres" runat="server" /></td><td><asp:Label ID="lblPincodePerma" runat="server" /></td></tr>
            </table>
            <p>Studied within 10 km: <asp:Label ID="lblStudy" runat="server" /></p>
            <table>
                <tr><th>Qualification</th><th>Discipline/Trade</th><th>% of Marks</th><th>Year of Passing</th><th>University/Institute/Board</th></tr>
                <tr><td><asp:Label ID="lblQualHSLC" runat="server" Text="HSLC" /></td><td><asp:Label ID="lblQualDetailHSLC" runat="server" /></td><td><asp:Label ID="lblPercHSLC" runat="server" /></td><td><asp:Label ID="lblYrPassHSLC" runat="server" /></td><td><asp:Label ID="lblUnivHSLC" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblQualHSSLC" runat="server" Text="HSSLC" /></td><td><asp:Label ID="lblQualDetailHSSLC" runat="server" /></td><td><asp:Label ID="lblPercHSSLC" runat="server" /></td><td><asp:Label ID="lblYrPassHSSLC" runat="server" /></td><td><asp:Label ID="lblUnivHSSLC" runat="server" /></td></tr>
                <tr id="trITI" runat="server"><td><asp:Label ID="lblQualITI" runat="server" Text="ITI" /></td><td><asp:Label ID="lblQualDetailITI" runat="server" /></td><td><asp:Label ID="lblPercITI" runat="server" /></td><td><asp:Label ID="lblYrPassITI" runat="server" /></td><td><asp:Label ID="lblUnivITI" runat="server" /></td></tr>
                <tr id="trDegree" runat="server"><td><asp:Label ID="lblQualDegree" runat="server" Text="Essential Qualification" /></td><td><asp:Label ID="lblQualDetailDegree" runat="server" /></td><td><asp:Label ID="lblPercDegree" runat="server" /></td><td><asp:Label ID="lblYrPassDegree" runat="server" /></td><td><asp:Label ID="lblUnivDegree" runat="server" /></td></tr>
            </table>
            <table>
                <tr><th>Age Proof</th><td><asp:Label ID="lblAgeCertificate" runat="server" /></td></tr>
                <tr><th>Education Qualification Certificate</th><td><asp:Label ID="lblEducationalCertificate" runat="server" /></td></tr>
                <tr><th>Final Marksheet</th><td><asp:Label ID="lblMarksheet" runat="server" /></td></tr>
                <tr><th>Caste Certificate</th><td><asp:Label ID="lblCasteCertificate" runat="server" /></td></tr>
                <tr><th>Apprentice Registration Certificate</th><td><asp:Label ID="lblAppRegdCertificate" runat="server" /></td></tr>
                <tr><th>Address Proof</th><td><asp:Label ID="lblAddressProof" runat="server" /></td></tr>
            </table>
            <p>Signature: <asp:Image ID="ImgSig" runat="server" AlternateText="Signature" /></p>
            <p>Printed on <asp:Label ID="Label5" runat="server" /></p>
            <asp:GridView ID="gvAge" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvEducation" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvMarksheet" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvCaste" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvRegdCertificate" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvAddressProof" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </asp:Panel>
    </form>
</body>
</html>
