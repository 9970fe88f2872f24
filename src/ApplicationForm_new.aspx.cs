/*
 * Runs a multi-step application form in one page: a MultiView holds the steps, and a row of step
 * buttons is always rendered disabled and coloured to show the current step. Page_Init reads an
 * action flag for a fixed advertisement number from a stored procedure and locks the step buttons
 * when that flag is "HIDE". Page_Load then resets the view on every request and keeps the
 * disability dropdown in step with its radio list. On the first request only, it also sends new
 * and returning users to different panels, fills the fixed dropdowns and loads the posts. Choosing
 * a post reloads its seat locations through the same stored procedure and shows or hides the Hindi
 * proficiency block. Action and phydisablle_status are instance fields, so they start empty on
 * every request because each request builds a new page object.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI.HtmlControls;
using System.Net.NetworkInformation;
using System.Web.UI;

public partial class ApplicationForm_new : System.Web.UI.Page
{
    DateTime StartDate;
    DateTime Cutoffdate;
    int Enrollment_No;
    /// <summary>
    /// Set on every Page_Load from rbPhysicallychallenged: "Not Applicable" for NO, the selected
    /// disability for YES, and left null when neither is selected.
    /// </summary>
    string phydisablle_status;
    string Action;

    /// <summary>
    /// ASP.NET binds these protected fields to the server controls with the same IDs in the page
    /// markup, so each ID must match exactly or the field stays null.
    /// </summary>
    protected HtmlHead Head1;
    protected HtmlLink changeColorScheme;
    protected HtmlTitle titleId;
    protected HtmlForm form1;
    protected Label lblBennarHeading;
    protected Label lblHeading;
    protected HtmlGenericControl CO;
    protected HtmlGenericControl divlogin;
    protected Button btnLogin;
    protected HtmlGenericControl divsignin;
    protected Button btnSignin;
    protected HtmlGenericControl divPerInfo;
    protected Button btnPerInfo;
    protected HtmlGenericControl divEduDetails;
    protected Button btnEduDetails;
    protected HtmlGenericControl divDocsUpload;
    protected Button btnDocUpload;
    protected MultiView MultiView1;
    protected View View1;
    protected TextBox txtEmail;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected TextBox txtMobile;
    protected RegularExpressionValidator regexmobileno;
    protected Button btnSendOTP;
    protected Button btnResendOTP;
    protected TextBox txtOTP;
    protected Image Image1;
    protected TextBox txtCaptcha;
    protected Button btnProceed;
    protected Button btnExistingUser;
    protected Button btnNewUser;
    protected Label lblmsg;
    protected View View5;
    protected TextBox txtRegNo;
    protected TextBox txtEnrNo;
    protected TextBox txtAppName;
    protected TextBox txtAppStatus1;
    protected Button btnProc;
    protected View View2;
    protected TextBox txtEnrollmentnodisplay;
    protected Label lblenrno;
    protected TextBox txtDateofSubmission;
    protected TextBox txtAppStatus;
    protected TextBox txtExhRegNo;
    protected RegularExpressionValidator revtxtExhRegNo;
    protected RequiredFieldValidator rfvExhRegNo;
    protected DropDownList ddlPostApplied;
    protected CompareValidator cvPostApplied;
    protected DropDownList ddlAppliedSeatLocation;
    protected CompareValidator CompareValidator4;
    protected HtmlGenericControl divProficiency;
    protected DropDownList ddlProficiencyHindi;
    protected TextBox txtFirstName;
    protected RegularExpressionValidator revtxtFirstName;
    protected RequiredFieldValidator rfvFirstName;
    protected TextBox txtMiddleName;
    protected RegularExpressionValidator revtxtMiddleName;
    protected TextBox txtLastName;
    protected RegularExpressionValidator revtxtLastName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddlDD;
    protected CompareValidator CompareValidator1;
    protected Label lblErrMsg;
    protected DropDownList ddlMM;
    protected CompareValidator CompareValidator2;
    protected DropDownList ddlYYYY;
    protected CompareValidator CompareValidator3;
    protected Label lblDoB;
    protected Label lblYears;
    protected Label lblMonths;
    protected Label lblDays;
    protected TextBox txtyears;
    protected TextBox txtmonths;
    protected TextBox txtdays;
    protected TextBox lblNationality;
    protected RadioButtonList rbGender;
    protected RequiredFieldValidator rfvGender;
    protected DropDownList ddlReligion;
    protected CompareValidator cvReligion;
    protected DropDownList ddlmaritalstatus;
    protected CompareValidator cvmaritalstatus;
    protected DropDownList ddlcategory;
    protected CompareValidator cvCastecategory;
    protected TextBox txtGuardianName;
    protected RequiredFieldValidator rfvGuardianName;
    protected RegularExpressionValidator revGuardianName;
    protected DropDownList ddlrelationship;
    protected CompareValidator cvRelationship;
    protected RadioButtonList rbPhysicallychallenged;
    protected RequiredFieldValidator rfvPhysicallychallenged;
    protected DropDownList ddlphydisability;
    protected CompareValidator cvphydisability;
    protected TextBox txtAddressCorres1;
    protected RegularExpressionValidator revAddressPermAdd1;
    protected RequiredFieldValidator rfvAddressCorres1;
    protected TextBox txtAddressCorres2;
    protected RegularExpressionValidator revAddressPermAdd2;
    protected TextBox txtAddressCorres3;
    protected RegularExpressionValidator revAddressPermAdd3;
    protected TextBox txtAddressCorresCity;
    protected RequiredFieldValidator rfvAddressCorresCity;
    protected TextBox txtAddressCorresDistrict;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected DropDownList ddlStateUT;
    protected CompareValidator cvddlStateUT;
    protected RequiredFieldValidator rfvStateUT;
    protected TextBox txtPincodeCorres;
    protected RequiredFieldValidator rfvAddressCorresPincode;
    protected RadioButtonList rbforSameAddress;
    protected TextBox txtPermanentAdd1;
    protected RegularExpressionValidator revPermAdd1;
    protected RequiredFieldValidator rfvAddressPermAdd1;
    protected TextBox txtPermanentAdd2;
    protected RegularExpressionValidator revPermAdd2;
    protected TextBox txtPermanentAdd3;
    protected RegularExpressionValidator revPermAdd3;
    protected TextBox txtPermanentAddCity;
    protected RequiredFieldValidator rfvPermanentAddCity;
    protected TextBox txtPermanentAddDistrict;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected DropDownList ddlStateUTPermanent;
    protected CompareValidator cvddlStateUTPermanent;
    protected RequiredFieldValidator rfvStateUTPermanent;
    protected TextBox txtPinCodePerm;
    protected RequiredFieldValidator rfvPermanentAddPinCode;
    protected TextBox txtAddressCorresTelephoneNo;
    protected TextBox txtAddressCorresMobileNo;
    protected TextBox txtEmailID;
    protected RadioButtonList rbtnCriteria;
    protected RadioButtonList rbtnCaste;
    protected Label lblIPAddress;
    protected Label lblOutput;
    protected Label lblSubmitMessage;
    protected Button btnNext1;
    protected Button btnBack1;
    protected Button btnSAVENEXT1;
    protected View View3;
    protected DropDownList ddlStudy;
    protected DropDownList ddlSchool;
    protected TextBox txtQualHSLC;
    protected TextBox txtQualDetailsHSLC;
    protected RequiredFieldValidator RFVtxtQualDetailsHSLC;
    protected RegularExpressionValidator REVQualDetailsHSLC;
    protected TextBox txtPerMarksHSLC;
    protected RequiredFieldValidator RFVPerMarksHSLC;
    protected RangeValidator rvPerMarksHSLC;
    protected TextBox txtYrPassHSLC;
    protected RequiredFieldValidator RFVYrPassHSLC;
    protected TextBox txtUniversityHSLC;
    protected DropDownList ddlUniversityHSLC;
    protected RegularExpressionValidator REVUniversityHSLC;
    protected TextBox txtQualHSSLC;
    protected TextBox txtQualDetailsHSSLC;
    protected RegularExpressionValidator REVQualDetailsHSSLC;
    protected TextBox txtPerMarksHSSLC;
    protected RangeValidator RangeValidator1;
    protected TextBox txtYrPassHSSLC;
    protected TextBox txtUniversityHSSLC;
    protected RegularExpressionValidator REVUniversityHSSLC;
    protected TextBox txtQualITI;
    protected DropDownList ddlQualDetailsITI;
    protected TextBox txtPerMarksITI;
    protected RangeValidator RangeValidator2;
    protected TextBox txtYrPassITI;
    protected TextBox txtUniversityITI;
    protected RegularExpressionValidator RegularExpressionValidator4;
    protected TextBox txtQualDegree;
    protected DropDownList ddlQualDetailsDegree;
    protected TextBox txtPerMarksDegree;
    protected RangeValidator RangeValidator3;
    protected TextBox txtYrPassDegree;
    protected TextBox txtUniversityDegree;
    protected RegularExpressionValidator RegularExpressionValidator3;
    protected RadioButtonList rbtnQualification;
    protected Label lblgrid;
    protected Button btnSAVENEXT2;
    protected Button btnNext2;
    protected Button btnBack2;
    protected View View4;
    protected FileUpload FUAge;
    protected Button btnAge;
    protected GridView gvAge;
    protected FileUpload FUEducation;
    protected Button btnEducation;
    protected GridView gvEducation;
    protected FileUpload FUMarksheet;
    protected Button btnMarksheet;
    protected GridView gvMarksheet;
    protected FileUpload FUCaste;
    protected Button btnCaste;
    protected GridView gvCaste;
    protected FileUpload FURegdCertificate;
    protected Button btnRegdCertificate;
    protected GridView gvRegdCertificate;
    protected FileUpload FUAddressProof;
    protected Button btnAddressProof;
    protected GridView gvAddressProof;
    protected Label Label1;
    protected FileUpload FUPhoto;
    protected Button btnPhoto;
    protected Image ImgPhoto;
    protected FileUpload FUSignature;
    protected Button btnSignature;
    protected Image ImgSig;
    protected RadioButtonList rbDeclare;
    protected Label lblFullName;
    protected Button btnBack3;
    protected Button btnViewApplication;
    protected Button btnCR;

    protected void Page_Init(object sender, EventArgs e)
    {

        // This runs first so that Action is known before the HIDE check below; Init runs before
        // Load, so the locked state is in place before Page_Load touches the view.
        get_Action();

        // "HIDE" makes the first view active and turns off the five step buttons on the server
        // side, so their click events cannot fire. Any other value, including null after a failed
        // query, leaves them enabled on the server.
        if (Action == "HIDE")
        {
            MultiView1.ActiveViewIndex = 0;
            btnLogin.Enabled = false;
            btnSignin.Enabled = false;
            btnPerInfo.Enabled = false;
            btnEduDetails.Enabled = false;
            btnDocUpload.Enabled = false;
        }

        // Whatever Action holds, the step buttons also get the HTML disabled attribute. They
        // therefore always render as status markers that the user cannot click in the browser.
        btnLogin.Attributes.Add("disabled", "disabled");
        btnSignin.Attributes.Add("disabled", "disabled");
        btnPerInfo.Attributes.Add("disabled", "disabled");
        btnEduDetails.Attributes.Add("disabled", "disabled");
        btnDocUpload.Attributes.Add("disabled", "disabled");
        // The proficiency block starts hidden on every request; only
        // ddlPostApplied_SelectedIndexChanged shows it again, for one specific post value.
        divProficiency.Visible = false;
    }

    public void get_Action()
    {
        SqlConnection sqlConnection = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("CheckAdvPublishDateTime", sqlConnection);
        cmd.Connection = sqlConnection;
        cmd.CommandType = CommandType.StoredProcedure;
        // The same advertisement number is passed to ApprenticeSP in GetPost and GetLocation, so
        // all three calls must carry the same value.
        cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
        // Output parameters of type NVarChar need an explicit size; ten characters is the most the
        // procedure can hand back here.
        cmd.Parameters.Add("@Action", SqlDbType.NVarChar, 10).Direction = ParameterDirection.Output;
        cmd.Parameters.Add("@PrintAction", SqlDbType.NVarChar, 10).Direction = ParameterDirection.Output;
        try
        {
            sqlConnection.Open();
            cmd.ExecuteNonQuery();
            // A DBNull output becomes an empty string through ToString, which does not match
            // "HIDE".
            Action = cmd.Parameters["@Action"].Value.ToString();
        }
        catch (SqlException er)
        {
            string msg = "Data Fetch Error:";
            msg += er.Message;
        }
        finally
        {
            // Runs whether the call succeeds or fails, so the connection goes back to the pool
            // either way.
            sqlConnection.Close();
        }
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Called before any control setup, on every request including postbacks.
        CheckApplicationActiveYN();
        // The view is forced back to the first one on every request. Event handlers run after
        // Page_Load, so a handler that wants another step, such as
        // ddlPostApplied_SelectedIndexChanged, has to set the index again itself.
        MultiView1.ActiveViewIndex = 0;
        ddlmaritalstatus.Enabled = true;
        ddlcategory.Enabled = true;
        ddlrelationship.Enabled = true;
        rbGender.Enabled = true;
        // The enrollment number display is blanked on every request, so it never carries a value
        // over from view state.
        txtEnrollmentnodisplay.Text = "";
        btnLogin.Attributes.Add("disabled", "disabled");
        btnSignin.Attributes.Add("disabled", "disabled");
        btnPerInfo.Attributes.Add("disabled", "disabled");
        btnEduDetails.Attributes.Add("disabled", "disabled");
        btnDocUpload.Attributes.Add("disabled", "disabled");


        // Runs on every request, so the disability dropdown and its validator always match the
        // current radio choice. With NO, the dropdown and its CompareValidator are switched off so
        // that the placeholder choice cannot block the page.
        if (rbPhysicallychallenged.SelectedValue.ToString() == "NO")
        {
            ddlphydisability.Enabled = false;
            phydisablle_status = "Not Applicable";
            cvphydisability.Enabled = false;
        }

        // With YES, the dropdown's selected value becomes phydisablle_status and its validator
        // makes a real choice mandatory.
        if (rbPhysicallychallenged.SelectedValue.ToString() == "YES")
        {
            ddlphydisability.Enabled = true;
            phydisablle_status = ddlphydisability.SelectedValue.ToString();
            cvphydisability.Enabled = true;
        }

        if (!Page.IsPostBack)
        {

            // Cleared on each first visit, so any enrollment number from an earlier visit in the
            // same session is dropped.
            Session["Eno"] = null;

            // A missing or empty UserClick sends the user back to AppForm_new.aspx.
            // Response.Redirect with one argument ends the response, so nothing below runs for
            // that request.
            if (Convert.ToString(Session["UserClick"]) == "")
            {
                Response.Redirect("AppForm_new.aspx");
            }

            // New users see the sign-in panel plus a button to switch to existing-user mode; the
            // login panel and the later step panels stay hidden.
            if (Convert.ToString(Session["UserClick"]) == "NEWUSER")
            {
                divlogin.Visible = false;
                divsignin.Visible = true;
                divPerInfo.Visible = false;
                divEduDetails.Visible = false;
                divDocsUpload.Visible = false;
                btnExistingUser.Visible = true;
                btnNewUser.Visible = false;

                btnExistingUser.Visible = true;

            }

            // Existing users get the opposite: the login panel, plus a button to switch to
            // new-user mode.
            if (Convert.ToString(Session["UserClick"]) == "EXISTUSER")
            {
                divlogin.Visible = true;
                divsignin.Visible = false;
                divPerInfo.Visible = false;
                divEduDetails.Visible = false;
                divDocsUpload.Visible = false;
                btnExistingUser.Visible = false;
                btnNewUser.Visible = true;

                btnExistingUser.Visible = false;
            }

            btnLogin.Attributes.Add("disabled", "disabled");
            btnSignin.Attributes.Add("disabled", "disabled");
            btnPerInfo.Attributes.Add("disabled", "disabled");
            btnEduDetails.Attributes.Add("disabled", "disabled");
            btnDocUpload.Attributes.Add("disabled", "disabled");

            // Colours mark progress: at the first view both login and sign-in are green. For each
            // later view, only that step's button is green and the rest are orange.
            if (MultiView1.ActiveViewIndex == 0)
            {
                btnLogin.BackColor = System.Drawing.Color.Green;
                btnSignin.BackColor = System.Drawing.Color.Green;
                btnPerInfo.BackColor = System.Drawing.Color.Orange;
                btnEduDetails.BackColor = System.Drawing.Color.Orange;
                btnDocUpload.BackColor = System.Drawing.Color.Orange;
            }

            // Session["MobileNoLogin"] and Session["EmailId"] must be set here, because ToString
            // is called on them directly and would throw on a missing value.
            if (MultiView1.ActiveViewIndex == 1)
            {
                btnLogin.BackColor = System.Drawing.Color.Orange;
                btnSignin.BackColor = System.Drawing.Color.Orange;
                btnPerInfo.BackColor = System.Drawing.Color.Orange;
                btnEduDetails.BackColor = System.Drawing.Color.Orange;
                btnDocUpload.BackColor = System.Drawing.Color.Orange;
                txtAddressCorresMobileNo.Text = Session["MobileNoLogin"].ToString();
                txtEmailID.Text = Session["EmailId"].ToString();
            }

            if (MultiView1.ActiveViewIndex == 2)
            {
                btnLogin.BackColor = System.Drawing.Color.Orange;
                btnSignin.BackColor = System.Drawing.Color.Orange;
                btnPerInfo.BackColor = System.Drawing.Color.Green;
                btnEduDetails.BackColor = System.Drawing.Color.Orange;
                btnDocUpload.BackColor = System.Drawing.Color.Orange;
            }

            if (MultiView1.ActiveViewIndex == 3)
            {
                btnLogin.BackColor = System.Drawing.Color.Orange;
                btnSignin.BackColor = System.Drawing.Color.Orange;
                btnPerInfo.BackColor = System.Drawing.Color.Orange;
                btnEduDetails.BackColor = System.Drawing.Color.Green;
                btnDocUpload.BackColor = System.Drawing.Color.Orange;
            }

            if (MultiView1.ActiveViewIndex == 4)
            {
                btnLogin.BackColor = System.Drawing.Color.Orange;
                btnSignin.BackColor = System.Drawing.Color.Orange;
                btnPerInfo.BackColor = System.Drawing.Color.Orange;
                btnEduDetails.BackColor = System.Drawing.Color.Orange;
                btnDocUpload.BackColor = System.Drawing.Color.Green;
            }


            // Resend stays hidden until an OTP has been sent.
            btnResendOTP.Visible = false;

            // Server local time in day-month-year with a 24-hour clock, shown as the date of
            // submission.
            txtDateofSubmission.Text = System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
            ddlPostApplied.SelectedIndex = 0;

            // The fixed lists are built only on the first request; on postbacks their items and
            // selections come back from view state. Items added with a string have the same text
            // and value, so SelectedValue returns the text shown.
            ddlmaritalstatus.Items.Clear();
            ddlmaritalstatus.Items.Add("-Select-");
            ddlmaritalstatus.Items.Add("Married");
            ddlmaritalstatus.Items.Add("Single");
            ddlmaritalstatus.SelectedIndex = 0;

            ddlrelationship.Enabled = true;
            ddlrelationship.Items.Clear();
            ddlrelationship.Items.Add("-Select-");
            ddlrelationship.Items.Add("Father");
            ddlrelationship.Items.Add("Mother");
            ddlrelationship.Items.Add("Husband");
            ddlrelationship.Items.Add("Wife");
            ddlrelationship.Items.Add("Other");
            ddlrelationship.SelectedIndex = 0;

            // Index 0 is the "-Select-" placeholder in every list filled here, and SelectedIndex =
            // 0 starts each list on it for the validators to catch.
            ddlcategory.Items.Clear();
            ddlcategory.Items.Add("-Select-");
            ddlcategory.Items.Add("General");
            ddlcategory.Items.Add("Scheduled Caste");
            ddlcategory.Items.Add("Scheduled Tribe");
            ddlcategory.Items.Add("OBC (Non-Creamy Layer)");
            ddlcategory.Items.Add("EwS");
            ddlcategory.SelectedIndex = 0;

            // The correspondence and permanent state lists get the same entries in the same order,
            // so the same index means the same state in both.
            ddlStateUT.Items.Clear();
            ddlStateUT.Items.Add("-Select State/UT-");
            ddlStateUT.Items.Add("Andaman and Nicobar Island(UT)");
            ddlStateUT.Items.Add("Andhra Pradesh");
            ddlStateUT.Items.Add("Arunachal Pradesh");
            ddlStateUT.Items.Add("Assam");
            ddlStateUT.Items.Add("Bihar");
            ddlStateUT.Items.Add("Chandigarh(UT)");
            ddlStateUT.Items.Add("Chhattisgarh");
            ddlStateUT.Items.Add("Dadra And Nagar Haveli(UT)");
            ddlStateUT.Items.Add("Daman And Diu(UT)");
            ddlStateUT.Items.Add("Delhi(NCT)");
            ddlStateUT.Items.Add("Goa");
            ddlStateUT.Items.Add("Gujarat");
            ddlStateUT.Items.Add("Haryana");
            ddlStateUT.Items.Add("Himachal Pradesh");
            ddlStateUT.Items.Add("Jammu and Kashmir(UT)");
            ddlStateUT.Items.Add("Jharkhand");
            ddlStateUT.Items.Add("Karnataka");
            ddlStateUT.Items.Add("Kerala");
            ddlStateUT.Items.Add("Ladakh(UT)");
            ddlStateUT.Items.Add("Lakshadweep(UT)");
            ddlStateUT.Items.Add("Madhya Pradesh");
            ddlStateUT.Items.Add("Maharashtra");
            ddlStateUT.Items.Add("Manipur");
            ddlStateUT.Items.Add("Meghalaya");
            ddlStateUT.Items.Add("Mizoram");
            ddlStateUT.Items.Add("Nagaland");
            ddlStateUT.Items.Add("Odisha");
            ddlStateUT.Items.Add("Punjab");
            ddlStateUT.Items.Add("Puducherry(UT)");
            ddlStateUT.Items.Add("Rajasthan");
            ddlStateUT.Items.Add("Sikkim");
            ddlStateUT.Items.Add("Tamil nadu");
            ddlStateUT.Items.Add("Telangana");
            ddlStateUT.Items.Add("Tripura");
            ddlStateUT.Items.Add("Uttar Pradesh");
            ddlStateUT.Items.Add("Uttarakhand");
            ddlStateUT.Items.Add("West Bengal");
            ddlStateUT.SelectedIndex = 0;


            ddlStateUTPermanent.Items.Clear();
            ddlStateUTPermanent.Items.Add("-Select State/UT-");
            ddlStateUTPermanent.Items.Add("Andaman and Nicobar Island(UT)");
            ddlStateUTPermanent.Items.Add("Andhra Pradesh");
            ddlStateUTPermanent.Items.Add("Arunachal Pradesh");
            ddlStateUTPermanent.Items.Add("Assam");
            ddlStateUTPermanent.Items.Add("Bihar");
            ddlStateUTPermanent.Items.Add("Chandigarh(UT)");
            ddlStateUTPermanent.Items.Add("Chhattisgarh");
            ddlStateUTPermanent.Items.Add("Dadra And Nagar Haveli(UT)");
            ddlStateUTPermanent.Items.Add("Daman And Diu(UT)");
            ddlStateUTPermanent.Items.Add("Delhi(NCT)");
            ddlStateUTPermanent.Items.Add("Goa");
            ddlStateUTPermanent.Items.Add("Gujarat");
            ddlStateUTPermanent.Items.Add("Haryana");
            ddlStateUTPermanent.Items.Add("Himachal Pradesh");
            ddlStateUTPermanent.Items.Add("Jammu and Kashmir(UT)");
            ddlStateUTPermanent.Items.Add("Jharkhand");
            ddlStateUTPermanent.Items.Add("Karnataka");
            ddlStateUTPermanent.Items.Add("Kerala");
            ddlStateUTPermanent.Items.Add("Ladakh(UT)");
            ddlStateUTPermanent.Items.Add("Lakshadweep(UT)");
            ddlStateUTPermanent.Items.Add("Madhya Pradesh");
            ddlStateUTPermanent.Items.Add("Maharashtra");
            ddlStateUTPermanent.Items.Add("Manipur");
            ddlStateUTPermanent.Items.Add("Meghalaya");
            ddlStateUTPermanent.Items.Add("Mizoram");
            ddlStateUTPermanent.Items.Add("Nagaland");
            ddlStateUTPermanent.Items.Add("Odisha");
            ddlStateUTPermanent.Items.Add("Punjab");
            ddlStateUTPermanent.Items.Add("Puducherry(UT)");
            ddlStateUTPermanent.Items.Add("Rajasthan");
            ddlStateUTPermanent.Items.Add("Sikkim");
            ddlStateUTPermanent.Items.Add("Tamil nadu");
            ddlStateUTPermanent.Items.Add("Telangana");
            ddlStateUTPermanent.Items.Add("Tripura");
            ddlStateUTPermanent.Items.Add("Uttar Pradesh");
            ddlStateUTPermanent.Items.Add("Uttarakhand");
            ddlStateUTPermanent.Items.Add("West Bengal");
            ddlStateUTPermanent.SelectedIndex = 0;

            // The date-of-birth parts start on their first entry.
            ddlDD.SelectedIndex = 0;
            ddlMM.SelectedIndex = 0;
            ddlYYYY.SelectedIndex = 0;

            // Session["Eno"] was set to null above, and Convert.ToString turns null into an empty
            // string, so these loaders run only when Session["Eno"] holds a non-empty value.
            if (Convert.ToString(Session["Eno"]) != "")
            {
                ViewAge();
                ViewCaste();
                ViewEducation();
                ViewRegdCertificate();
                ViewAddressProof();
                ViewMarksheet();
            }

            // Both database-backed lists are loaded last, after the fixed lists, and only on the
            // first request; GetPost replaces whatever ddlPostApplied held.
            GetHSLCSchools();
            GetPost();
        }
    }

    private void GetPost()
    {
        ddlPostApplied.Items.Clear();
        ListItem item = new ListItem();
        item.Text = "--Select--";
        // The empty value is how the placeholder is told apart from a real post, for instance by
        // cvPostApplied and by GetLocation's @PostID.
        item.Value = "";
        ddlPostApplied.Items.Add(item);

        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("ApprenticeSP", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        // @Type is declared as Int and given the string "8"; ADO.NET converts it when the command
        // runs. The number selects which query ApprenticeSP performs.
        cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "8";

        cmd.Parameters.Add("@AdvertiseNoFront", System.Data.SqlDbType.NVarChar, 100).Value = "AT/2023D";
        try
        {
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            // With no rows only the placeholder remains. A SqlException is shown in lblmsg, and the
            // list may be left partly filled.
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    item = new ListItem();
                    item.Value = dr["PostID"].ToString();
                    item.Text = dr["PostName"].ToString();
                    ddlPostApplied.Items.Add(item);
                }
                // The reader is closed only when rows came back; in every case conn.Close in the
                // finally block ends the connection.
                dr.Close();
            }
        }
        catch (SqlException ex)
        {
            lblmsg.Text = ex.Message;
        }
        finally
        {
            conn.Close();
        }
    }

    private void GetLocation()
    {
        ddlAppliedSeatLocation.Items.Clear();
        ListItem item = new ListItem();
        item.Text = "--Select--";
        item.Value = "";
        ddlAppliedSeatLocation.Items.Add(item);

        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("ApprenticeSP", conn);
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "9";
        // When the placeholder is selected this sends an empty string, and what comes back is up
        // to the procedure.
        cmd.Parameters.Add("@PostID", SqlDbType.NVarChar, 100).Value = ddlPostApplied.SelectedValue;
        cmd.Parameters.Add("@AdvertiseNoFront", System.Data.SqlDbType.NVarChar, 100).Value = "AT/2023D";
        try
        {
            conn.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows)
            {
                while (dr.Read())
                {

                    item = new ListItem();
                    // The location name serves as both value and text, so the stored value is
                    // exactly the label shown, for example "Chennai" and "Chennai".
                    item.Value = dr["Location"].ToString();
                    item.Text = dr["Location"].ToString();
                    ddlAppliedSeatLocation.Items.Add(item);

                }
                dr.Close();
            }

        }
        catch (SqlException ex)
        {
            // Errors appear as a browser alert, not in lblmsg. JavaScriptStringEncode escapes
            // quotes and line breaks in the message so that it cannot end the alert string early.
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
        finally
        {
            conn.Close();
        }
    }

    /// <summary>
    /// Each change of post rebuilds the location list, which drops any location chosen before, and
    /// then decides whether the Hindi proficiency block applies.
    /// </summary>
    protected void ddlPostApplied_SelectedIndexChanged(object sender, EventArgs e)
    {
        GetLocation();

        // SelectedValue is the PostID loaded by GetPost, so the block shows only when a post's ID
        // is exactly this string.
        if (ddlPostApplied.SelectedValue == "Back office(Hindi) -Apprentice")
        {
            divProficiency.Visible = true;
        }
        else
        {
            // ddlProficiencyHindi must hold an item whose value is empty, because setting
            // SelectedValue to a value no item has throws ArgumentOutOfRangeException.
            ddlProficiencyHindi.SelectedValue = "";
            divProficiency.Visible = false;
        }

        // Page_Load set the view to index 0 earlier in this request, so the handler sets it to 2
        // again to keep the user on the same step after the postback.
        MultiView1.ActiveViewIndex = 2;
    }


}
