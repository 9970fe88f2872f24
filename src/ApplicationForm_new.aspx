<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ApplicationForm_new.aspx.cs" Inherits="ApplicationForm_new" %>
<%@ Register TagPrefix="at" Namespace="ApprenticeTrainee" Assembly="ApprenticeTrainee" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <link id="changeColorScheme" runat="server" rel="stylesheet" />
    <title id="titleId" runat="server">Apprentice Trainee - Application Form</title>
</head>
<body>
    <form id="form1" runat="server">
        <at:PageScriptManager ID="ScriptManager1" runat="server" />
        <h1><asp:Label ID="lblBennarHeading" runat="server" Text="Online Application for Engagement of Apprentice Trainees" /></h1>
        <h2><asp:Label ID="lblHeading" runat="server" Text="Advertisement No. AT/2023D" /></h2>
        <div id="CO" runat="server">
            <div id="divlogin" runat="server"><asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" /></div>
            <div id="divsignin" runat="server"><asp:Button ID="btnSignin" runat="server" Text="Sign In" OnClick="btnSignin_Click" /></div>
            <div id="divPerInfo" runat="server"><asp:Button ID="btnPerInfo" runat="server" Text="Personal Details" OnClick="btnPerInfo_Click" /></div>
            <div id="divEduDetails" runat="server"><asp:Button ID="btnEduDetails" runat="server" Text="Education Details" OnClick="btnEduDetails_Click" /></div>
            <div id="divDocsUpload" runat="server"><asp:Button ID="btnDocUpload" runat="server" Text="Upload Documents" OnClick="btnDocUpload_Click" /></div>
        </div>
        <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
            <asp:View ID="View1" runat="server">
                <h3>Sign In</h3>
                <p>E-mail ID: <asp:TextBox ID="txtEmail" runat="server" MaxLength="50" /></p>
                <p>Mobile No.: <asp:TextBox ID="txtMobile" runat="server" MaxLength="10" /></p>
                <p>
                    <asp:Button ID="btnSendOTP" runat="server" Text="Send OTP" OnClick="btnSendOTP_Click" />
                    <asp:Button ID="btnResendOTP" runat="server" Text="Resend OTP" OnClick="btnResendOTP_Click" />
                </p>
                <p>OTP: <asp:TextBox ID="txtOTP" runat="server" MaxLength="6" /></p>
                <p><asp:Image ID="Image1" runat="server" ImageUrl="MathCaptcha.ashx" AlternateText="Captcha" /></p>
                <p>Captcha: <asp:TextBox ID="txtCaptcha" runat="server" MaxLength="3" /></p>
                <p>
                    <asp:Button ID="btnProceed" runat="server" Text="Proceed" OnClick="btnProceed_Click" />
                    <asp:Button ID="btnExistingUser" runat="server" Text="Existing User" OnClick="btnExistingUser_Click" />
                    <asp:Button ID="btnNewUser" runat="server" Text="New User" OnClick="btnNewUser_Click" />
                </p>
                <asp:Label ID="lblmsg" runat="server" />
            </asp:View>
            <asp:View ID="View5" runat="server">
                <h3>Home</h3>
                <p>Registration No.: <asp:TextBox ID="txtRegNo" runat="server" ReadOnly="true" /></p>
                <p>Enrollment No.: <asp:TextBox ID="txtEnrNo" runat="server" ReadOnly="true" /></p>
                <p>Applicant Name: <asp:TextBox ID="txtAppName" runat="server" ReadOnly="true" /></p>
                <p>Application Status: <asp:TextBox ID="txtAppStatus1" runat="server" ReadOnly="true" /></p>
                <asp:Button ID="btnProc" runat="server" Text="Proceed" OnClick="btnProc_Click" />
            </asp:View>
            <asp:View ID="View2" runat="server">
                <h3>Personal Details</h3>
                <p>Enrollment No.: <asp:TextBox ID="txtEnrollmentnodisplay" runat="server" ReadOnly="true" /> <asp:Label ID="lblenrno" runat="server" /></p>
                <p>Date of Submission: <asp:TextBox ID="txtDateofSubmission" runat="server" ReadOnly="true" /></p>
                <p>Application Status: <asp:TextBox ID="txtAppStatus" runat="server" ReadOnly="true" /></p>
                <p>Apprenticeship Registration No.: <asp:TextBox ID="txtExhRegNo" runat="server" MaxLength="50" /></p>
                <p>Post Applied: <asp:DropDownList ID="ddlPostApplied" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlPostApplied_SelectedIndexChanged" /></p>
                <p>Applied Seat Location: <asp:DropDownList ID="ddlAppliedSeatLocation" runat="server" /></p>
                <div id="divProficiency" runat="server">
                    Proficiency in reading/typing/translation of Hindi language:
                    <asp:DropDownList ID="ddlProficiencyHindi" runat="server">
                        <asp:ListItem Value="">--Select--</asp:ListItem>
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:DropDownList>
                </div>
                <p>
                    First Name: <asp:TextBox ID="txtFirstName" runat="server" MaxLength="50" />
                    Middle Name: <asp:TextBox ID="txtMiddleName" runat="server" MaxLength="50" />
                    Last Name: <asp:TextBox ID="txtLastName" runat="server" MaxLength="50" />
                </p>
                <p>
                    Date of Birth:
                    <asp:DropDownList ID="ddlDD" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GetAgeInYearMonth">
                        <asp:ListItem>Select</asp:ListItem>
                        <asp:ListItem Value="1">01</asp:ListItem>
                        <asp:ListItem Value="2">02</asp:ListItem>
                        <asp:ListItem Value="3">03</asp:ListItem>
                        <asp:ListItem Value="4">04</asp:ListItem>
                        <asp:ListItem Value="5">05</asp:ListItem>
                        <asp:ListItem Value="6">06</asp:ListItem>
                        <asp:ListItem Value="7">07</asp:ListItem>
                        <asp:ListItem Value="8">08</asp:ListItem>
                        <asp:ListItem Value="9">09</asp:ListItem>
                        <asp:ListItem Value="10">10</asp:ListItem>
                        <asp:ListItem Value="11">11</asp:ListItem>
                        <asp:ListItem Value="12">12</asp:ListItem>
                        <asp:ListItem Value="13">13</asp:ListItem>
                        <asp:ListItem Value="14">14</asp:ListItem>
                        <asp:ListItem Value="15">15</asp:ListItem>
                        <asp:ListItem Value="16">16</asp:ListItem>
                        <asp:ListItem Value="17">17</asp:ListItem>
                        <asp:ListItem Value="18">18</asp:ListItem>
                        <asp:ListItem Value="19">19</asp:ListItem>
                        <asp:ListItem Value="20">20</asp:ListItem>
                        <asp:ListItem Value="21">21</asp:ListItem>
                        <asp:ListItem Value="22">22</asp:ListItem>
                        <asp:ListItem Value="23">23</asp:ListItem>
                        <asp:ListItem Value="24">24</asp:ListItem>
                        <asp:ListItem Value="25">25</asp:ListItem>
                        <asp:ListItem Value="26">26</asp:ListItem>
                        <asp:ListItem Value="27">27</asp:ListItem>
                        <asp:ListItem Value="28">28</asp:ListItem>
                        <asp:ListItem Value="29">29</asp:ListItem>
                        <asp:ListItem Value="30">30</asp:ListItem>
                        <asp:ListItem Value="31">31</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlMM" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GetAgeInYearMonth">
                        <asp:ListItem>Select</asp:ListItem>
                        <asp:ListItem Value="1">January</asp:ListItem>
                        <asp:ListItem Value="2">February</asp:ListItem>
                        <asp:ListItem Value="3">March</asp:ListItem>
                        <asp:ListItem Value="4">April</asp:ListItem>
                        <asp:ListItem Value="5">May</asp:ListItem>
                        <asp:ListItem Value="6">June</asp:ListItem>
                        <asp:ListItem Value="7">July</asp:ListItem>
                        <asp:ListItem Value="8">August</asp:ListItem>
                        <asp:ListItem Value="9">September</asp:ListItem>
                        <asp:ListItem Value="10">October</asp:ListItem>
                        <asp:ListItem Value="11">November</asp:ListItem>
                        <asp:ListItem Value="12">December</asp:ListItem>
                    </asp:DropDownList>
                    <asp:DropDownList ID="ddlYYYY" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GetAgeInYearMonth">
                        <asp:ListItem>Select</asp:ListItem>
                        <asp:ListItem>1965</asp:ListItem>
                        <asp:ListItem>1966</asp:ListItem>
                        <asp:ListItem>1967</asp:ListItem>
                        <asp:ListItem>1968</asp:ListItem>
                        <asp:ListItem>1969</asp:ListItem>
                        <asp:ListItem>1970</asp:ListItem>
                        <asp:ListItem>1971</asp:ListItem>
                        <asp:ListItem>1972</asp:ListItem>
                        <asp:ListItem>1973</asp:ListItem>
                        <asp:ListItem>1974</asp:ListItem>
                        <asp:ListItem>1975</asp:ListItem>
                        <asp:ListItem>1976</asp:ListItem>
                        <asp:ListItem>1977</asp:ListItem>
                        <asp:ListItem>1978</asp:ListItem>
                        <asp:ListItem>1979</asp:ListItem>
                        <asp:ListItem>1980</asp:ListItem>
                        <asp:ListItem>1981</asp:ListItem>
                        <asp:ListItem>1982</asp:ListItem>
                        <asp:ListItem>1983</asp:ListItem>
                        <asp:ListItem>1984</asp:ListItem>
                        <asp:ListItem>1985</asp:ListItem>
                        <asp:ListItem>1986</asp:ListItem>
                        <asp:ListItem>1987</asp:ListItem>
                        <asp:ListItem>1988</asp:ListItem>
                        <asp:ListItem>1989</asp:ListItem>
                        <asp:ListItem>1990</asp:ListItem>
                        <asp:ListItem>1991</asp:ListItem>
                        <asp:ListItem>1992</asp:ListItem>
                        <asp:ListItem>1993</asp:ListItem>
                        <asp:ListItem>1994</asp:ListItem>
                        <asp:ListItem>1995</asp:ListItem>
                        <asp:ListItem>1996</asp:ListItem>
                        <asp:ListItem>1997</asp:ListItem>
                        <asp:ListItem>1998</asp:ListItem>
                        <asp:ListItem>1999</asp:ListItem>
                        <asp:ListItem>2000</asp:ListItem>
                        <asp:ListItem>2001</asp:ListItem>
                        <asp:ListItem>2002</asp:ListItem>
                        <asp:ListItem>2003</asp:ListItem>
                        <asp:ListItem>2004</asp:ListItem>
                        <asp:ListItem>2005</asp:ListItem>
                        <asp:ListItem>2006</asp:ListItem>
                        <asp:ListItem>2007</asp:ListItem>
                        <asp:ListItem>2008</asp:ListItem>
                        <asp:ListItem>2009</asp:ListItem>
                        <asp:ListItem>2010</asp:ListItem>
                    </asp:DropDownList>
                    <asp:Label ID="lblErrMsg" runat="server" />
                    <asp:Label ID="lblDoB" runat="server" />
                </p>
                <p>
                    Age as on 01/12/2023: <asp:Label ID="lblYears" runat="server" /> <asp:Label ID="lblMonths" runat="server" /> <asp:Label ID="lblDays" runat="server" />
                    <asp:TextBox ID="txtyears" runat="server" Visible="false" />
                    <asp:TextBox ID="txtmonths" runat="server" Visible="false" />
                    <asp:TextBox ID="txtdays" runat="server" Visible="false" />
                </p>
                <p>Nationality: <asp:TextBox ID="lblNationality" runat="server" Text="Indian" ReadOnly="true" /></p>
                <p>
                    Gender:
                    <asp:RadioButtonList ID="rbGender" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbGender_SelectedIndexChanged">
                        <asp:ListItem>Male</asp:ListItem>
                        <asp:ListItem>Female</asp:ListItem>
                        <asp:ListItem>Other</asp:ListItem>
                    </asp:RadioButtonList>
                </p>
                <p>
                    Religion:
                    <asp:DropDownList ID="ddlReligion" runat="server">
                        <asp:ListItem>-Select-</asp:ListItem>
                        <asp:ListItem>Hindu</asp:ListItem>
                        <asp:ListItem>Muslim</asp:ListItem>
                        <asp:ListItem>Christian</asp:ListItem>
                        <asp:ListItem>Sikh</asp:ListItem>
                        <asp:ListItem>Buddhist</asp:ListItem>
                        <asp:ListItem>Jain</asp:ListItem>
                        <asp:ListItem>Other</asp:ListItem>
                    </asp:DropDownList>
                </p>
                <p>Marital Status: <asp:DropDownList ID="ddlmaritalstatus" runat="server" /></p>
                <p>Category: <asp:DropDownList ID="ddlcategory" runat="server" /></p>
                <p>
                    Guardian Name: <asp:TextBox ID="txtGuardianName" runat="server" MaxLength="50" />
                    Relationship: <asp:DropDownList ID="ddlrelationship" runat="server" />
                </p>
                <p>
                    Physically Challenged:
                    <asp:RadioButtonList ID="rbPhysicallychallenged" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbPhysicallychallenged_SelectedIndexChanged">
                        <asp:ListItem Value="YES">Yes</asp:ListItem>
                        <asp:ListItem Value="NO">No</asp:ListItem>
                    </asp:RadioButtonList>
                    Disability:
                    <asp:DropDownList ID="ddlphydisability" runat="server" Enabled="false">
                        <asp:ListItem>-Select-</asp:ListItem>
                    </asp:DropDownList>
                    <asp:CompareValidator ID="cvphydisability" runat="server" ControlToValidate="ddlphydisability" ValueToCompare="-Select-" Operator="NotEqual" ErrorMessage="Select Disability" Enabled="false" />
                </p>
                <h4>Correspondence Address</h4>
                <p>
                    <asp:TextBox ID="txtAddressCorres1" runat="server" MaxLength="50" />
                    <asp:TextBox ID="txtAddressCorres2" runat="server" MaxLength="50" />
                    <asp:TextBox ID="txtAddressCorres3" runat="server" MaxLength="50" />
                </p>
                <p>
                    City: <asp:TextBox ID="txtAddressCorresCity" runat="server" MaxLength="50" />
                    District: <asp:TextBox ID="txtAddressCorresDistrict" runat="server" MaxLength="50" />
                    State/UT: <asp:DropDownList ID="ddlStateUT" runat="server" />
                    Pin Code: <asp:TextBox ID="txtPincodeCorres" runat="server" MaxLength="6" />
                </p>
                <p>
                    Permanent address same as correspondence address:
                    <asp:RadioButtonList ID="rbforSameAddress" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rbforSameAddress_SelectedIndexChanged">
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:RadioButtonList>
                </p>
                <h4>Permanent Address</h4>
                <p>
                    <asp:TextBox ID="txtPermanentAdd1" runat="server" MaxLength="50" />
                    <asp:TextBox ID="txtPermanentAdd2" runat="server" MaxLength="50" />
                    <asp:TextBox ID="txtPermanentAdd3" runat="server" MaxLength="50" />
                </p>
                <p>
                    City: <asp:TextBox ID="txtPermanentAddCity" runat="server" MaxLength="50" />
                    District: <asp:TextBox ID="txtPermanentAddDistrict" runat="server" MaxLength="50" />
                    State/UT: <asp:DropDownList ID="ddlStateUTPermanent" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvStateUTPermanent" runat="server" ControlToValidate="ddlStateUTPermanent" InitialValue="-Select State/UT-" ErrorMessage="Select State/UT" />
                    Pin Code: <asp:TextBox ID="txtPinCodePerm" runat="server" MaxLength="6" />
                </p>
                <p>
                    Telephone No.: <asp:TextBox ID="txtAddressCorresTelephoneNo" runat="server" MaxLength="30" />
                    Mobile No.: <asp:TextBox ID="txtAddressCorresMobileNo" runat="server" ReadOnly="true" />
                    E-mail ID: <asp:TextBox ID="txtEmailID" runat="server" ReadOnly="true" />
                </p>
                <p>
                    I certify that I fulfil the eligibility criteria:
                    <asp:RadioButtonList ID="rbtnCriteria" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:RadioButtonList>
                </p>
                <p>
                    I certify that the caste mentioned in the application is correct:
                    <asp:RadioButtonList ID="rbtnCaste" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:RadioButtonList>
                </p>
                <asp:Label ID="lblIPAddress" runat="server" Visible="false" />
                <asp:Label ID="lblOutput" runat="server" />
                <asp:Label ID="lblSubmitMessage" runat="server" />
                <p>
                    <asp:Button ID="btnNext1" runat="server" Text="Next" Visible="false" OnClick="btnNext1_Click" />
                    <asp:Button ID="btnBack1" runat="server" Text="Back" Visible="false" OnClick="btnBack1_Click" />
                    <asp:Button ID="btnSAVENEXT1" runat="server" Text="Save &amp; Next" OnClick="btnSAVENEXT1_Click" />
                </p>
            </asp:View>
            <asp:View ID="View3" runat="server">
                <h3>Education Details</h3>
                <p>
                    Have you studied and passed out from a school within 10 km radius of the establishment?
                    <asp:DropDownList ID="ddlStudy" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStudy_SelectedIndexChanged">
                        <asp:ListItem>Select</asp:ListItem>
                        <asp:ListItem>Yes</asp:ListItem>
                        <asp:ListItem>No</asp:ListItem>
                    </asp:DropDownList>
                    School: <asp:DropDownList ID="ddlSchool" runat="server" Enabled="false" />
                </p>
                <table>
                    <tr><th>Qualification</th><th>Discipline/Trade</th><th>% of Marks</th><th>Year of Passing</th><th>University/Institute/Board</th></tr>
                    <tr>
                        <td><asp:TextBox ID="txtQualHSLC" runat="server" Text="HSLC" ReadOnly="true" /></td>
                        <td><asp:TextBox ID="txtQualDetailsHSLC" runat="server" MaxLength="200" /></td>
                        <td><asp:TextBox ID="txtPerMarksHSLC" runat="server" MaxLength="6" /></td>
                        <td><asp:TextBox ID="txtYrPassHSLC" runat="server" MaxLength="4" /></td>
                        <td>
                            <asp:TextBox ID="txtUniversityHSLC" runat="server" MaxLength="200" />
                            <asp:DropDownList ID="ddlUniversityHSLC" runat="server" Visible="false" AutoPostBack="true" OnSelectedIndexChanged="ddlUniversityHSLC_SelectedIndexChanged" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:TextBox ID="txtQualHSSLC" runat="server" Text="HSSLC" ReadOnly="true" /></td>
                        <td><asp:TextBox ID="txtQualDetailsHSSLC" runat="server" MaxLength="200" /></td>
                        <td><asp:TextBox ID="txtPerMarksHSSLC" runat="server" MaxLength="6" /></td>
                        <td><asp:TextBox ID="txtYrPassHSSLC" runat="server" MaxLength="4" /></td>
                        <td><asp:TextBox ID="txtUniversityHSSLC" runat="server" MaxLength="200" /></td>
                    </tr>
                    <tr>
                        <td><asp:TextBox ID="txtQualITI" runat="server" Text="ITI" ReadOnly="true" /></td>
                        <td>
                            <asp:DropDownList ID="ddlQualDetailsITI" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlQualDetailsITI_SelectedIndexChanged">
                                <asp:ListItem>Select</asp:ListItem>
                                <asp:ListItem>ITI-Welder</asp:ListItem>
                                <asp:ListItem>ITI-Plumber</asp:ListItem>
                                <asp:ListItem>ITI-Fitter</asp:ListItem>
                                <asp:ListItem>ITI-Machinist/Turner</asp:ListItem>
                                <asp:ListItem>ITI-Diesel Mechanic</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                        <td><asp:TextBox ID="txtPerMarksITI" runat="server" MaxLength="6" /></td>
                        <td><asp:TextBox ID="txtYrPassITI" runat="server" MaxLength="4" /></td>
                        <td><asp:TextBox ID="txtUniversityITI" runat="server" MaxLength="200" /></td>
                    </tr>
                    <tr>
                        <td><asp:TextBox ID="txtQualDegree" runat="server" Text="Essential Qualification" ReadOnly="true" /></td>
                        <td>
                            <asp:DropDownList ID="ddlQualDetailsDegree" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlQualDetailsDegree_SelectedIndexChanged">
                                <asp:ListItem Value="">--Select--</asp:ListItem>
                                <asp:ListItem>Graduate</asp:ListItem>
                                <asp:ListItem>Graduate in Law</asp:ListItem>
                                <asp:ListItem>Graduate in Hospitality Management</asp:ListItem>
                                <asp:ListItem>Graduate in Mass Communication</asp:ListItem>
                                <asp:ListItem>MBA in Marketing</asp:ListItem>
                                <asp:ListItem>Diploma-Chemical</asp:ListItem>
                                <asp:ListItem>Diploma-Instrumentation</asp:ListItem>
                                <asp:ListItem>Diploma-Mechanical</asp:ListItem>
                                <asp:ListItem>Diploma-Architectural</asp:ListItem>
                                <asp:ListItem>ITI-Plumber</asp:ListItem>
                                <asp:ListItem>ITI-Fitter</asp:ListItem>
                                <asp:ListItem>Diploma in Yoga</asp:ListItem>
                                <asp:ListItem>Diploma Physical Education</asp:ListItem>
                                <asp:ListItem>Degree in Physical Education</asp:ListItem>
                            </asp:DropDownList>
                        </td>
                        <td><asp:TextBox ID="txtPerMarksDegree" runat="server" MaxLength="6" /></td>
                        <td><asp:TextBox ID="txtYrPassDegree" runat="server" MaxLength="4" /></td>
                        <td><asp:TextBox ID="txtUniversityDegree" runat="server" MaxLength="200" /></td>
                    </tr>
                </table>
                <p>
                    I certify that I fulfil the qualification criteria:
                    <asp:RadioButtonList ID="rbtnQualification" runat="server" RepeatDirection="Horizontal">
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:RadioButtonList>
                </p>
                <asp:Label ID="lblgrid" runat="server" />
                <p>
                    <asp:Button ID="btnSAVENEXT2" runat="server" Text="Save &amp; Next" OnClick="btnSAVENEXT2_Click" />
                    <asp:Button ID="btnNext2" runat="server" Text="Next" Visible="false" OnClick="btnNEXT2_Click" />
                    <asp:Button ID="btnBack2" runat="server" Text="Back" Visible="false" OnClick="btnBACK2_Click" />
                </p>
            </asp:View>
            <asp:View ID="View4" runat="server">
                <h3>Upload Documents</h3>
                <p>
                    Age Proof (PDF, max 100 Kb): <asp:FileUpload ID="FUAge" runat="server" />
                    <asp:Button ID="btnAge" runat="server" Text="Upload" OnClick="btnAge_Click" />
                </p>
                <asp:GridView ID="gvAge" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <p>
                    Education Qualification Certificate (PDF, max 100 Kb): <asp:FileUpload ID="FUEducation" runat="server" />
                    <asp:Button ID="btnEducation" runat="server" Text="Upload" OnClick="btnEducation_Click" />
                </p>
                <asp:GridView ID="gvEducation" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <p>
                    Highest Qualification Final Marksheet (PDF, max 100 Kb): <asp:FileUpload ID="FUMarksheet" runat="server" />
                    <asp:Button ID="btnMarksheet" runat="server" Text="Upload" OnClick="btnMarksheet_Click" />
                </p>
                <asp:GridView ID="gvMarksheet" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <p>
                    Caste Certificate (PDF, max 100 Kb): <asp:FileUpload ID="FUCaste" runat="server" />
                    <asp:Button ID="btnCaste" runat="server" Text="Upload" OnClick="btnCaste_Click" />
                </p>
                <asp:GridView ID="gvCaste" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <p>
                    Apprentice Registration Certificate (PDF, max 100 Kb): <asp:FileUpload ID="FURegdCertificate" runat="server" />
                    <asp:Button ID="btnRegdCertificate" runat="server" Text="Upload" OnClick="btnRegdCertificate_Click" />
                </p>
                <asp:GridView ID="gvRegdCertificate" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <p>
                    Address Proof (PDF, max 100 Kb): <asp:FileUpload ID="FUAddressProof" runat="server" />
                    <asp:Button ID="btnAddressProof" runat="server" Text="Upload" OnClick="btnAddressProof_Click" />
                </p>
                <asp:GridView ID="gvAddressProof" runat="server" AutoGenerateColumns="false" ShowHeader="false">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:LinkButton ID="lnkDownload" runat="server" Text='<%# Eval("Text") %>' CommandArgument='<%# Eval("Value") %>' OnClick="DownloadFile" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
                <asp:Label ID="Label1" runat="server" Text="Photo and signature: .jpg only" />
                <p>
                    Photo (max 40 Kb): <asp:FileUpload ID="FUPhoto" runat="server" />
                    <asp:Button ID="btnPhoto" runat="server" Text="Upload" OnClick="btnPhoto_Click" />
                    <asp:Image ID="ImgPhoto" runat="server" AlternateText="Photo" />
                </p>
                <p>
                    Signature (max 20 Kb): <asp:FileUpload ID="FUSignature" runat="server" />
                    <asp:Button ID="btnSignature" runat="server" Text="Upload" OnClick="btnSignature_Click" />
                    <asp:Image ID="ImgSig" runat="server" AlternateText="Signature" />
                </p>
                <p>
                    I agree to my above declaration:
                    <asp:RadioButtonList ID="rbDeclare" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="Declaration_Accepted">
                        <asp:ListItem Value="Y">Yes</asp:ListItem>
                        <asp:ListItem Value="N">No</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:Label ID="lblFullName" runat="server" />
                </p>
                <p>
                    <asp:Button ID="btnBack3" runat="server" Text="Back" Visible="false" OnClick="btnBack3_Click" />
                    <asp:Button ID="btnViewApplication" runat="server" Text="View Application" Visible="false" OnClick="btnViewApplication_Click" />
                    <asp:Button ID="btnCR" runat="server" Text="Submit" OnClick="btnCR_Click" />
                </p>
            </asp:View>
        </asp:MultiView>
    </form>
</body>
</html>
