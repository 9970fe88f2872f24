/*
 * Handles navigation and document listing for the multi-step application form. The form is one
 * MultiView whose active index picks the step, and the step buttons are recoloured to mark the
 * current one. Session values carry state across postbacks and redirects: UserClick and AppStatus
 * decide which panels and navigation buttons show, and Eno names the applicant, except in the
 * viewers ending in 1, which use the enrolment label instead. Each document viewer looks for one
 * fixed-name PDF in a per-applicant folder, binds the match to its grid and switches to view 4.
 * The school dropdown is refilled from the database each time the study choice changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;



using System.Web;

using System.Web.UI;
using System.Web.UI.WebControls;

public partial class ApplicationForm_new : System.Web.UI.Page
{
    static string Type = String.Empty;

    /// <summary>
    /// Read from the connection string named con each time a page instance is created; if that
    /// entry is missing, ConnectionStrings returns null and the page fails while it is being
    /// constructed.
    /// </summary>
    string connectionString1 = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["con"].ConnectionString;


    /// <summary>
    /// Returns to the education step (view 3) and restores its state. Qualifications are reloaded
    /// when an enrolment number is known, then the navigation buttons and panels are set from the
    /// session flags.
    /// </summary>
    protected void btnBack3_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 3;
        btnLogin.BackColor = System.Drawing.Color.Orange;
        btnSignin.BackColor = System.Drawing.Color.Orange;
        btnPerInfo.BackColor = System.Drawing.Color.Orange;
        btnEduDetails.BackColor = System.Drawing.Color.Green;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;

        // An empty label means no applicant is loaded yet, so there is nothing to fetch.
        if (lblenrno.Text != "")
        {
            GetQualificationDetails();
        }

        // An open application can still be edited, so only save-and-next is offered; a completed
        // one gets plain back and next buttons instead.
        if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "OPEN")
        {
          
            btnSAVENEXT2.Visible = true;
            btnBack2.Visible = false;
            btnNext2.Visible = false;
            
        }
        if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "COMPLETED")
        {
           
            btnSAVENEXT2.Visible = false;
            btnBack2.Visible = true;
            btnNext2.Visible = true;
        }

        // Both user kinds get the same layout: login and sign-in hidden, and the three form
        // sections shown.
        if (Session["UserClick"] != null && Session["UserClick"].ToString() == "NEWUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }

        if (Session["UserClick"] != null && Session["UserClick"].ToString() == "EXISTUSER")
        {
            divlogin.Visible = false;
            divsignin.Visible = false;
            divPerInfo.Visible = true;
            divEduDetails.Visible = true;
            divDocsUpload.Visible = true;
        }

        // Convert.ToString turns a missing session value into an empty string, so this catches a
        // lost session. The script is written into the response and makes the browser alert and go
        // to the landing page, but the steps above have already run.
        if (Convert.ToString(Session["UserClick"]).Trim() == "" || Convert.ToString(Session["UserClick"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }

        // Same check for AppStatus; when both values are missing, the alert script is written
        // twice.
        if (Convert.ToString(Session["AppStatus"]).Trim() == "" || Convert.ToString(Session["AppStatus"]).Trim() == null)
        {
            Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
        }
    }



    /// <summary>
    /// Shows the first view and marks sign-in as the current step.
    /// </summary>
    protected void btnSignin_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 0;
        btnSignin.BackColor = System.Drawing.Color.Green;
        btnPerInfo.BackColor = System.Drawing.Color.Orange;
        btnEduDetails.BackColor = System.Drawing.Color.Orange;
        btnDocUpload.BackColor = System.Drawing.Color.Orange;
    }

    /// <summary>
    /// Falls back to the enrolment label when the session holds no Eno, so Eno is set before the
    /// redirect to the view page.
    /// </summary>
    protected void btnViewApplication_Click(object sender, EventArgs e)
    {
        if (Convert.ToString(Session["Eno"]).Trim() == "")
        {
            Session["Eno"] = lblenrno.Text.Trim();
        }
        Response.Redirect("ApplicationFormView.aspx");
    }


    /// <summary>
    /// The postback from a selection change would otherwise leave the view as is; setting index 3
    /// keeps the user on the education step.
    /// </summary>
    protected void ddlYrPassDiploma_SelectedIndexChanged(object sender, EventArgs e)
    {
        
        MultiView1.ActiveViewIndex = 3;
    }

    /// <summary>
    /// The user kind goes into session before the redirect, because the redirect starts a new
    /// request and only session state carries over to it.
    /// </summary>
    protected void btnExistingUser_Click(object sender, EventArgs e)
    {
        Session["UserClick"] = "EXISTUSER";
        Response.Redirect("ApplicationForm_new.aspx");
        btnExistingUser.Visible = false;
        btnNewUser.Visible = true;
    }
    protected void ddlQualDetailsITI_SelectedIndexChanged(object sender, EventArgs e)
    {
       
        MultiView1.ActiveViewIndex = 3;
    }
    protected void ddlQualDetailsDegree_SelectedIndexChanged(object sender, EventArgs e)
    {
      
        MultiView1.ActiveViewIndex = 3;
    }
    protected void ddlQualDetailsDiploma_SelectedIndexChanged(object sender, EventArgs e)
    {
       
        MultiView1.ActiveViewIndex = 3;
    }
    protected void btnNewUser_Click(object sender, EventArgs e)
    {
        Session["UserClick"] = "NEWUSER";

        Response.Redirect("ApplicationForm_new.aspx");

        btnExistingUser.Visible = true;
        btnNewUser.Visible = false;
    }

    /// <summary>
    /// Rebuilds the school list from scratch on every call. The placeholder with value "0" is
    /// always at index 0, which callers rely on to reset the selection. A SqlException is shown as
    /// an alert and leaves only the placeholder.
    /// </summary>
    private void GetSchoolName()
    {
        ddlSchool.Items.Clear();

        ListItem lstBlank = new ListItem();
        lstBlank.Text = "--Select School--";
        lstBlank.Value = "0";

        ddlSchool.Items.Add(lstBlank);


        SqlConnection con = new SqlConnection(connectionString1);

        // Runs the stored procedure named Apprentice; its result set must have SchoolName and
        // SchoolId columns, which are read per row below.
        SqlCommand cmd = new SqlCommand("Apprentice");
        cmd.Connection = con;
        cmd.CommandType = CommandType.StoredProcedure;

        cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "1";



        try
        {
            // Opening inside the try lets a failed open that is reported as SqlException reach the
            // alert; finally closes the connection on every path.
            con.Open();
            SqlDataReader dr = cmd.ExecuteReader();
            // With no rows the list keeps only the placeholder.
            if (dr.HasRows == true)
            {

                while (dr.Read())
                {
                    lstBlank = new ListItem();
                    // Text is what the user sees and Value holds the id, so SelectedValue yields
                    // the school id.
                    lstBlank.Text = dr["SchoolName"].ToString();
                    lstBlank.Value = dr["SchoolId"].ToString();

                    ddlSchool.Items.Add(lstBlank);

                }
                dr.Close();

            }
        }
        catch (SqlException ex)
        {
            // JavaScriptStringEncode escapes quotes and line breaks in the message, so the alert's
            // string literal stays valid script.
            ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
        finally
        {
            con.Close();

        }

    }
    /// <summary>
    /// Refilling the schools first drops any earlier school selection. With Yes, the university is
    /// picked from its dropdown and the school is enabled. Otherwise the university is typed in,
    /// both dropdowns go back to index 0 and the school is locked.
    /// </summary>
    protected void ddlStudy_SelectedIndexChanged(object sender, EventArgs e)
    {

        GetSchoolName();

        if (ddlStudy.SelectedValue.Trim() == "Yes")
        {
           
            txtUniversityHSLC.Text = "";
            txtUniversityHSLC.Visible = false;
            ddlUniversityHSLC.Visible = true;
            ddlSchool.Enabled = true;
            MultiView1.ActiveViewIndex = 3;
        }
        else
        {
            txtUniversityHSLC.Visible = true;
            ddlUniversityHSLC.Visible = false;
            // Index 0 is the placeholder, value 0, that GetSchoolName always adds first.
            ddlSchool.SelectedIndex = 0;
            ddlSchool.Enabled = false;
            // Needs at least one item in the university list, otherwise setting index 0 throws
            // ArgumentOutOfRangeException.
            ddlUniversityHSLC.SelectedIndex = 0;
            MultiView1.ActiveViewIndex = 3;
        }
    }

    /// <summary>
    /// Locates the applicant's registration certificate by Eno. For example, Eno E123 gives the
    /// folder D:/APPRENTICESHIP2023D/E123 and the file E123REGDCERTIFICATE.pdf. Eno must be in
    /// session, because calling ToString on a missing value throws.
    /// </summary>
    private void ViewRegdCertificate()
    {
        string filename = Session["Eno"].ToString().Trim() + "REGDCERTIFICATE.pdf";

        // Creating the folder when it is absent keeps Directory.GetFiles from throwing
        // DirectoryNotFoundException on a first visit.
        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }


        // The pattern is the full file name rather than a mask, so only that file is looked for in
        // the folder.
        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                // Each item shows the bare file name and keeps the full path as its value for the
                // grid.
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvRegdCertificate.DataSource = files;
            gvRegdCertificate.DataBind();

            lblmsg.Text = "";
            // Switches to view 4, where the bound list is shown.
            MultiView1.ActiveViewIndex = 4;

        }
        else
        {

        }


    }


    /// <summary>
    /// Same lookup as ViewRegdCertificate but keyed by the enrolment label, for when the number is
    /// on the page rather than in session. An empty label makes it search the base folder for a
    /// file named just REGDCERTIFICATE.pdf.
    /// </summary>
    private void ViewRegdCertificate1()
    {
        string filename = lblenrno.Text.Trim() + "REGDCERTIFICATE.pdf";

        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvRegdCertificate.DataSource = files;
            gvRegdCertificate.DataBind();

            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;
        }
        else
        {

        }
    }


    /// <summary>
    /// Address-proof counterpart of ViewRegdCertificate; only the file suffix and the target grid
    /// differ.
    /// </summary>
    private void ViewAddressProof()
    {
        string filename = Session["Eno"].ToString().Trim() + "ADDRESSPROOF.pdf";

        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }


        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {

            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {

                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvAddressProof.DataSource = files;
            gvAddressProof.DataBind();

            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;
        }
        else
        {

        }


    }

    /// <summary>
    /// Label-keyed variant of ViewAddressProof.
    /// </summary>
    private void ViewAddressProof1()
    {
        string filename = lblenrno.Text.Trim() + "ADDRESSPROOF.pdf";

        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvAddressProof.DataSource = files;
            gvAddressProof.DataBind();

            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;
        }
        else
        {

        }
    }

    /// <summary>
    /// Marksheet counterpart: it looks for the file Eno plus MARKSHEET.pdf and binds it to
    /// gvMarksheet.
    /// </summary>
    private void ViewMarksheet()
    {
        string filename = Session["Eno"].ToString().Trim() + "MARKSHEET.pdf";

        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }


        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvMarksheet.DataSource = files;
            gvMarksheet.DataBind();

            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;

        }
        else
        {

        }


    }

    /// <summary>
    /// Label-keyed variant of ViewMarksheet.
    /// </summary>
    private void ViewMarksheet1()
    {
        string filename = lblenrno.Text.Trim() + "MARKSHEET.pdf";

        if (!Directory.Exists(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            Directory.CreateDirectory(@"D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/", filename);
        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvMarksheet.DataSource = files;
            gvMarksheet.DataBind();

            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;
        }
        else
        {

        }
    }
}
