/*
 * Handles the sign-in and signature-upload steps of a multi-view applicant form. A six-digit OTP
 * from a cryptographic random source is saved through a login stored procedure keyed by mobile,
 * email and advertisement "AT/2023D". Proceed then checks the OTP together with a captcha answer
 * held in session. On success it fills the Session keys RegId, AppStatus, MobileNoLogin and
 * EmailId, which btnProc_Click and other steps read later. Signature upload first asks the
 * database whether uploads are still allowed, then checks size, MIME type, a virus scan and the
 * extension before writing the bytes into a folder named from Session["Eno"].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;

using ApprenticeTrainee.ClamAV;
using ApprenticeTrainee;

public partial class ApplicationForm_new : System.Web.UI.Page
{
    /// <summary>
    /// Runs a chain of checks in a fixed order: upload still allowed, file present, size, MIME
    /// type, virus scan, then extension. The first failure shows an alert and stops there. Every
    /// branch sets MultiView1.ActiveViewIndex to 4 so the postback returns to the document-upload
    /// view.
    /// </summary>
    protected void btnSignature_Click(object sender, EventArgs e)
    {


        // SubmittedOtNot falls back to "N" when no row comes back or a SqlException occurs, so a
        // database failure also blocks the upload.
        string uploadAllow = SubmittedOtNot();

        if (uploadAllow == "N")
        {

            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);
            MultiView1.ActiveViewIndex = 4;
        }

        else
        {


            if (FUSignature.HasFile)
            {
                // FileContent.Length counts bytes, so the limit is 20000 bytes, not 20 KiB: a
                // 20000-byte file passes and a 20001-byte file is refused.
                if (FUSignature.FileContent.Length > 20000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max file size is 20 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                }
                else
                {

                    byte[] data;

                    // The posted stream is reused when it already is a MemoryStream, otherwise it
                    // is copied into a new one. ToArray then returns the whole buffer as a byte
                    // array for the MIME check, the scan and the final write.
                    using (var inputStream =
                            FUSignature.FileContent)
                    {
                        var memoryStream = inputStream as MemoryStream;
                        if (memoryStream == null)
                        {
                            memoryStream = new MemoryStream();
                            inputStream.CopyTo(memoryStream);
                        }
                        data = memoryStream.ToArray();
                    }
                    // Only the exact string "image/jpeg" passes; any other value returned by
                    // MIMECheck.GetMimeType, including a differently cased one, is refused.
                    string filetype = MIMECheck.GetMimeType(data, FUSignature.FileName);
                    if (filetype != "image/jpeg")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload jpg Only')", true);
                        MultiView1.ActiveViewIndex = 4;
                    }
                    else
                    {

                        // The same byte array that passed the MIME check is handed to the scanner,
                        // and the same bytes are written to disk later.
                        nClamAVFileScan fileScan = new nClamAVFileScan();

                        string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();

                        string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString();

                        // Only e_vresultval decides the outcome: the text "1" lets the upload
                        // continue and any other value is reported as an infected file.
                        if (n_vresultval != "1")
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);
                            MultiView1.ActiveViewIndex = 4;
                        }

                        else
                        {
                            // The extension is checked after the content checks and compared in
                            // lower case. "photo.JPG" passes, while "photo.jpeg" is refused even
                            // though its content already passed as image/jpeg. The return leaves
                            // the handler without writing anything.
                            var fileext = Path.GetExtension(FUSignature.PostedFile.FileName);
                            switch (fileext.ToLower())
                            {
                                case ".jpg":
                                    break;
                                default:
                                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload .jpg Only')", true);
                                    MultiView1.ActiveViewIndex = 4;
                                    return;
                            }
                            // Session["Eno"] must be set at this point, since calling ToString on
                            // a missing session value throws NullReferenceException.
                            string foldername = Session["Eno"].ToString();

                            // The per-enrolment folder is created on the first upload.
                            // Directory.CreateDirectory also creates any missing parent folders.
                            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                            {
                                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                            }

                            // For Eno 12345 the file becomes
                            // D:/APPRENTICESHIP2023D/12345/12345SIG.jpg. File.WriteAllBytes
                            // overwrites an existing file, so a second upload replaces the earlier
                            // signature.
                            string filename = Session["Eno"].ToString() + "SIG.jpg";
                            File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);
                            lblmsg.Text = "";
                            // RegisterClientScriptBlock is used here instead of
                            // RegisterStartupScript, under the same "showalert" key as the other
                            // alerts.
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Signature Succesfully Uploaded.')", true);
                            GetSig();
                            Type = "SIG";
                            UpdateUploadStatus();
                            MultiView1.ActiveViewIndex = 4;
                        }

                    }
                }
            }

            else
            {
                // Reached when FUSignature.HasFile is false, that is when no file was chosen or
                // the posted file is empty.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('" + "No files selected to Upload." + "')", true);
                MultiView1.ActiveViewIndex = 4;
            }

        }



    }

    /// <summary>
    /// To check weather the application is in draft status
    /// or submited.
    /// </summary>
    /// <returns></returns>
    private string SubmittedOtNot()
    {
        // "N" is the answer whenever nothing overwrites it: no rows, or a SqlException swallowed
        // by the empty catch.
        string rtn = "N";
        SqlConnection con = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("ApprenticeSubmittedOrNot", con);
        cmd.CommandType = CommandType.StoredProcedure;
        // The string "1" is given to an Int parameter; ADO.NET converts it when the command
        // executes, and it would throw there if it were not numeric.
        cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";

        // Convert.ToString turns a missing session value into "", so an empty or absent
        // Session["Eno"] makes the enrolment number come from the lblenrno label instead.
        if (System.Convert.ToString(Session["Eno"]).Trim() == "")
        {
            cmd.Parameters.Add("@EnrolmentNo", SqlDbType.Int).Value = lblenrno.Text.Trim();
        }
        else
        {
            cmd.Parameters.Add("@EnrolmentNo", SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
        }
        cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
        try
        {
            con.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            if (dr.HasRows == true)
            {
                // With several rows, each read overwrites rtn, so the last row's UploadAllow is
                // returned.
                while (dr.Read())
                {

                    rtn = dr["UploadAllow"].ToString();
                }
                dr.Close();
            }
        }
        catch (SqlException ex)
        {

        }
        finally
        {
            // The connection is closed in finally, on success and after a caught SqlException
            // alike. The reader is closed only on the HasRows path.
            con.Close();
        }

        return rtn;
    }

    /// <summary>
    /// For Apprentics confirmation for statements
    /// mentioned in declaration.
    /// </summary>
    protected void Declaration_Accepted(object sender, EventArgs e)
    {
        // With "Y", the three name parts are joined with single spaces inside brackets, so an
        // empty middle name gives "( First  Last )" with two spaces. Any other value blanks the
        // label. Both paths stay on view 4.
        if (rbDeclare.SelectedValue.ToString() == "Y")
        {

            lblFullName.Text = "( " + txtFirstName.Text.Trim() + " " + txtMiddleName.Text.Trim() + " " + txtLastName.Text.Trim() + " )";

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            lblFullName.Text = " ";
            MultiView1.ActiveViewIndex = 4;
        }
    }

    /// <summary>
    /// Checks that mobile and email are present and that the mobile has exactly 10 characters,
    /// then creates an OTP and stores it through SaveUserInformation. Only SqlException is caught;
    /// it is shown in lblmsg.
    /// </summary>
    protected void btnSendOTP_Click(object sender, EventArgs e)
    {


        if (txtMobile.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Mobile Number..!!" + "')", true);

        }
        else if (txtEmail.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Email ID..!!" + "')", true);
        }
        else
        {
            try
            {
                if (txtMobile.Text.Trim() != "")
                {

                    // Exactly ten characters pass, the size of the @MobileNo parameter.
                    if (txtMobile.Text.Trim().Length == 10)
                    {
                        // The OTP is generated here and only passed on; it is not kept in session,
                        // so later checking of it is left to the stored procedure.
                        string generator = GenerateOtp();

                        SaveUserInformation(generator);
                    }
                    else
                    {
                        txtMobile.Focus();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Enter Valid Mobile No.');", true);
                        return;

                    }

                }
            }
            catch (SqlException ex)
            {
                lblmsg.Text = ex.Message;
            }
        }
    }

    protected void ddlUniversityHSLC_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Keeps view 3 active after the dropdown's postback so the page does not switch to another
        // view.
        MultiView1.ActiveViewIndex = 3;
    }

    /// <summary>
    /// To Save the user inforamtion and the OTP for login
    /// </summary>
    /// <param name="OTP"></param>
    private void SaveUserInformation(string OTP)
    {
        if (txtMobile.Text != "")
        {
            SqlConnection con = new SqlConnection(connectionString1);
            SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
            cmd.Connection = con;
            cmd.CommandType = CommandType.StoredProcedure;
            // @Type "1" asks the procedure to record a new OTP, just as ResendOTP does;
            // btnProceed_Click calls the same procedure with "2" to verify it.
            cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";
            cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
            cmd.Parameters.Add("@EmailId", SqlDbType.NVarChar, 50).Value = txtEmail.Text.Trim();
            cmd.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 100).Value = OTP;
            cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
            // Session["UserClick"] must already be set, since ToString on a missing value throws
            // NullReferenceException before the try block is reached.
            cmd.Parameters.Add("@UserType", SqlDbType.NVarChar, 10).Value = Session["UserClick"].ToString().Trim();
            SqlParameter MsgOutput = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
            MsgOutput.Direction = ParameterDirection.Output;
            SqlParameter Success = cmd.Parameters.Add("@Success", SqlDbType.Int);
            Success.Direction = ParameterDirection.Output;
            SqlParameter pRegID = cmd.Parameters.Add("@RID", SqlDbType.NVarChar, 10);
            pRegID.Direction = ParameterDirection.Output;
            SqlParameter pResult = cmd.Parameters.Add("@Status", SqlDbType.NVarChar, 10);
            pResult.Direction = ParameterDirection.Output;
            try
            {
                con.Open();

                cmd.ExecuteNonQuery();
                // @Success 0 stores the registration id and status in session, enables the OTP box
                // and swaps the Send button for Resend. @Success 2 only shows the procedure's
                // message. Any other value changes nothing on the page.
                if (Convert.ToInt32(Success.Value) == 0)
                {
                    Session["RegId"] = pRegID.Value.ToString();
                    Session["AppStatus"] = pResult.Value.ToString();

                    // Removing the attribute undoes a "disabled" that markup or
                    // CheckApplicationActiveYN may have placed on the OTP box.
                    txtOTP.Attributes.Remove("disabled");
                    btnSendOTP.Visible = false;
                    btnResendOTP.Visible = true;

                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + MsgOutput.Value.ToString() + "')", true);

                }
                else if (Convert.ToInt32(Success.Value.ToString()) == 2)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + MsgOutput.Value.ToString() + "')", true);
                }
            }
            catch (SqlException ex)
            {
                lblmsg.Text = ex.Message;
            }
            finally
            {
                con.Close();
            }
        }
    }
    /// <summary>
    /// Applies the same checks as btnSendOTP_Click: mobile, then email, then exactly ten
    /// characters. It then sends a fresh OTP through ResendOTP instead of SaveUserInformation.
    /// </summary>
    protected void btnResendOTP_Click(object sender, EventArgs e)
    {
        if (txtMobile.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Mobile Number..!!" + "')", true);
           
        }
        else if (txtEmail.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Email ID..!!" + "')", true);
        }
        else
        {
            try
            {
                if (txtMobile.Text.Trim() != "")
                {
                    
                    if (txtMobile.Text.Trim().Length == 10)
                    {
                        string generator = GenerateOtp();
                        ResendOTP(generator);
                        
                    }
                    else
                    {
                        txtMobile.Focus();
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Enter Valid Mobile No.');", true);
                        return;

                    }
                }
            }
            catch (SqlException ex)
            {
                lblmsg.Text = ex.Message;
            }
        }
    }
    private void ResendOTP(string OTP)
    {
        if (txtMobile.Text != "")
        {
            SqlConnection con = new SqlConnection(connectionString1);
            SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
            cmd.Connection = con;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";
            cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
            cmd.Parameters.Add("@EmailId", SqlDbType.NVarChar, 50).Value = txtEmail.Text.Trim();
            cmd.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 100).Value = OTP;
            cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
            cmd.Parameters.Add("@UserType", SqlDbType.NVarChar, 10).Value = Session["UserClick"].ToString().Trim();
            SqlParameter MsgOutput = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
            MsgOutput.Direction = ParameterDirection.Output;
            try
            {

                con.Open();
                cmd.ExecuteNonQuery();

                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + MsgOutput.Value.ToString() + "')", true);
            }
            catch (SqlException ex)
            {
                lblmsg.Text = ex.Message;
            }
            finally
            {
                con.Close();
            }
        }
    }

    /// <summary>
    /// Four random bytes are read as an unsigned int; modulo 899999 gives 0 to 899998, and adding
    /// 100000 gives 100000 to 999998, so the OTP always has six digits. For example, 1000000 %
    /// 899999 = 100001, which gives "200001".
    /// </summary>
    private static string GenerateOtp()
    {
        byte[] bytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        return Convert.ToString(100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999));
    }

    private void CheckApplicationActiveYN()
    {

        SqlConnection con = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("CheckApplicationActiveYN", con);
        cmd.Connection = con;
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
        SqlParameter MsgOutput = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
        MsgOutput.Direction = ParameterDirection.Output;
        SqlParameter Success = cmd.Parameters.Add("@Success", SqlDbType.Int);
        Success.Direction = ParameterDirection.Output;
        try
        {


            con.Open();
            cmd.ExecuteNonQuery();

            if (Convert.ToInt32(Success.Value) == 1)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + MsgOutput.Value.ToString() + "')", true);
                txtOTP.Attributes.Add("disabled", "disabled");
                btnSendOTP.Attributes.Add("disabled", "disabled");
                btnResendOTP.Attributes.Add("disabled", "disabled");
                btnProceed.Attributes.Add("disabled", "disabled");
                txtCaptcha.Attributes.Add("disabled", "disabled");
            }
            else
            {
                txtOTP.Attributes.Remove("disabled");
                btnSendOTP.Attributes.Remove("disabled");
                btnResendOTP.Attributes.Remove("disabled");
                btnProceed.Attributes.Remove("disabled");
                txtCaptcha.Attributes.Remove("disabled");
            }
        }

        catch (SqlException ex)
        {
            lblmsg.Text = ex.Message;
        }
        finally
        {
            con.Close();
        }
    }
    /// <summary>
    /// Requires email, mobile and OTP in that order, then the captcha, and only then calls the
    /// login procedure. Each failure shows one alert and stops.
    /// </summary>
    protected void btnProceed_Click(object sender, EventArgs e)
    {
        if (txtEmail.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Email ID..!!" + "')", true);
        }
        else if (txtMobile.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter Mobile Number..!!" + "')", true);
        }
        else if (txtOTP.Text.Trim() == "")
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Enter OTP..!!" + "')", true);
        }
        else
        {
            string captchaval = txtCaptcha.Text.Trim();
            // The comparison is exact and case-sensitive after trimming the input. A missing
            // captcha session value is refused like a wrong answer.
            if (Session["LoyatyMathCaptcha"] == null || captchaval != Session["LoyatyMathCaptcha"].ToString())
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + "Invallid Captcha.Please Check Again..!!" + "')", true);

            }
            else
            {
                SqlConnection con = new SqlConnection(connectionString1);
                SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
                cmd.Connection = con;
                cmd.CommandType = CommandType.StoredProcedure;
                // @Type "2" is the verification call, matching the mobile, email and OTP against
                // what the Type 1 call stored.
                cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "2";
                cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
                cmd.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 10).Value = txtOTP.Text.Trim();
                cmd.Parameters.Add("@EmailID", SqlDbType.NVarChar, 50).Value = txtEmail.Text.Trim();
                cmd.Parameters.Add("@AdvertisementNo", SqlDbType.NVarChar, 50).Value = "AT/2023D";
                cmd.Parameters.Add("@UserType", SqlDbType.NVarChar, 10).Value = Session["UserClick"].ToString().Trim();
                SqlParameter MsgOutput = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
                MsgOutput.Direction = ParameterDirection.Output;
                // @Success is declared NVarChar here, unlike the Int used in SaveUserInformation.
                // Its text is therefore parsed with Convert.ToInt32, and the catch below handles
                // only SqlException.
                SqlParameter Success = cmd.Parameters.Add("@Success", SqlDbType.NVarChar, 100);
                Success.Direction = ParameterDirection.Output;
                SqlParameter pRegID = cmd.Parameters.Add("@RID", SqlDbType.NVarChar, 10);
                pRegID.Direction = ParameterDirection.Output;
                SqlParameter pResult = cmd.Parameters.Add("@Status", SqlDbType.NVarChar, 10);
                pResult.Direction = ParameterDirection.Output;
                try
                {

                    con.Open();
                    cmd.ExecuteNonQuery();
                    if (Convert.ToInt32(Success.Value.ToString()) == 0)
                    {
                        // These four session keys are what btnProc_Click and later steps read
                        // back, so they are written before any of the view setup below.
                        Session["RegId"] = pRegID.Value.ToString();
                        Session["AppStatus"] = pResult.Value.ToString();
                        Session["MobileNoLogin"] = txtMobile.Text.Trim();
                        Session["EmailId"] = txtEmail.Text.Trim();
                        MultiView1.ActiveViewIndex = 2;
                        btnLogin.BackColor = System.Drawing.Color.Orange;
                        btnSignin.BackColor = System.Drawing.Color.Orange;
                        btnPerInfo.BackColor = System.Drawing.Color.Green;
                        btnEduDetails.BackColor = System.Drawing.Color.Orange;
                        btnDocUpload.BackColor = System.Drawing.Color.Orange;
                       
                        // An empty txtEnrNo after GetAPPNameAndEnrNo becomes the placeholder "To
                        // Be Generated", and GetPeronelInfo runs only when a real number is shown.
                        GetAPPNameAndEnrNo();
                        if(txtEnrNo.Text =="")
                        {
                            txtEnrNo.Text = "To Be Generated";
                        }
                        if (txtEnrNo.Text != "To Be Generated")
                        {
                            GetPeronelInfo();
                        }

                        // When the first option of rbforSameAddress is selected, the permanent
                        // address fields are disabled; otherwise they stay editable.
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
                        // "OPEN" shows Save-and-Next and selects index 1 of both radio lists.
                        // "COMPLETED" shows Next, selects index 0 and loads the submission date.
                        // Any other status leaves these controls as they were.
                        if (Session["AppStatus"] != null)
                        {
                            if (Session["AppStatus"].ToString() == "OPEN")
                            {
                                btnSAVENEXT1.Visible = true;
                                btnNext1.Visible = false;
                                btnBack1.Visible = false;
                                rbtnCriteria.SelectedIndex = 1;
                                rbtnCaste.SelectedIndex = 1;
                                txtAppStatus.Text = "INCOMPLETED";
                            }
                        }
                        if (Session["AppStatus"] != null)
                        {
                            if (Session["AppStatus"].ToString() == "COMPLETED")
                            {
                                btnSAVENEXT1.Visible = false;
                                btnNext1.Visible = true;
                                btnBack1.Visible = false;
                                rbtnCriteria.SelectedIndex = 0;
                                rbtnCaste.SelectedIndex = 0;

                                txtAppStatus.Text = "COMPLETED";

                                GetDateOfSubmission();
                            }
                        }
                        // "NEWUSER" and "EXISTUSER" lead to the same panel visibility; any other
                        // value leaves the panels unchanged.
                        if (Session["UserClick"] != null)
                        {

                            if (Convert.ToString(Session["UserClick"]) == "NEWUSER")
                            {
                                divlogin.Visible = false;
                                divsignin.Visible = false;
                                divPerInfo.Visible = true;
                                divEduDetails.Visible = true;
                                divDocsUpload.Visible = true;

                            }
                        }
                        if (Session["UserClick"] != null)
                        {
                            if (Convert.ToString(Session["UserClick"]) == "EXISTUSER")
                            {
                                divlogin.Visible = false;
                                divsignin.Visible = false;
                                divPerInfo.Visible = true;
                                divEduDetails.Visible = true;
                                divDocsUpload.Visible = true;

                            }
                        }

                        // The correspondence mobile and email are filled from the values just
                        // saved in session, so they match the credentials that passed
                        // verification.
                        txtAddressCorresMobileNo.Text = Session["MobileNoLogin"].ToString();
                        txtEmailID.Text = Session["EmailId"].ToString();

                        // GetPeronelInfo and the address toggle run a second time here, after the
                        // contact fields are filled.
                        if (txtEnrNo.Text != "To Be Generated")
                        {
                            GetPeronelInfo();
                        }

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
                        // An empty UserClick or AppStatus writes a script into the response that
                        // alerts and then sends the browser to AppForm_new.aspx.
                        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
                        {
                            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                        }

                        if (Convert.ToString(Session["AppStatus"]).Trim() == "" || Convert.ToString(Session["AppStatus"]).Trim() == null)
                        {
                            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                        }
                    }
                    else if (Convert.ToInt32(Success.Value.ToString()) == 2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + MsgOutput.Value.ToString() + "')", true);
                    }
                }
                catch (SqlException ex)
                {
                    lblmsg.Text = ex.Message;
                }
                finally
                {
                    con.Close();
                }
            }
        }



    }
    /// <summary>
    /// Returns to the personal-information view from session values set by btnProceed_Click.
    /// MobileNoLogin, EmailId and AppStatus must all be present, or ToString throws
    /// NullReferenceException. Unlike btnProceed_Click, it does not set txtAppStatus or load the
    /// submission date.
    /// </summary>
    protected void btnProc_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;

         txtAddressCorresMobileNo.Text = Session["MobileNoLogin"].ToString();
        txtEmailID.Text =  Session["EmailId"].ToString();




        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Green;
        btnEduDetails.BackColor = System.Drawing.Color.Orange;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;
        if (txtEnrNo.Text != "To Be Generated")
        {
            GetPeronelInfo();
        }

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
        if (Session["AppStatus"].ToString() == "OPEN")
        {
            btnSAVENEXT1.Visible = true;
            btnNext1.Visible = false;
            btnBack1.Visible = false;
            rbtnCriteria.SelectedIndex = 1;
            rbtnCaste.SelectedIndex = 1;
        }
        if (Session["AppStatus"].ToString() == "COMPLETED")
        {
            btnSAVENEXT1.Visible = false;
            btnNext1.Visible = true;
            btnBack1.Visible = false;
            rbtnCriteria.SelectedIndex = 0;
            rbtnCaste.SelectedIndex = 0;


        }

    }
    /// <summary>
    /// Sends the correspondence mobile, Session["Eno"] and the date of birth to the update
    /// procedure. Only a SqlException is caught and shown in lblmsg.
    /// </summary>
    private void UpdateApplicant_Login()
    {
        SqlConnection conn1 = new SqlConnection(connectionString1);
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_UpdateApplicant_Login", conn1);
        cmd.Connection = conn1;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Connection = conn1;
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtAddressCorresMobileNo.Text.Trim();
        cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = Session["Eno"].ToString();

        // DateTime.Parse uses the current culture and runs outside the try block, so unparsable
        // text in lblDoB throws FormatException before any database call.
        cmd.Parameters.Add("@DOB", SqlDbType.Date).Value = DateTime.Parse(lblDoB.Text);

        try
        {

            conn1.Open();
            cmd.ExecuteNonQuery();

        }
        catch (SqlException ex)
        {
            lblmsg.Text = ex.Message;
        }
        finally
        {
            conn1.Close();
        }

    }
}
