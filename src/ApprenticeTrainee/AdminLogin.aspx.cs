/*
 * Runs a two-step sign-in page. The user enters a 10-character mobile number and an email, asks
 * for a one-time code, then submits that code with a captcha answer. Send and Resend make a
 * six-digit code and pass it, with the contact details, to SP_ApprenticeTrainee_ApplicantLogin
 * using @Type 1. Proceed calls the same procedure with @Type 3 to check the typed code. The
 * procedure answers through @Success, where 0 means accepted and 2 means a message to show in an
 * alert. A successful send stores RegId and AppStatus in session, and Proceed moves on only when
 * AppStatus is present, so a send must succeed in the same session first.
 */
namespace ApprenticeTrainee
{
    using System;
    using System.Data;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;
    using System.Security.Cryptography;
    public class AdminLogin : System.Web.UI.Page
    {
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
        protected Label lblmsg;

        /// <summary>
        /// Read from the "con" connection string whenever the page object is created, which happens
        /// on each request; every database call on this page builds its own SqlConnection from it.
        /// </summary>
        string connectionString1 = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["con"].ConnectionString;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // On a first GET the session is cleared and abandoned, so RegId, AppStatus or
                // login keys from an earlier visit cannot carry into a new sign-in; postbacks keep
                // the session, so what Send OTP stores survives until Proceed.
                Session.Abandon();
                Session.Clear();
               
            }
        }

        /// <summary>
        /// Builds a six-digit code from four cryptographically random bytes: the unsigned 32-bit
        /// value is reduced modulo 899999 and offset by 100000, giving 100000 to 999998. For
        /// example, a value of 900000 gives 900000 % 899999 = 1, so the code is "100001".
        /// </summary>
        private static string GenerateOTP()
        {
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                uint value = BitConverter.ToUInt32(bytes, 0);
                // The remainder is below 899999, so the cast to int cannot overflow.
                return Convert.ToString(100000 + (int)(value % 899999));
            }
        }

        /// <summary>
        /// Checks mobile, then email, then length; only a trimmed mobile of exactly 10 characters
        /// leads to a code being generated and saved. The characters themselves are not checked
        /// here.
        /// </summary>
        protected void btnSendOTP_Click(object sender, EventArgs e)
        {
            if (txtMobile.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Mobile Number..!!')", true);
            }
            else if (txtEmail.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Email ID..!!')", true);
            }
            else
            {
                try
                {
                    if (!txtMobile.Text.Trim().Equals(""))
                    {
                        // Trim removes only leading and trailing spaces, so "98765 43210" is 11
                        // characters long and is rejected.
                        if (txtMobile.Text.Trim().Length == 10)
                        {
                            string OTP = GenerateOTP();
                            SaveUserInformation(OTP);
                        }
                        else
                        {
                            txtMobile.Focus();
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Please Enter Valid Mobile No.');", true);
                            return;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // A SqlException reaching this point is shown as raw text in lblmsg rather
                    // than as an alert.
                    lblmsg.Text = ex.Message;
                }
            }
        }

        private void SaveUserInformation(string OTP)
        {
            if (txtMobile.Text != "")
            {
                SqlConnection con = new SqlConnection(connectionString1);
                SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
                cmd.Connection = con;
                cmd.CommandType = CommandType.StoredProcedure;
                // @Type is declared Int but given the string "1"; ADO.NET converts it to the
                // integer 1 when the command runs.
                cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";
                // The NVarChar sizes limit what is sent: 10 characters for the mobile and 50 for
                // the email; the length check in the caller keeps the mobile within its 10.
                cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
                cmd.Parameters.Add("@EmailId", SqlDbType.NVarChar, 50).Value = txtEmail.Text.Trim();
                cmd.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 100).Value = OTP;
                cmd.Parameters.Add("@UserType", SqlDbType.NVarChar, 10).Value = "NEWUSER";
                SqlParameter pmsg = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
                pmsg.Direction = ParameterDirection.Output;
                SqlParameter psuccess = cmd.Parameters.Add("@Success", SqlDbType.Int);
                psuccess.Direction = ParameterDirection.Output;
                SqlParameter RID = cmd.Parameters.Add("@RID", SqlDbType.NVarChar, 10);
                RID.Direction = ParameterDirection.Output;
                SqlParameter pStatus = cmd.Parameters.Add("@Status", SqlDbType.NVarChar, 10);
                pStatus.Direction = ParameterDirection.Output;
                try
                {

                    con.Open();
                    cmd.ExecuteNonQuery();
                    if (System.Convert.ToInt32(psuccess.Value) == 0)
                    {
                        // btnProceed_Click relies on these values: if AppStatus is empty there,
                        // the user is sent back to this page instead of moving on.
                        Session["RegId"] = RID.Value.ToString();
                        Session["AppStatus"] = pStatus.Value.ToString();
                        // Removing the HTML disabled attribute lets the browser accept input in
                        // txtOTP. Send is hidden and Resend shown, so later requests for a code go
                        // through ResendOTP.
                        txtOTP.Attributes.Remove("disabled");
                        btnSendOTP.Visible = false;
                        btnResendOTP.Visible = true;
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + pmsg.Value.ToString() + "')", true);
                    }
                    else if (System.Convert.ToInt32(psuccess.Value.ToString()) == 2)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + pmsg.Value.ToString() + "')", true);
                    }
                }
                catch (SqlException ex)
                {
                    lblmsg.Text = ex.Message;
                }
                finally
                {
                    // The connection is closed on success and after a SqlException alike.
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Same checks as btnSendOTP_Click, but the new code goes to ResendOTP, which leaves
        /// session values and button state as they are.
        /// </summary>
        protected void btnResendOTP_Click(object sender, EventArgs e)
        {
            if (txtMobile.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Mobile Number..!!')", true);
            }
            else if (txtEmail.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Email ID..!!')", true);
            }
            else
            {
                try
                {
                    if (!txtMobile.Text.Trim().Equals(""))
                    {
                        if (txtMobile.Text.Trim().Length == 10)
                        {
                            string OTP = GenerateOTP();
                            ResendOTP(OTP);
                        }
                        else
                        {
                            txtMobile.Focus();
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Please Enter Valid Mobile No.');", true);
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

        protected void btnProceed_Click(object sender, EventArgs e)
        {
            if (txtEmail.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Email ID..!!')", true);
            }
            else if (txtMobile.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Mobile Number..!!')", true);
            }
            else if (txtOTP.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter OTP..!!')", true);
            }
            else
            {
                string CText = txtCaptcha.Text.Trim();
                if (Session["LoyatyMathCaptcha"] == null || CText != Session["LoyatyMathCaptcha"].ToString())
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Invallid Captcha.Please Check Again..!!')", true);
                    return;
                }
                else
                {
                    SqlConnection con = new SqlConnection(connectionString1);
                    SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
                    cmd.Connection = con;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "3";
                    cmd.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = txtMobile.Text.Trim();
                    // Unlike the send path, @MobileOTP is sized 10 here; a six-digit code fits.
                    cmd.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 10).Value = txtOTP.Text.Trim();
                    cmd.Parameters.Add("@EmailID", SqlDbType.NVarChar, 50).Value = txtEmail.Text.Trim();
                    SqlParameter pmsg = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
                    pmsg.Direction = ParameterDirection.Output;
                    SqlParameter psuccess = cmd.Parameters.Add("@Success", SqlDbType.Int);
                    psuccess.Direction = ParameterDirection.Output;
                    try
                    {
                        con.Open();
                        cmd.ExecuteNonQuery();
                        if (System.Convert.ToInt32(psuccess.Value) == 0)
                        {
                            // EnrollmentNoEntry reads the mobile and code back from these keys and
                            // checks them again on every load.
                            Session["MobileNoLoginAdmin"] = txtMobile.Text.Trim();
                            Session["MobileNoLoginOTP"] = txtOTP.Text.Trim();
                            Session["EmailId"] = txtEmail.Text.Trim();                            
                            // AppStatus is set only by a successful send, and a first GET of this
                            // page abandons the session, so an empty value means no send has
                            // succeeded since then. The user is sent back to this page by inline
                            // script rather than a server redirect.
                            if (System.Convert.ToString(Session["AppStatus"]).Trim() == "" || System.Convert.ToString(Session["AppStatus"]).Trim() == null)
                            {
                                Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AdminLogin.aspx'; </script>");
                            }
                            else
                            {
                                // Response.Redirect ends the request by throwing
                                // ThreadAbortException, which the SqlException handler does not
                                // catch; the finally still closes the connection.
                                Response.Redirect("EnrollmentNoEntry.aspx");
                            }

                        }
                        else if (System.Convert.ToInt32(psuccess.Value.ToString()) == 2)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + pmsg.Value.ToString() + "')", true);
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
                cmd.Parameters.Add("@UserType", SqlDbType.NVarChar, 10).Value = "NEWUSER";
                SqlParameter pmsg = cmd.Parameters.Add("@msg", SqlDbType.NVarChar, 100);
                pmsg.Direction = ParameterDirection.Output;
                try
                {

                    con.Open();
                    cmd.ExecuteNonQuery();
                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + pmsg.Value.ToString() + "')", true);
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
}
