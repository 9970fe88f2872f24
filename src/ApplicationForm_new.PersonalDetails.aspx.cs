/*
 * Runs the personal-details step of a multi-step application form. Five tab buttons switch
 * MultiView1 between views 0 to 4 and recolour themselves so the current step shows green. Almost
 * every handler also sets view 2, so a postback from a control on the personal-info view stays on
 * that view. Dropdown and radio handlers fill or lock dependent controls, and GetAgeInYearMonth
 * writes the date of birth and age into labels and text boxes that btnSAVENEXT1_Click later reads
 * back. That handler validates the form, sends every field to one stored procedure, keeps the
 * returned enrollment number in Session["Eno"], and moves to the education view (index 3) when the
 * procedure returns a message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Web.Services;
using System.Security.Cryptography;
using System.Drawing;

public partial class ApplicationForm_new : System.Web.UI.Page
{
    //METHOD FILL HSLC SCHOOL NAME
    void GetHSLCSchools()
    {
        // Clearing first keeps repeated calls from stacking duplicate school names. The "Select"
        // item has an empty value and stays at index 0, ahead of the database rows.
        ddlUniversityHSLC.Items.Clear();
        ListItem li = new ListItem();
        li.Text = "Select";
        li.Value = "";
        ddlUniversityHSLC.Items.Add(li);
        SqlConnection con = new SqlConnection(connectionString1);
        // The procedure takes no parameters. Each row's SchoolName becomes both the text and the
        // value of one list item.
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetHSLCSchools", con);
        cmd.CommandType = CommandType.StoredProcedure;
        try
        {
            con.Open();

            SqlDataReader dr = cmd.ExecuteReader();

            // When the result has no rows, the list holds only the "Select" placeholder.
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    ddlUniversityHSLC.Items.Add(dr["SchoolName"].ToString());

                }
                dr.Close();
            }
        }
        catch (SqlException ex)
        {
            // Only SqlException is caught, and its message is shown in lblmsg. Items added before
            // the failure stay in the list, and the finally block closes the connection either
            // way.
            lblmsg.Text = ex.Message;

        }
        finally
        {
            con.Close();

        }
    }

    /// <summary>
    /// Every tab handler sets the view index and repaints all five buttons, with green marking the
    /// active step. This one shows view 0 and marks both the login and sign-in buttons.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 0;
        btnLogin.BackColor = Color.Green;
        btnSignin.BackColor = Color.Green;
        btnPerInfo.BackColor = Color.Orange;
        btnEduDetails.BackColor = Color.Orange;
        btnDocUpload.BackColor = Color.Orange;
    }
    /// <summary>
    /// View 1 leaves every tab orange, so no step is highlighted.
    /// </summary>
    protected void btnHome_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 1;
        btnLogin.BackColor = Color.Orange;
        btnSignin.BackColor = Color.Orange;
        btnPerInfo.BackColor = Color.Orange;
        btnEduDetails.BackColor = Color.Orange;
        btnDocUpload.BackColor = Color.Orange;

    }
    protected void btnPerInfo_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;
        btnLogin.BackColor = Color.Orange;
        btnSignin.BackColor = Color.Orange;
        btnPerInfo.BackColor = Color.Green;
        btnEduDetails.BackColor = Color.Orange;
        btnDocUpload.BackColor = Color.Orange;
    }
    protected void btnEduDetails_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 3;
        btnLogin.BackColor = Color.Orange;
        btnSignin.BackColor = Color.Orange;
        btnPerInfo.BackColor = Color.Orange;
        btnEduDetails.BackColor = Color.Green;
        btnDocUpload.BackColor = Color.Orange;
    }
    protected void btnDocUpload_Click(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 4;
        btnLogin.BackColor = Color.Orange;
        btnSignin.BackColor = Color.Orange;
        btnPerInfo.BackColor = Color.Orange;
        btnEduDetails.BackColor = Color.Orange;
        btnDocUpload.BackColor = Color.Green;

    }

    /// <summary>
    /// Runs on postback when the YES/NO choice changes. NO disables the severity list and its
    /// validator and records "Not Applicable". YES enables them and rebuilds the three-item list
    /// with the placeholder selected.
    /// </summary>
    protected void rbPhysicallychallenged_SelectedIndexChanged(object sender, EventArgs e)
    {


        if (rbPhysicallychallenged.SelectedValue.ToString() == "NO")
        {
            ddlphydisability.Enabled = false;
            phydisablle_status = "Not Applicable";
            cvphydisability.Enabled = false;
            MultiView1.ActiveViewIndex = 2;
            // Only the placeholder is left, so a severity chosen earlier cannot be posted once the
            // answer is NO.
            ddlphydisability.Items.Clear();
            ddlphydisability.Items.Add("-Select-");
        }
        if (rbPhysicallychallenged.SelectedValue.ToString() == "YES")
        {
            ddlphydisability.Enabled = true;
            // This reads the selection before the list is cleared and rebuilt just below. On a
            // switch from NO it therefore gets the placeholder text, not a real severity.
            phydisablle_status = ddlphydisability.SelectedValue.ToString();
            cvphydisability.Enabled = true;
            MultiView1.ActiveViewIndex = 2;
            ddlphydisability.Items.Clear();
            ddlphydisability.Items.Add("-Select-");
            ddlphydisability.Items.Add("Below 40");
            ddlphydisability.Items.Add("Above 40");
            ddlphydisability.SelectedIndex = 0;
        }
    }
    /// <summary>
    /// Item 0 of the radio list means the permanent address is the same as the correspondence
    /// address. Its fields are then copied across and locked.
    /// </summary>
    protected void rbforSameAddress_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (rbforSameAddress.Items[0].Selected)
        {
            // The required-field check on the permanent state is switched off here, because that
            // list is disabled and filled from the correspondence side.
            rfvStateUTPermanent.Enabled = false;
            txtPermanentAdd1.Text = txtAddressCorres1.Text;
            txtPermanentAdd2.Text = txtAddressCorres2.Text;
            txtPermanentAdd3.Text = txtAddressCorres3.Text;
            txtPermanentAddCity.Text = txtAddressCorresCity.Text;
            txtPermanentAddDistrict.Text = txtAddressCorresDistrict.Text;
            txtPinCodePerm.Text = txtPincodeCorres.Text;
            // The state is copied only when a real state is chosen, not the index-0 placeholder.
            // The permanent list then holds that single name, so its SelectedValue equals the
            // correspondence state when saved. If the placeholder is still selected, the permanent
            // list is left as it was.
            if (ddlStateUT.SelectedIndex != 0)
            {
                ddlStateUTPermanent.Items.Clear();
                ddlStateUTPermanent.Items.Add(new ListItem(ddlStateUT.SelectedValue.ToString()));
            }
            // Disabling the copied fields keeps them from being edited apart from the
            // correspondence address.
            txtPermanentAdd1.Enabled = false;
            txtPermanentAdd2.Enabled = false;
            txtPermanentAdd3.Enabled = false;
            txtPermanentAddCity.Enabled = false;
            txtPermanentAddDistrict.Enabled = false;
            txtPinCodePerm.Enabled = false;
            ddlStateUTPermanent.Enabled = false;
            MultiView1.ActiveViewIndex = 2;
        }
        else
        {
            // Choosing a different address re-enables and empties the fields. It also rebuilds the
            // full state list, replacing the one-item list left by the copy branch.
            txtPermanentAdd1.Enabled = true;
            txtPermanentAdd2.Enabled = true;
            txtPermanentAdd3.Enabled = true;
            txtPermanentAddCity.Enabled = true;
            txtPermanentAddDistrict.Enabled = true;
            txtPinCodePerm.Enabled = true;
            ddlStateUTPermanent.Enabled = true;
            rfvStateUTPermanent.Enabled = true;
            txtPermanentAdd1.Text = "";
            txtPermanentAdd2.Text = "";
            txtPermanentAdd3.Text = "";
            txtPermanentAddCity.Text = "";
            txtPermanentAddDistrict.Text = "";
            txtPinCodePerm.Text = "";
            ddlStateUTPermanent.Items.Clear();
            // The placeholder sits at index 0, and SelectedIndex is reset to it below, so no state
            // is chosen until the user picks one.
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
            ddlStateUTPermanent.Items.Add("Jammu and Kashmir");
            ddlStateUTPermanent.Items.Add("Jharkhand");
            ddlStateUTPermanent.Items.Add("Karnataka");
            ddlStateUTPermanent.Items.Add("Kerala");
            ddlStateUTPermanent.Items.Add("Lakshadweep(UT)");
            ddlStateUTPermanent.Items.Add("Madhya Pradesh");
            ddlStateUTPermanent.Items.Add("Maharashtra");
            ddlStateUTPermanent.Items.Add("Manipur");
            ddlStateUTPermanent.Items.Add("Meghalaya");
            ddlStateUTPermanent.Items.Add("Mizoram");
            ddlStateUTPermanent.Items.Add("Nagaland");
            ddlStateUTPermanent.Items.Add("Odisha");
            ddlStateUTPermanent.Items.Add("Punjab");
            ddlStateUTPermanent.Items.Add("Puducherry");
            ddlStateUTPermanent.Items.Add("Rajasthan");
            ddlStateUTPermanent.Items.Add("Sikkim");
            ddlStateUTPermanent.Items.Add("Tamil nadu");
            ddlStateUTPermanent.Items.Add("Tripura");
            ddlStateUTPermanent.Items.Add("Telengana");
            ddlStateUTPermanent.Items.Add("Uttar Pradesh");
            ddlStateUTPermanent.Items.Add("Uttarakhand");
            ddlStateUTPermanent.Items.Add("West Bengal");
            ddlStateUTPermanent.SelectedIndex = 0;
            MultiView1.ActiveViewIndex = 2;
        }
    }

    /// <summary>
    /// Handler for the date-of-birth dropdowns. All output labels are cleared first, so a failed
    /// date leaves lblDoB empty, and btnSAVENEXT1_Click treats an empty lblDoB as an invalid date.
    /// </summary>
    protected void GetAgeInYearMonth(object sender, EventArgs e)
    {
        lblYears.Text = "";
        lblMonths.Text = "";
        lblDays.Text = "";
        lblErrMsg.Text = "";
        lblDoB.Text = "";
        try
        {
            int flag = 0;
            // A non-numeric value such as "Select" makes Convert.ToInt16 throw. The outer catch
            // then clears the error label, so an incomplete date shows no message.
            int dd = Convert.ToInt16(ddlDD.SelectedItem.Value);
            int mm = Convert.ToInt16(ddlMM.SelectedItem.Value);
            int yyyy = Convert.ToInt16(ddlYYYY.SelectedItem.Value);
            DateTime testdt = new DateTime(1901, 1, 1);
            try
            {
                // The DateTime constructor throws for an impossible day and month. In that case
                // flag stays 0 and only the error text is shown.
                testdt = new DateTime(yyyy, mm, dd);
                flag = 1;
            }
            catch
            {
                lblErrMsg.Text = "Date and Month combination is not correct!";
                MultiView1.ActiveViewIndex = 2;
            }
            if (flag == 1)
            {
                MultiView1.ActiveViewIndex = 2;
                lblDoB.Text = testdt.ToString("dd/MM/yyyy");
                // Age is measured against this fixed reference date, not the current clock, so the
                // result does not depend on the day the form is filled in.
                DateTime currdt = new DateTime(2023, 12, 1);
                // Whole years are the year difference, lowered by one when the birthday falls
                // later in the year than the reference month and day. For example, a year
                // difference of 24 with the birthday not yet reached gives 23.
                int years = currdt.Year - testdt.Year;
                if (currdt.Month < testdt.Month || (currdt.Month == testdt.Month && currdt.Day < testdt.Day))
                {
                    years--;
                }
                // A birth date after the reference date shows "0" on the label and leaves txtyears
                // unchanged.
                if (years >= 0)
                {
                    lblYears.Text = years.ToString() + " Years ";
                    txtyears.Text = years.ToString();
                }
                else lblYears.Text = "0";
                // Months are the month difference, lowered by one when the day of month has not
                // been reached, and wrapped by 12 when negative. For example, a month difference
                // of 5 with a day difference of -3 gives 4 months.
                int months = currdt.Month - testdt.Month;
                int days = currdt.Day - testdt.Day;
                if (days < 0) months--;
                if (months < 0)
                {
                    months += 12;
                    // lblYears and txtyears are already written by this point, so lowering years
                    // here only changes the day calculation below.
                    years--;
                }
                lblMonths.Text = months.ToString() + " Months ";
                txtmonths.Text = months.ToString();
                // The remaining days are the span from the birth date, advanced by the computed
                // years and months, up to the reference date. When years was lowered a second time
                // above, this span runs about a year too long, and the check below subtracts 365.
                TimeSpan t = currdt - testdt.AddYears(years).AddMonths(months);
                days = Convert.ToInt32(Math.Round(t.TotalDays));
                if (days >= 365)
                {
                    days = days - 365;
                }
                lblDays.Text = days.ToString() + " Days.";
                txtdays.Text = days.ToString();
                flag = 0;
                MultiView1.ActiveViewIndex = 2;
            }
        }
        catch
        {
            // Any other failure, including the "Select" values, keeps the personal-info view with
            // empty age labels and no error text.
            lblErrMsg.Text = "";
            MultiView1.ActiveViewIndex = 2;
        }

    }

    public void get_IP_Address()
    {
        string clientIPAddress = Request.UserHostAddress;
        lblIPAddress.Text = clientIPAddress;
    }

    /// <summary>
    /// The next number is the current maximum plus one, read through a data set. On an empty table
    /// MAX yields NULL, which becomes an empty string, and Convert.ToInt32 then throws
    /// FormatException.
    /// </summary>
    public void get_Enrollment_no()
    {
        SqlConnection con = new SqlConnection(connectionString1);
        con.Open();
        SqlDataAdapter DA = new SqlDataAdapter("Select Max(EnrollmentNumber)+1 FROM Applicant_details", con);
        DataSet ds = new DataSet();
        DA.Fill(ds, "Applicant_details");
        Enrollment_No = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        txtEnrollmentnodisplay.Text = Convert.ToString(Enrollment_No);
        con.Close();
    }

    //-----------After the success, the selection will change to the second step page--------------
    protected void btnSAVENEXT1_Click(object sender, EventArgs e)
    {
        // The checks run in order, and each failure registers one alert, keeps view 2 and returns
        // before any database work. Only the first failing check is reported per click.
        if (rbtnCriteria.SelectedValue == "N")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please certify that you fulfill eligibility Criteria')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (ddlPostApplied.SelectedValue == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Post Applied')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (ddlAppliedSeatLocation.SelectedValue == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Applied Seat Location')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        // Hindi proficiency is required only for this one post. For any other post, an empty
        // proficiency value is sent as it stands.
        if (ddlPostApplied.SelectedValue == "Back office(Hindi) -Apprentice" && ddlProficiencyHindi.SelectedValue == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Proficiency in reading/typing/ translation of Hindi language')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (rbtnCaste.SelectedValue == "N")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please certify Caste mentioned in the application is correct')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        // The date dropdowns carry "Select" as their unselected value. These checks catch an
        // incomplete date before the lblDoB test below.
        if (ddlDD.SelectedValue == "Select")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Date Of Birth')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (ddlMM.SelectedValue == "Select")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Date Of Month')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (ddlYYYY.SelectedValue == "Select")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Date Of Year')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        // An impossible date such as 31 Feb leaves lblDoB and the age labels empty.
        if (lblDoB.Text == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Date and Month combination is not correct!')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        // The age limits read the age back from the label text, so GetAgeInYearMonth must have run
        // first. For "25 Years " this yields "25", and for "7 Years " it yields "7 ", which
        // Convert.ToInt32 accepts.
        String yrs = lblYears.Text.Substring(0, 2);
        String month = lblMonths.Text.Substring(0, 1);
        String days = lblDays.Text.Substring(0, 1);
        Int32 months = Convert.ToInt32(month) + Convert.ToInt32(days);

        // Ages of 18 and 50 pass, and anything outside that range shows the same combined message.
        if (Convert.ToInt32(yrs) < 18)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Date of Birth Cannot be less than 18 Years and greater than 50 Years')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }
        if (Convert.ToInt32(yrs) > 50)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Date of Birth Cannot be less than 18 Years and greater than 50 Years')", true);
            MultiView1.ActiveViewIndex = 2;
            return;
        }

        // The database work starts only after every check has passed.
        lblOutput.Text = " ";
        get_IP_Address();
        SqlConnection con1 = new SqlConnection(connectionString1);
        SqlCommand cmd1 = new SqlCommand("SP_ApprenticeTrainee_AddEnrollmentNo", con1);
        cmd1.CommandType = CommandType.StoredProcedure;

        // The submission time must match "dd-MM-yyyy HH:mm:ss" exactly. This parse runs before the
        // connection opens and outside the try, so a mismatch throws FormatException without
        // leaving a connection open.
        DateTime dt_DateofSubmission = DateTime.ParseExact(txtDateofSubmission.Text, "dd-MM-yyyy HH:mm:ss", null);
        cmd1.Parameters.Add(new SqlParameter("@DateOfSubmission", SqlDbType.DateTime));
        cmd1.Parameters["@DateOfSubmission"].Value = dt_DateofSubmission;
        cmd1.Parameters.Add(new SqlParameter("@PostApplied", SqlDbType.VarChar, 100));
        cmd1.Parameters["@PostApplied"].Value = ddlPostApplied.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@PostLocation", SqlDbType.NVarChar, 50));
        cmd1.Parameters["@PostLocation"].Value = ddlAppliedSeatLocation.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@ProficiencyInHindi", SqlDbType.NVarChar, 3));
        cmd1.Parameters["@ProficiencyInHindi"].Value = ddlProficiencyHindi.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@ENRNO", SqlDbType.NVarChar, 9));
        cmd1.Parameters["@ENRNO"].Value = lblenrno.Text.Trim();
        cmd1.Parameters.Add(new SqlParameter("@FirstName", SqlDbType.VarChar, 50));
        cmd1.Parameters["@FirstName"].Value = txtFirstName.Text;
        cmd1.Parameters.Add(new SqlParameter("@MiddleName", SqlDbType.VarChar, 50));
        cmd1.Parameters["@MiddleName"].Value = txtMiddleName.Text;
        cmd1.Parameters.Add(new SqlParameter("@LastName", SqlDbType.VarChar, 50));
        cmd1.Parameters["@LastName"].Value = txtLastName.Text;
        cmd1.Parameters.Add(new SqlParameter("@Gender", SqlDbType.Char, 10));
        cmd1.Parameters["@Gender"].Value = rbGender.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@DateOfBirth", SqlDbType.Date));
        // The dd/MM/yyyy text written by GetAgeInYearMonth is parsed again with the current
        // culture. The stored date therefore depends on that culture reading day before month.
        cmd1.Parameters["@DateOfBirth"].Value = DateTime.Parse(lblDoB.Text);
        cmd1.Parameters.Add(new SqlParameter("@AgeYear", SqlDbType.Int));
        // These text boxes are filled by GetAgeInYearMonth. If one is empty, Convert.ToInt32
        // throws here, before the connection is opened.
        cmd1.Parameters["@AgeYear"].Value = Convert.ToInt32(txtyears.Text);
        cmd1.Parameters.Add(new SqlParameter("@AgeMonth", SqlDbType.Int));
        cmd1.Parameters["@AgeMonth"].Value = Convert.ToInt32(txtmonths.Text);
        cmd1.Parameters.Add(new SqlParameter("@AgeDay", SqlDbType.Int));
        cmd1.Parameters["@AgeDay"].Value = Convert.ToInt32(txtdays.Text);
        cmd1.Parameters.Add(new SqlParameter("@GuardianName", SqlDbType.VarChar, 50));
        cmd1.Parameters["@GuardianName"].Value = txtGuardianName.Text;
        cmd1.Parameters.Add(new SqlParameter("@Relation", SqlDbType.VarChar, 50));
        cmd1.Parameters["@Relation"].Value = ddlrelationship.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@Nationality", SqlDbType.VarChar, 50));
        // Nationality is always sent as "Indian" and is not taken from any control.
        cmd1.Parameters["@Nationality"].Value = "Indian";
        cmd1.Parameters.Add(new SqlParameter("@Religion", SqlDbType.VarChar, 50));
        cmd1.Parameters["@Religion"].Value = ddlReligion.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@MaritalStatus", SqlDbType.VarChar, 50));
        cmd1.Parameters["@MaritalStatus"].Value = ddlmaritalstatus.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@Category", SqlDbType.VarChar, 50));
        cmd1.Parameters["@Category"].Value = ddlcategory.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@PhCh", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PhCh"].Value = rbPhysicallychallenged.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@Disability", SqlDbType.VarChar, 15));
        // phydisablle_status is set in Page_Load from the posted choice: "Not Applicable" for NO,
        // the chosen disability for YES.
        cmd1.Parameters["@Disability"].Value = phydisablle_status;
        cmd1.Parameters.Add(new SqlParameter("@AddCorr1", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorr1"].Value = txtAddressCorres1.Text;
        cmd1.Parameters.Add(new SqlParameter("@AddCorr2", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorr2"].Value = txtAddressCorres2.Text;
        cmd1.Parameters.Add(new SqlParameter("@AddCorr3", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorr3"].Value = txtAddressCorres3.Text;
        cmd1.Parameters.Add(new SqlParameter("@AddCorrCity", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorrCity"].Value = txtAddressCorresCity.Text;
        cmd1.Parameters.Add(new SqlParameter("@AddCorrDist", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorrDist"].Value = txtAddressCorresDistrict.Text;
        cmd1.Parameters.Add(new SqlParameter("@AddCorrState", SqlDbType.VarChar, 50));
        cmd1.Parameters["@AddCorrState"].Value = ddlStateUT.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@AddCorrPinCode", SqlDbType.VarChar, 10));
        cmd1.Parameters["@AddCorrPinCode"].Value = txtPincodeCorres.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAdd1", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PermAdd1"].Value = txtPermanentAdd1.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAdd2", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PermAdd2"].Value = txtPermanentAdd2.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAdd3", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PermAdd3"].Value = txtPermanentAdd3.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAddCity", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PermAddCity"].Value = txtPermanentAddCity.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAddDist", SqlDbType.VarChar, 50));
        cmd1.Parameters["@PermAddDist"].Value = txtPermanentAddDistrict.Text;
        cmd1.Parameters.Add(new SqlParameter("@PermAddState", SqlDbType.VarChar, 50));
        // When the same-address option was used, this list holds only the copied correspondence
        // state.
        cmd1.Parameters["@PermAddState"].Value = ddlStateUTPermanent.SelectedValue.ToString();
        cmd1.Parameters.Add(new SqlParameter("@PermAddPinCode", SqlDbType.Char, 10));
        cmd1.Parameters["@PermAddPinCode"].Value = txtPinCodePerm.Text;
        cmd1.Parameters.Add(new SqlParameter("@EmailId", SqlDbType.VarChar, 50));
        cmd1.Parameters["@EmailId"].Value = txtEmailID.Text;
        cmd1.Parameters.Add(new SqlParameter("@Telephone", SqlDbType.Char, 30));
        cmd1.Parameters["@Telephone"].Value = txtAddressCorresTelephoneNo.Text;
        cmd1.Parameters.Add(new SqlParameter("@Mobileno", SqlDbType.VarChar, 10));
        cmd1.Parameters["@Mobileno"].Value = txtAddressCorresMobileNo.Text;
        cmd1.Parameters.Add(new SqlParameter("@ApprenticeshipRegNo", SqlDbType.VarChar, 50));
        cmd1.Parameters["@ApprenticeshipRegNo"].Value = txtExhRegNo.Text;
        cmd1.Parameters.Add(new SqlParameter("@IPAddress", SqlDbType.VarChar, 50));
        cmd1.Parameters["@IPAddress"].Value = lblIPAddress.Text;
        cmd1.Parameters.Add(new SqlParameter("@Advertisement_no", SqlDbType.VarChar, 100));
        cmd1.Parameters["@Advertisement_no"].Value = "AT/2023D";
        cmd1.Parameters.Add(new SqlParameter("@error_msg", SqlDbType.VarChar, 300));
        // The procedure reports its outcome through @error_msg. A non-empty message from it is what
        // moves the form on to the education step in the finally block below.
        cmd1.Parameters["@error_msg"].Direction = ParameterDirection.Output;
        // The procedure assigns the enrollment number and returns it through this output
        // parameter.
        cmd1.Parameters.Add(new SqlParameter("@EnrollmentNumber", SqlDbType.Int));
        cmd1.Parameters["@EnrollmentNumber"].Direction = ParameterDirection.Output;
        // The connection is opened outside the try, so a failure to open propagates without
        // running the finally block.
        con1.Open();
        try
        {
            cmd1.ExecuteNonQuery();
            lblSubmitMessage.Text = cmd1.Parameters["@error_msg"].Value.ToString();
            txtEnrollmentnodisplay.Text = cmd1.Parameters["@EnrollmentNumber"].Value.ToString();
            // A DBNull output becomes an empty string, and Convert.ToInt32 then throws
            // FormatException. The SqlException catch does not handle that, but the finally block
            // still runs before the exception propagates.
            Enrollment_No = Convert.ToInt32(cmd1.Parameters["@EnrollmentNumber"].Value.ToString());
            // JavaScriptStringEncode escapes quotes and line breaks in the procedure's message, so
            // the text stays inside the alert's string literal.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "msgbox", "alert('" + HttpUtility.JavaScriptStringEncode(lblSubmitMessage.Text) + "')", true);
            // The enrollment number is kept in session before UpdateApplicant_Login is called, and
            // that call happens only after the procedure succeeds.
            Session["Eno"] = Enrollment_No;
            UpdateApplicant_Login();
        }
        catch (SqlException ex)
        {
            // The "Insert Error:" prefix is the marker the finally block tests to keep the user on
            // this step.
            lblSubmitMessage.Text = "Insert Error:" + ex.Message;
        }
        finally
        {
            con1.Close();
            // An empty message after the call, or the error text set by the SqlException path,
            // keeps the user on the personal-info view.
            if (lblSubmitMessage.Text.Trim().Length != 0 && !lblSubmitMessage.Text.StartsWith("Insert Error:"))
            {
                MultiView1.ActiveViewIndex = 3;
                btnLogin.BackColor = Color.Orange;
                btnSignin.BackColor = Color.Orange;
                btnPerInfo.BackColor = Color.Orange;
                btnEduDetails.BackColor = Color.Green;
                btnDocUpload.BackColor = Color.Orange;
                // Qualification details are loaded only when lblenrno holds an enrollment number.
                if (lblenrno.Text != "")
                {
                    GetQualificationDetails();
                }
                // AppStatus OPEN shows the save button, and COMPLETED shows the next and back
                // buttons instead. Any other value leaves the buttons as they were.
                if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "OPEN")
                {
                    btnSAVENEXT2.Visible = true;
                    btnNext2.Visible = false;
                    btnBack2.Visible = false;
                }
                if (Session["AppStatus"] != null && Session["AppStatus"].ToString() == "COMPLETED")
                {
                    btnSAVENEXT2.Visible = false;
                    btnNext2.Visible = true;
                    btnBack2.Visible = true;
                }
                // NEWUSER and EXISTUSER produce the same layout: the login and sign-in panels are
                // hidden and the three form steps are shown.
                if (Session["UserClick"] != null && Convert.ToString(Session["UserClick"]) == "NEWUSER")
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

                // Convert.ToString turns a missing session value into "", so a lost UserClick
                // writes an alert-and-redirect script into the response.
                if ((Convert.ToString(Session["UserClick"])).Trim() == "" || (Convert.ToString(Session["UserClick"])).Trim() == null)
                {
                    Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                }
                // AppStatus is checked for expiry only on the success path, because the buttons
                // shown on the education view depend on it.
                if ((Convert.ToString(Session["AppStatus"])).Trim() == "" || (Convert.ToString(Session["AppStatus"])).Trim() == null)
                {
                    Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                }
            }
            else
            {
                // On failure, the personal-info tab is marked and view 2 is kept, so the user can
                // correct the form and save again.
                MultiView1.ActiveViewIndex = 2;
                btnLogin.BackColor = Color.Orange;
                btnSignin.BackColor = Color.Orange;
                btnPerInfo.BackColor = Color.Green;
                btnEduDetails.BackColor = Color.Orange;
                btnDocUpload.BackColor = Color.Orange;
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

                if ((Convert.ToString(Session["UserClick"])).Trim() == "" || (Convert.ToString(Session["UserClick"])).Trim() == null)
                {
                    Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");
                }
            }
        }
    }

}
