/*
 * Handles the enrollment-number step after code sign-in. On every load it checks the mobile number
 * and code saved in session again, using SP_ApprenticeTrainee_ApplicantLogin with @Type 3. The
 * Show button looks up the typed number with CheckEnrollmentNo before moving to the form view.
 * Both calls use one shared connection field, so Page_Load has to close it before the click
 * handler opens it again.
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
    public class EnrollmentNoEntry : System.Web.UI.Page
    {
        protected TextBox txtEnrollmentNo;
        protected Button btnShow;

        SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["con"].ConnectionString);
        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString turns a missing session key into an empty string, so a user who is
            // not logged in is redirected before the session values below are dereferenced.
            if (System.Convert.ToString(Session["MobileNoLoginAdmin"]) == "")
            {
                Response.Redirect("ApplicationForm_new.aspx");
            }
          

           // Starts as "2", so if the call fails with a SqlException the finally still redirects
           // to AppForm_new.aspx. Only a returned value other than 2 keeps the user here; a DBNull
           // output becomes an empty string and also stays.
           string Success="2";
            SqlCommand cmd1 = new SqlCommand("SP_ApprenticeTrainee_ApplicantLogin", con);
            cmd1.CommandType = CommandType.StoredProcedure;
            // This runs on every request, postbacks included, and sends no @EmailID, unlike the
            // check on the login page.
            cmd1.Parameters.Add("@Type", SqlDbType.Int).Value = "3";
            cmd1.Parameters.Add("@MobileNo", SqlDbType.NVarChar, 10).Value = Session["MobileNoLoginAdmin"].ToString();
            cmd1.Parameters.Add("@MobileOTP", SqlDbType.NVarChar, 10).Value = Session["MobileNoLoginOTP"].ToString();
            SqlParameter OTSuccess = cmd1.Parameters.Add("@Success", SqlDbType.Int);
            OTSuccess.Direction = ParameterDirection.Output;
            {
                try
                {
                    con.Open();
                    cmd1.ExecuteNonQuery();                 
                    Success = OTSuccess.Value.ToString();
                }
                catch (SqlException ex)
                {
                }
                finally
                {
                    con.Close();
                    if (Success == "2") 
                    {
                        Response.Redirect("AppForm_new.aspx");
                    }
                    else
                    {
                    }
                }
            }
           
        }

        /// <summary>
        /// The trimmed text is stored under Eno before it is parsed, so a non-numeric entry such as
        /// "12a" stays in session while the user is told it was not found.
        /// </summary>
        protected void btnShow_Click(object sender, EventArgs e)
        {
            if (txtEnrollmentNo.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enter Enrollment No')", true);
               
            }
            else
            {
                Session["Eno"] = txtEnrollmentNo.Text.Trim();
                int enrollmentNo;
                if (!int.TryParse(Session["Eno"].ToString(), out enrollmentNo))
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enrollment No Not Found')", true);
                    return;
                }
                SqlCommand cmd = new SqlCommand("CheckEnrollmentNo", con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";
                cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = enrollmentNo;
                SqlParameter psuccess = cmd.Parameters.Add("@Success", SqlDbType.Int);
                psuccess.Direction = ParameterDirection.Output;
                try
                {


                    con.Open();
                    cmd.ExecuteNonQuery();
                    // CheckEnrollmentNo reports 1 for not found; any other value, including 0,
                    // moves on to ApplicationFormView.aspx.
                    if (System.Convert.ToInt32(psuccess.Value) == 1)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('Enrollment No Not Found')", true);
                        
                    }
                    else
                    {
                        Response.Redirect("ApplicationFormView.aspx");
                    }
                }
                catch (SqlException ex)
                {
                    // The exception text is encoded as a JavaScript string so that quotes in it
                    // cannot break the alert script.
                    ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
                }
                finally
                {
                    con.Close();
                }
            }
        }
    }
}
