/*
 * Drives the document-upload submission and the back/next tab navigation of a multi-step
 * application page whose steps are views of MultiView1 (indexes 1 to 4 are used here). Each
 * navigation handler switches the view, colours the step buttons (the current step turns green),
 * reloads that step's data through stored procedures when an enrollment number is known, and shows
 * either editing or read-only buttons based on Session["AppStatus"] ("OPEN" or "COMPLETED"). The
 * loaders depend on one another through control text: GetAPPNameAndEnrNo fills txtEnrNo,
 * GetPeronelInfo reads txtEnrNo and fills lblenrno, and GetQualificationDetails and btnCR_Click
 * read lblenrno. btnCR_Click checks the required uploads one at a time and then calls a procedure
 * whose @success output decides whether the session status becomes COMPLETED. Database errors are
 * shown as text in lblmsg rather than thrown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

public partial class ApplicationForm_new : System.Web.UI.Page
{
    /// <summary>
    /// Submit handler for the upload step. The checks form one else-if chain in the order age,
    /// education, marksheet, registration certificate, address, caste, photo, signature and
    /// declaration, so only the first missing item is reported. Every exit leaves MultiView1 on
    /// view 4, so the user stays on the upload step.
    /// </summary>
    protected void btnCR_Click(object sender, EventArgs e)
    {
        // Only the exact value "N" blocks the submission. Any other return value, including an
        // empty string, goes on to the upload checks.
        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);
            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            #region
            //check if age proof uploaded or not
            if (gvAge.Rows.Count == 0)
            {
                // A grid with zero rows counts as a missing document. These grids must already be
                // bound to the stored uploads on this request for the check to reflect them.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Age Proof.')", true);
                MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs
            }
            //check if education proof uploaded or not
            else
                #region
                if (gvEducation.Rows.Count == 0)
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Education Qualification Certificate.')", true);
                    MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs
                }
                //check if Marksheet proof uploaded or not
                else
                    #region
                    if (gvMarksheet.Rows.Count == 0)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Highest qualification final Marksheet.')", true);
                        MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs
                    }
                    //check if RegdCertificate proof uploaded or not
                    else
                        #region
                        if (gvRegdCertificate.Rows.Count == 0)
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Apprentice Registration certificate.')", true);
                            MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs
                        }
                        //check if Address Proof uploaded or not
                        else
                            #region
                            if (gvAddressProof.Rows.Count == 0)
                            {
                                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Address Proof.')", true);
                                MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs
                            }
                            //check if caste proof uploaded or not
                            else
                                #region
                                if (gvCaste.Rows.Count == 0 && ddlcategory.SelectedValue != "General")
                                {
                                    // The caste certificate is required only when the category is
                                    // not "General". For example, category "General" with an empty
                                    // gvCaste passes, while "OBC" with an empty gvCaste stops
                                    // here.
                                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Caste Certificate.')", true);
                                    MultiView1.ActiveViewIndex = 4;
                                }
                                //check if photo uploaded or not
                                else
                                    #region
                                    if (ImgPhoto.ImageUrl == "" || ImgPhoto.ImageUrl == null)
                                    {
                                        // The photo and signature have no grid, so their presence
                                        // is judged from the image controls' ImageUrl. They count
                                        // as uploaded only if ImageUrl was set earlier in the
                                        // page's life cycle.
                                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Your Photo.')", true);
                                        MultiView1.ActiveViewIndex = 4;
                                    }
                                    else
                                        #region
                                        if (ImgSig.ImageUrl == "" || ImgSig.ImageUrl == null)
                                        {
                                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Upload Your Signature.')", true);
                                            MultiView1.ActiveViewIndex = 4;
                                        }
                                        else if (rbDeclare.SelectedValue == "N")
                                        {
                                            // The declaration radio must be changed from "N".
                                            // btnNEXT2_Click selects index 1 by default for open
                                            // applications, so the user has to pick the other
                                            // option before this passes.
                                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Yes under I agree to my above declaration')", true);
                                            MultiView1.ActiveViewIndex = 4;
                                        }
                                        else
                                        {
                                            // The connection is created for this call only and is
                                            // closed in the finally block below, whether or not
                                            // the procedure fails.
                                            SqlConnection con = new SqlConnection(connectionString1);
                                            SqlCommand com = new SqlCommand("SP_ApprenticeTrainee_UploadDocUpdate", con);
                                            com.Connection = con;
                                            com.CommandType = CommandType.StoredProcedure;
                                            com.Connection = con;
                                            com.CommandType = CommandType.StoredProcedure;

                                            // @RunType is fixed to "C" for this submit call.
                                            com.Parameters.Add("@RunType", SqlDbType.NChar, 1).Value = "C";
                                            // Convert.ToString turns a missing Session["Eno"] into
                                            // "", so the enrollment number falls back to lblenrno,
                                            // which GetPeronelInfo fills. Either source must hold
                                            // numeric text because the parameter is typed Int.
                                            if (Convert.ToString(Session["Eno"]).Trim() == "")
                                            {
                                                com.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = lblenrno.Text.Trim();
                                            }
                                            else
                                            {
                                                com.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
                                            }
                                            // Session["MobileNoLogin"] must be set. It is read
                                            // with ToString() outside the try block, so its
                                            // absence is not handled by the SqlException catch.
                                            com.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = Session["MobileNoLogin"].ToString();

                                            // Both outputs are read after ExecuteNonQuery. @msg
                                            // (up to 1000 characters) is the text shown to the
                                            // user, and @success decides the resulting status.
                                            SqlParameter msg = com.Parameters.Add("@msg", SqlDbType.NVarChar, 1000);
                                            msg.Direction = ParameterDirection.Output;
                                            SqlParameter success = com.Parameters.Add("@success", SqlDbType.Int);
                                            success.Direction = ParameterDirection.Output;
                                            try
                                            {
                                                con.Open();
                                                com.ExecuteNonQuery();

                                                // The procedure's message is shown whether or not
                                                // the submission succeeded. JavaScriptStringEncode
                                                // escapes quotes and line breaks so the message
                                                // cannot end the alert's string literal early.
                                                ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('" + HttpUtility.JavaScriptStringEncode(msg.Value.ToString()) + "')", true);
                                                MultiView1.ActiveViewIndex = 4;// for activating multiview1 tabs

                                                // Only a @success value of 1 marks the application
                                                // as submitted. Any other number keeps it open.
                                                if (Convert.ToInt32(success.Value) == 1)
                                                {
                                                    // This branch hides every upload button and
                                                    // FileUpload control and shows the back/view
                                                    // buttons. It matches the read-only state that
                                                    // btnNEXT2_Click applies when AppStatus is
                                                    // COMPLETED.
                                                    Session["AppStatus"] = "COMPLETED";
                                                    btnCR.Visible = false;
                                                    btnBack3.Visible = true;
                                                    btnViewApplication.Visible = true;
                                                    btnAge.Visible = false;
                                                    btnEducation.Visible = false;
                                                    btnCaste.Visible = false;
                                                    btnPhoto.Visible = false;
                                                    btnSignature.Visible = false;
                                                    btnMarksheet.Visible = false;
                                                    btnRegdCertificate.Visible = false;
                                                    btnAddressProof.Visible = false;
                                                    FUAge.Visible = false;
                                                    FUEducation.Visible = false;
                                                    FUCaste.Visible = false;
                                                    FUPhoto.Visible = false;
                                                    FUSignature.Visible = false;
                                                    FUMarksheet.Visible = false;
                                                    FURegdCertificate.Visible = false;
                                                    FUAddressProof.Visible = false;
                                                    txtAppStatus.Text = "COMPLETED";
                                                }
                                                else
                                                {
                                                    // A failed submission only restores the submit
                                                    // button and hides the back/view buttons. The upload
                                                    // controls keep whatever visibility they already
                                                    // had.
                                                    Session["AppStatus"] = "OPEN";
                                                    btnCR.Visible = true;
                                                    btnBack3.Visible = false;
                                                    btnViewApplication.Visible = false;
                                                    txtAppStatus.Text = "INCOMPLETED";
                                                }
                                                #region
                                                // NEWUSER and EXISTUSER get the same panel layout:
                                                // the login and sign-in panels are hidden and the
                                                // three application panels are shown.
                                                if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "NEWUSER")
                                                {
                                                    divlogin.Visible = false;
                                                    divsignin.Visible = false;
                                                    divPerInfo.Visible = true;
                                                    divEduDetails.Visible = true;
                                                    divDocsUpload.Visible = true;
                                                }
                                                if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "EXISTUSER")
                                                {
                                                    divlogin.Visible = false;
                                                    divsignin.Visible = false;
                                                    divPerInfo.Visible = true;
                                                    divEduDetails.Visible = true;
                                                    divDocsUpload.Visible = true;
                                                }

                                                // A missing UserClick key converts to "", which
                                                // triggers this script. Response.Write puts the
                                                // script directly into the response, so the alert
                                                // and the redirect to AppForm_new.aspx run in the
                                                // browser when the response loads.
                                                if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
                                                {
                                                    Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                                                }
                                                #endregion
                                            }
                                            catch (SqlException ex)
                                            {
                                                // If the procedure throws, the rest of the try block
                                                // is skipped. AppStatus, the buttons and the alert
                                                // are then left as they were before the click.
                                                lblmsg.Text = ex.Message;
                                            }

                                            finally
                                            {
                                                // Runs on success and on SqlException, so the pooled
                                                // connection is returned in both cases.
                                                con.Close();
                                            }
                                        }
            #endregion
            #endregion
            #endregion
            #endregion
            #endregion
            #endregion
            #endregion
            #endregion
        }
    }
    /// <summary>
    /// Finds the applicant name and enrollment number for the mobile number typed in txtMobile. If
    /// several rows come back, the last one read wins. If none come back, txtEnrNo and txtAppName
    /// keep their previous text.
    /// </summary>
    private void GetAPPNameAndEnrNo()
    {
        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetAppNameEnrNo", conn);
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
        // The advertisement number is a constant, so this lookup is always scoped to that single
        // value alongside the mobile number.
        cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
        try
        {
            conn.Open();
            SqlDataReader sda = cmd.ExecuteReader();
            while (sda.Read())
            {
                // txtEnrNo set here is the key that GetPeronelInfo and GetDateOfSubmission later
                // read.
                txtEnrNo.Text = sda["EnrollmentNumber"].ToString();
                txtAppName.Text = sda["Name"].ToString();
            }
            // The reader is closed only on the success path. On an exception, closing the
            // connection in finally ends it.
            sda.Close();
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
    /// <summary>
    /// Loads the saved personal details for the enrollment number in txtEnrNo into the
    /// personal-information step. It also sets lblenrno, which the qualification, upload and submit
    /// code read. postloc is declared outside the try block so the finally block can still select a
    /// location when the query fails or returns no rows.
    /// </summary>
    private void GetPeronelInfo()
    {
        string postloc = "";
        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetPersonelInfo", conn);
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        // The text is sent to an Int parameter, so it must be numeric. btnBACK2_Click skips this
        // method while txtEnrNo still holds its placeholder text.
        cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = txtEnrNo.Text.Trim();
        try
        {
            conn.Open();
            SqlDataReader sda = cmd.ExecuteReader();
            if (sda.HasRows)
            {
                while (sda.Read())
                {
                    txtEnrollmentnodisplay.Text = sda["EnrollmentNumber"].ToString();
                    lblenrno.Text = sda["EnrollmentNumber"].ToString();
                    txtExhRegNo.Text = sda["ApprenticeshipRegNumber"].ToString();
                    ddlPostApplied.SelectedValue = sda["PostApplied"].ToString();
                    // The Hindi proficiency panel is shown only when the stored value is exactly
                    // "Y".
                    if (Convert.ToString(sda["ProficiencyInHindi"]) == "Y")
                    {
                        divProficiency.Visible = true;
                    }
                    else
                    {
                        divProficiency.Visible = false;
                    }
                    ddlProficiencyHindi.SelectedValue = sda["ProficiencyInHindi"].ToString();
                    postloc = sda["PostLocation"].ToString();
                    txtFirstName.Text = sda["FirstName"].ToString();
                    txtMiddleName.Text = sda["MiddleName"].ToString();
                    txtLastName.Text = sda["LastName"].ToString();
                    ddlDD.SelectedValue = sda["dt"].ToString();
                    ddlMM.SelectedValue = sda["mnth"].ToString();
                    ddlYYYY.SelectedValue = sda["yr"].ToString();
                    // Age is shown twice: the labels carry unit words for display, and the text
                    // boxes hold the bare numbers.
                    lblYears.Text = sda["AgeYear"].ToString() + " Years ";
                    lblMonths.Text = sda["AgeMonth"].ToString() + " Months ";
                    lblDays.Text = sda["AgeDay"].ToString() + " Days.";
                    txtyears.Text = sda["AgeYear"].ToString();
                    txtmonths.Text = sda["AgeMonth"].ToString();
                    txtdays.Text = sda["AgeDay"].ToString();
                    lblDoB.Text = sda["DateOfBirth"].ToString();
                    rbGender.SelectedValue = sda["Gender"].ToString();
                    ddlReligion.SelectedValue = sda["Religion"].ToString();
                    ddlmaritalstatus.SelectedValue = sda["MaritalStatus"].ToString();
                    ddlcategory.SelectedValue = sda["Category"].ToString();
                    txtGuardianName.Text = sda["GuardianName"].ToString();
                    ddlrelationship.Text = sda["Relation"].ToString();
                    rbPhysicallychallenged.SelectedValue = sda["PhCh"].ToString();
                    // Any stored value other than "Not Applicable" rebuilds the dropdown with
                    // three fixed items before selecting it, so a stored disability value must
                    // match one of those items. For "Not Applicable" the dropdown keeps its
                    // existing items and enabled state.
                    if (sda["Disability"].ToString() != "Not Applicable")
                    {
                        ddlphydisability.Items.Clear();
                        ddlphydisability.Items.Add("-Select-");
                        ddlphydisability.Items.Add("Below 40");
                        ddlphydisability.Items.Add("Above 40");

                        ddlphydisability.SelectedValue = sda["Disability"].ToString();
                        ddlphydisability.Enabled = true;
                    }
                    else
                    {

                    }
                    txtAddressCorres1.Text = sda["AddCorr1"].ToString();
                    txtAddressCorres2.Text = sda["AddCorr2"].ToString();
                    txtAddressCorres3.Text = sda["AddCorr3"].ToString();
                    txtAddressCorresCity.Text = sda["AddCorrCity"].ToString();
                    txtAddressCorresDistrict.Text = sda["AddCorrDist"].ToString();
                    ddlStateUT.SelectedValue = sda["AddCorrState"].ToString();
                    txtPincodeCorres.Text = sda["AddCorrPinCode"].ToString();

                    txtPermanentAdd1.Text = sda["PermAdd1"].ToString();
                    txtPermanentAdd2.Text = sda["PermAdd2"].ToString();
                    txtPermanentAdd3.Text = sda["PermAdd3"].ToString();
                    txtPermanentAddCity.Text = sda["PermAddCity"].ToString();
                    txtPermanentAddDistrict.Text = sda["PermAddDist"].ToString();
                    ddlStateUTPermanent.SelectedValue = sda["PermAddState"].ToString();
                    txtPinCodePerm.Text = sda["PermAddPinCode"].ToString();

                    // "Same address" is set to yes only when all seven trimmed
                    // corresponding/permanent pairs are equal. For example, identical lines but
                    // different pin codes give no. btnBACK2_Click reads this selection to lock or
                    // unlock the permanent fields.
                    if ((sda["AddCorr1"].ToString().Trim()) == (sda["PermAdd1"].ToString().Trim()) && (sda["AddCorr2"].ToString().Trim()) == (sda["PermAdd2"].ToString().Trim()) && (sda["AddCorr3"].ToString().Trim()) == (sda["PermAdd3"].ToString().Trim()) && (sda["AddCorrCity"].ToString().Trim()) == (sda["PermAddCity"].ToString().Trim()) && (sda["AddCorrDist"].ToString().Trim()) == (sda["PermAddDist"].ToString().Trim()) && (sda["AddCorrState"].ToString().Trim()) == (sda["PermAddState"].ToString().Trim()) && (sda["AddCorrPinCode"].ToString().Trim()) == (sda["PermAddPinCode"].ToString().Trim()))
                    {
                        rbforSameAddress.SelectedIndex = 0;//yes
                    }
                    else
                    {
                        rbforSameAddress.SelectedIndex = 1;//no
                    }

                    txtEmailID.Text = sda["EmailId"].ToString();
                    txtAddressCorresTelephoneNo.Text = sda["Telephone"].ToString();
                    txtAddressCorresMobileNo.Text = sda["Mobileno"].ToString();
                }
                // If the reader has no rows, it is not explicitly closed here, and closing the
                // connection in finally ends it.
                sda.Close();
            }
        }

        catch (SqlException ex)
        {
            lblmsg.Text = ex.Message;
        }

        finally
        {
            // Runs even after an exception, so GetLocation always refills ddlAppliedSeatLocation
            // before the saved location is applied.
            conn.Close();
            GetLocation();
            // When the saved location is not among the reloaded items, the list is replaced by
            // that single value so it still displays. For example, a postloc absent from the list
            // leaves a one-item list containing just that value. If no row was read, postloc is
            // still "" and goes through the same logic.
            ListItem item = ddlAppliedSeatLocation.Items.FindByValue(postloc);
            if (item != null)
            {
                ddlAppliedSeatLocation.SelectedValue = postloc;
            }
            else
            {
                ddlAppliedSeatLocation.Items.Clear();
                ddlAppliedSeatLocation.Items.Add(postloc);
            }
        }
    }

    /// <summary>
    /// Copies the stored submission date for the enrollment number in txtEnrNo. The last row read
    /// wins, and no rows leaves txtDateofSubmission unchanged.
    /// </summary>
    private void GetDateOfSubmission()
    {
        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetDateOfSubmission", conn);
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = txtEnrNo.Text.Trim();
        try
        {
            conn.Open();
            SqlDataReader sda = cmd.ExecuteReader();
            if (sda.HasRows)
            {
                while (sda.Read())
                {
                    txtDateofSubmission.Text = sda["DateOfSubmission"].ToString();

                }
                sda.Close();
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

    /// <summary>
    /// Loads the HSLC, HSSLC, ITI and degree details for the enrollment number held in lblenrno.
    /// GetSchoolName runs first, ahead of the ddlSchool selection below.
    /// </summary>
    private void GetQualificationDetails()
    {
        GetSchoolName();
        SqlConnection conn = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetQualificationDetails", conn);
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Connection = conn;
        cmd.CommandType = CommandType.StoredProcedure;
        // This reads lblenrno rather than txtEnrNo, so it relies on GetPeronelInfo or the submit
        // flow having set it. btnNext1_Click calls this only when lblenrno is not empty.
        cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = lblenrno.Text.Trim();
        try
        {
            conn.Open();
            SqlDataReader sda = cmd.ExecuteReader();
            if (sda.HasRows)
            {
                while (sda.Read())
                {
                    txtQualDetailsHSLC.Text = sda["QualificationDetailsHSLC"].ToString();

                    // A stored "0" means the value was never entered, so it is shown as an empty
                    // box. For example, PercentageHSLC "0" gives "", and "72.5" gives "72.5". The
                    // same rule applies to every percentage and passing-year field below.
                    if (sda["PercentageHSLC"].ToString() == "0")
                    {
                        txtPerMarksHSLC.Text = "";
                    }
                    else
                    {
                        txtPerMarksHSLC.Text = sda["PercentageHSLC"].ToString();
                    }
                    if (sda["YearofPassingHSLC"].ToString() == "0")
                    {
                        txtYrPassHSLC.Text = "";
                    }
                    else
                    {
                        txtYrPassHSLC.Text = sda["YearofPassingHSLC"].ToString();
                    }
                    ddlStudy.SelectedValue = sda["Studywithin10kmHSLC"].ToString();
                    ddlSchool.SelectedValue = sda["Schoolid"].ToString();
                    // Only the exact text "Yes" selects the university from the dropdown. Any
                    // other value shows the free-text box instead and resets the dropdown to its
                    // first item, so a stale selection does not remain.
                    if (sda["Studywithin10kmHSLC"].ToString() == "Yes")
                    {
                        ddlUniversityHSLC.Visible = true;
                        txtUniversityHSLC.Visible = false;
                        ddlUniversityHSLC.SelectedValue = sda["UniversityHSLC"].ToString();
                        txtUniversityHSLC.Text = "";
                    }
                    else
                    {
                        ddlUniversityHSLC.Visible = false;
                        txtUniversityHSLC.Visible = true;
                        ddlUniversityHSLC.SelectedIndex = 0;
                        txtUniversityHSLC.Text = sda["UniversityHSLC"].ToString();
                    }

                    txtQualDetailsHSSLC.Text = sda["QualificationDetailsHSSLC"].ToString();
                    if (sda["PercentageHSSLC"].ToString() == "0")
                    {
                        txtPerMarksHSSLC.Text = "";
                    }
                    else
                    {
                        txtPerMarksHSSLC.Text = sda["PercentageHSSLC"].ToString();
                    }
                    if (sda["YearofPassingHSSLC"].ToString() == "0")
                    {
                        txtYrPassHSSLC.Text = "";
                    }
                    else
                    {
                        txtYrPassHSSLC.Text = sda["YearofPassingHSSLC"].ToString();
                    }
                    txtUniversityHSSLC.Text = sda["UniversityHSSLC"].ToString();
                    // An empty ITI qualification selects the first dropdown item instead of
                    // setting SelectedValue. The degree dropdown below follows the same rule.
                    if (sda["QualificationDetailsITI"].ToString() == "")
                    {
                        ddlQualDetailsITI.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlQualDetailsITI.SelectedValue = sda["QualificationDetailsITI"].ToString();
                    }
                    if (sda["PercentageITI"].ToString() == "0")
                    {
                        txtPerMarksITI.Text = "";
                    }
                    else
                    {
                        txtPerMarksITI.Text = sda["PercentageITI"].ToString();
                    }
                    if (sda["YearofPassingITI"].ToString() == "0")
                    {
                        txtYrPassITI.Text = "";
                    }
                    else
                    {
                        txtYrPassITI.Text = sda["YearofPassingITI"].ToString();
                    }
                    txtUniversityITI.Text = sda["UniversityITI"].ToString();
                    if (sda["QualificationDetailsDEGREE"].ToString() == "")
                    {
                        ddlQualDetailsDegree.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlQualDetailsDegree.SelectedValue = sda["QualificationDetailsDEGREE"].ToString();
                    }
                    if (sda["PercentageDEGREE"].ToString() == "0")
                    {
                        txtPerMarksDegree.Text = "";
                    }
                    else
                    {
                        txtPerMarksDegree.Text = sda["PercentageDEGREE"].ToString();
                    }
                    if (sda["YearofPassingDEGREE"].ToString() == "0")
                    {
                        txtYrPassDegree.Text = "";
                    }
                    else
                    {
                        txtYrPassDegree.Text = sda["YearofPassingDEGREE"].ToString();
                    }
                    txtUniversityDegree.Text = sda["UniversityDEGREE"].ToString();
                }
                sda.Close();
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
    /// <summary>
    /// Returns to view 1 with every step button orange, so no step is shown as current. It then
    /// re-runs the mobile-number lookup so the name and enrollment fields are current.
    /// </summary>
    protected void btnBack1_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 1;
        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Orange;
        btnEduDetails.BackColor = System.Drawing.Color.Orange;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;
        #region
        GetAPPNameAndEnrNo();
        if (Session["UserClick"] != null && Session["UserClick"].ToString() == "NEWUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "EXISTUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }

        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        #endregion
    }

    /// <summary>
    /// Moves to the qualification step (view 3) and marks its button green. Qualification data is
    /// loaded only when an enrollment number is already known.
    /// </summary>
    protected void btnNext1_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 3;
        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Orange;
        btnEduDetails.BackColor = System.Drawing.Color.Green;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;
        #region
        if (lblenrno.Text != "")
        {
            GetQualificationDetails();
        }
        // OPEN shows only the save-and-next button. COMPLETED shows plain back/next navigation
        // instead. If AppStatus has any other value, neither branch runs and the buttons keep
        // their previous visibility.
        if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "OPEN")
        {
            btnSAVENEXT2.Visible = true;
            btnNext2.Visible = false;
            btnBack2.Visible = false;
            rbtnQualification.SelectedIndex = 1;
        }
        if (Session["AppStatus"] != null && Convert.ToString(Session["AppStatus"]) == "COMPLETED")//if application status is completed so it cant be editable
        {
            btnSAVENEXT2.Visible = false;
            btnNext2.Visible = true;
            btnBack2.Visible = true;
            rbtnQualification.SelectedIndex = 0;//yes
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "NEWUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "EXISTUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        // A missing AppStatus is also treated as an expired session. When both keys are missing,
        // the script is written twice.
        if (Convert.ToString(Session["AppStatus"]).Trim() == "" || Convert.ToString(Session["AppStatus"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        #endregion
    }
    /// <summary>
    /// Moves to the personal-information step (view 2). The mobile number and email are first
    /// prefilled from the session, and GetPeronelInfo then overwrites them with stored values when
    /// a row is found. The session values therefore remain only for a new enrollment or when no row
    /// comes back.
    /// </summary>
    protected void btnBACK2_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;
        txtAddressCorresMobileNo.Text = Convert.ToString(Session["MobileNoLogin"]);
        txtEmailID.Text = Convert.ToString(Session["EmailId"]);
        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Green;
        btnEduDetails.BackColor = System.Drawing.Color.Orange;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;
        #region
        // "To Be Generated" marks an applicant with no enrollment number yet, so there is nothing
        // to load.
        if (txtEnrNo.Text != "To Be Generated")
        {
            GetPeronelInfo();
        }

        // When "same address" (item 0) is selected, the permanent-address fields are disabled so
        // they cannot diverge from the corresponding address. Otherwise they are editable.
        if (rbforSameAddress.Items[0].Selected)
        {
            txtPermanentAdd1.Enabled = false;
            txtPermanentAdd2.Enabled = false;
            txtPermanentAdd3.Enabled = false;
            txtPermanentAddCity.Enabled = false;
            txtPermanentAddDistrict.Enabled = false;
            txtPinCodePerm.Enabled = false;
            ddlStateUTPermanent.Enabled = false;
        }
        else
        {
            txtPermanentAdd1.Enabled = true;
            txtPermanentAdd2.Enabled = true;
            txtPermanentAdd3.Enabled = true;
            txtPermanentAddCity.Enabled = true;
            txtPermanentAddDistrict.Enabled = true;
            txtPinCodePerm.Enabled = true;
            ddlStateUTPermanent.Enabled = true;
        }
        if (Session["AppStatus"] != null && Convert.ToString(Session["AppStatus"]) == "OPEN")
        {
            btnSAVENEXT1.Visible = true;
            btnBack1.Visible = false;
            btnNext1.Visible = false;
        }
        // A completed application shows only Next and clears the submit message. It also displays
        // the enrollment number from the session, falling back to lblenrno when Session["Eno"] is
        // empty or missing.
        if (Session["AppStatus"] != null && Convert.ToString(Session["AppStatus"]) == "COMPLETED")//if application status is completed so it cant be editable
        {
            btnSAVENEXT1.Visible = false;
            btnBack1.Visible = false;
            btnNext1.Visible = true;
            lblSubmitMessage.Text = "";
            if (Convert.ToString(Session["Eno"]).Trim() == "")
            {
                txtEnrollmentnodisplay.Text = lblenrno.Text.Trim();
            }
            else
            {
                txtEnrollmentnodisplay.Text = Session["Eno"].ToString();
            }
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "NEWUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "EXISTUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        if (Convert.ToString(Session["AppStatus"]).Trim() == "" || Convert.ToString(Session["AppStatus"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        #endregion
    }
    /// <summary>
    /// Moves to the upload step (view 4) and, when an enrollment number is known, reloads the eight
    /// stored documents, photo and signature so that btnCR_Click's checks see them.
    /// </summary>
    protected void btnNEXT2_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 4;
        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Orange;
        btnEduDetails.BackColor = System.Drawing.Color.Orange;
        btnDocUpload.BackColor = System.Drawing.Color.Green;
        #region
        if (lblenrno.Text != "")
        {
            ViewAge1();
            ViewEducation1();
            ViewCaste1();
            ViewRegdCertificate1();
            ViewAddressProof1();
            ViewMarksheet1();
            GetPhoto1();
            GetSig1();
        }
        // For an open application, only the age, education, caste, photo and signature upload
        // controls are switched on here. The marksheet, registration and address upload controls
        // keep their existing visibility. The declaration starts on index 1, so btnCR_Click
        // requires the user to change it.
        if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "OPEN")
        {
            btnCR.Visible = true;
            btnBack3.Visible = false;
            btnViewApplication.Visible = false;
            btnAge.Visible = true;
            btnEducation.Visible = true;
            btnCaste.Visible = true;
            btnPhoto.Visible = true;
            btnSignature.Visible = true;

            FUAge.Visible = true;
            FUEducation.Visible = true;
            FUCaste.Visible = true;
            FUPhoto.Visible = true;
            FUSignature.Visible = true;
            rbDeclare.SelectedIndex = 1;//Default value=No Selected 
            lblFullName.Text = " ";

        }
        // For a completed application, all eight upload buttons and FileUpload controls are hidden
        // and the declaration shows as accepted. The name is built from the three name boxes with
        // single spaces, so "First", "" and "Last" give "( First  Last )" with two spaces in the
        // middle.
        if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "COMPLETED")//if application status is completed so it cant be editable
        {
            btnCR.Visible = false;
            btnBack3.Visible = true;
            btnViewApplication.Visible = true;
            btnAge.Visible = false;
            btnEducation.Visible = false;
            btnCaste.Visible = false;
            btnPhoto.Visible = false;
            btnSignature.Visible = false;
            btnMarksheet.Visible = false;
            btnRegdCertificate.Visible = false;
            btnAddressProof.Visible = false;
            FUAge.Visible = false;
            FUEducation.Visible = false;
            FUCaste.Visible = false;
            FUPhoto.Visible = false;
            FUSignature.Visible = false;
            FUMarksheet.Visible = false;
            FURegdCertificate.Visible = false;
            FUAddressProof.Visible = false;
            rbDeclare.SelectedIndex = 0;
            lblFullName.Text = "( " + txtFirstName.Text.Trim() + " " + txtMiddleName.Text.Trim() + " " + txtLastName.Text.Trim() + " )";
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "NEWUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "EXISTUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }
        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
        if (Convert.ToString(Session["AppStatus"]).Trim() == "" || Convert.ToString(Session["AppStatus"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }

        #endregion
    }
}
