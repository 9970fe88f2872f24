/*
 * Validates and saves the education step of a multi-view application form, then opens the next
 * step and lists the applicant's uploaded documents. btnSAVENEXT2_Click runs a fixed chain of
 * checks on the HSLC, HSSLC, ITI and degree fields, and each failure shows a browser alert and
 * keeps MultiView1 on view 3. When every check passes it calls Save_Qualifications, which sends
 * all fields to one stored procedure. A true result moves the form to view 4 and, when
 * Session["Eno"] holds an enrolment number, fills the document grids through ViewAge,
 * ViewEducation and the other View methods. Those grids hold full file paths under a per-enrolment
 * folder, and DownloadFile streams one file back when its link is clicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;

public partial class ApplicationForm_new : System.Web.UI.Page

{
    private bool Save_Qualifications()
    {
        SqlConnection cn3 = new SqlConnection(connectionString1);
        SqlCommand cmd3 = new SqlCommand("SP_ApprenticeTrainee_AddQualificationDetails", cn3);
        cmd3.CommandType = CommandType.StoredProcedure;
        // Convert.ToString turns a missing session value into "", so a session without Eno falls
        // back to the enrolment number shown in lblenrno. Both paths send text, which becomes an
        // Int when the command runs.
        if (Convert.ToString(Session["Eno"]).Trim() == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@EnrolmentNo", SqlDbType.Int));
            cmd3.Parameters["@EnrolmentNo"].Value = lblenrno.Text.Trim();
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@EnrolmentNo", SqlDbType.Int));
            cmd3.Parameters["@EnrolmentNo"].Value = Session["Eno"].ToString().Trim();
        }

        cmd3.Parameters.Add(new SqlParameter("@DOB", SqlDbType.Date));
        // The label text is converted to a date only when the command executes.
        cmd3.Parameters["@DOB"].Value = lblDoB.Text;

        // The HSLC, HSSLC and DEGREE label parameters carry fixed text, while @QualITI further
        // down is sent as an empty string.
        cmd3.Parameters.Add(new SqlParameter("@QualHSLC", SqlDbType.VarChar, 10));
        cmd3.Parameters["@QualHSLC"].Value = "HSLC";
        cmd3.Parameters.Add(new SqlParameter("@QualDetailsHSLC", SqlDbType.VarChar, 200));
        cmd3.Parameters["@QualDetailsHSLC"].Value = txtQualDetailsHSLC.Text;
        // A blank percentage or year is sent as "0" instead of DBNull, so the stored procedure
        // receives zero for qualifications that were not entered. Non-blank text is converted to
        // Float or Int at execution, and text that is not a number fails there with a
        // FormatException, which is reported like a database error.
        if (txtPerMarksHSLC.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkHSLC", SqlDbType.Float));
            cmd3.Parameters["@PerMarkHSLC"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkHSLC", SqlDbType.Float));
            cmd3.Parameters["@PerMarkHSLC"].Value = txtPerMarksHSLC.Text;
        }


        if (txtYrPassHSLC.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassHSLC", SqlDbType.Int));
            cmd3.Parameters["@YrPassHSLC"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassHSLC", SqlDbType.Int));
            cmd3.Parameters["@YrPassHSLC"].Value = txtYrPassHSLC.Text;
        }

        // The HSLC board comes from the dropdown when ddlStudy is "Yes" and from free text
        // otherwise. This matches btnSAVENEXT2_Click, which requires the dropdown for "Yes" and
        // the text box for "No".
        if (ddlStudy.SelectedValue == "Yes")
        {
            cmd3.Parameters.Add(new SqlParameter("@UniversityHSLC", SqlDbType.VarChar, 200));
            cmd3.Parameters["@UniversityHSLC"].Value = ddlUniversityHSLC.SelectedValue;
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@UniversityHSLC", SqlDbType.VarChar, 200));
            cmd3.Parameters["@UniversityHSLC"].Value = txtUniversityHSLC.Text.Trim();
        }
        // After validation ddlStudy holds "Yes" or "No", and either fits the three-character
        // NChar, padded with a space when needed.
        cmd3.Parameters.Add(new SqlParameter("@StudyWithin10KM", SqlDbType.NChar, 3));
        cmd3.Parameters["@StudyWithin10KM"].Value = ddlStudy.SelectedValue;
        // ddlSchool's value is sent whatever the ddlStudy answer is, so for "No" it is whichever
        // school entry is selected. Being an Int parameter, it must be numeric text.
        cmd3.Parameters.Add(new SqlParameter("@school", SqlDbType.Int));
        cmd3.Parameters["@school"].Value = ddlSchool.SelectedValue;

        cmd3.Parameters.Add(new SqlParameter("@QualHSSLC", SqlDbType.VarChar, 10));
        cmd3.Parameters["@QualHSSLC"].Value = "HSSLC";
        cmd3.Parameters.Add(new SqlParameter("@QualDetailsHSSLC", SqlDbType.VarChar, 200));
        cmd3.Parameters["@QualDetailsHSSLC"].Value = txtQualDetailsHSSLC.Text;
        if (txtPerMarksHSSLC.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkHSSLC", SqlDbType.Float));
            cmd3.Parameters["@PerMarkHSSLC"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkHSSLC", SqlDbType.Float));
            cmd3.Parameters["@PerMarkHSSLC"].Value = txtPerMarksHSSLC.Text;
        }

        if (txtYrPassHSSLC.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassHSSLC", SqlDbType.Int));
            cmd3.Parameters["@YrPassHSSLC"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassHSSLC", SqlDbType.Int));
            cmd3.Parameters["@YrPassHSSLC"].Value = txtYrPassHSSLC.Text;
        }
        cmd3.Parameters.Add(new SqlParameter("@UniversityHSSLC", SqlDbType.VarChar, 200));
        cmd3.Parameters["@UniversityHSSLC"].Value = txtUniversityHSSLC.Text;


        cmd3.Parameters.Add(new SqlParameter("@QualITI", SqlDbType.VarChar, 10));
        cmd3.Parameters["@QualITI"].Value = "";
        cmd3.Parameters.Add(new SqlParameter("@QualDetailsITI", SqlDbType.VarChar, 200));
        cmd3.Parameters["@QualDetailsITI"].Value = ddlQualDetailsITI.SelectedValue;
        if (txtPerMarksITI.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkITI", SqlDbType.Float));
            cmd3.Parameters["@PerMarkITI"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkITI", SqlDbType.Float));
            cmd3.Parameters["@PerMarkITI"].Value = txtPerMarksITI.Text;
        }

        if (txtYrPassITI.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassITI", SqlDbType.Int));
            cmd3.Parameters["@YrPassITI"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassITI", SqlDbType.Int));
            cmd3.Parameters["@YrPassITI"].Value = txtYrPassITI.Text;
        }

        cmd3.Parameters.Add(new SqlParameter("@UniversityITI", SqlDbType.VarChar, 200));
        cmd3.Parameters["@UniversityITI"].Value = txtUniversityITI.Text;

        cmd3.Parameters.Add(new SqlParameter("@QualDegree", SqlDbType.VarChar, 10));
        cmd3.Parameters["@QualDegree"].Value = "DEGREE";
        cmd3.Parameters.Add(new SqlParameter("@QualDetailsDegree", SqlDbType.VarChar, 200));
        cmd3.Parameters["@QualDetailsDegree"].Value = ddlQualDetailsDegree.SelectedValue;
        if (txtPerMarksDegree.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkDegree", SqlDbType.Float));
            cmd3.Parameters["@PerMarkDegree"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@PerMarkDegree", SqlDbType.Float));
            cmd3.Parameters["@PerMarkDegree"].Value = txtPerMarksDegree.Text;
        }

        if (txtYrPassDegree.Text == "")
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassDegree", SqlDbType.Int));
            cmd3.Parameters["@YrPassDegree"].Value = "0";
        }
        else
        {
            cmd3.Parameters.Add(new SqlParameter("@YrPassDegree", SqlDbType.Int));
            cmd3.Parameters["@YrPassDegree"].Value = txtYrPassDegree.Text;
        }

        cmd3.Parameters.Add(new SqlParameter("@UniversityDegree", SqlDbType.VarChar, 200));
        cmd3.Parameters["@UniversityDegree"].Value = txtUniversityDegree.Text;

        cmd3.Parameters.Add(new SqlParameter("@error_msg", SqlDbType.VarChar, 300));
        cmd3.Parameters["@error_msg"].Direction = ParameterDirection.Output;

        cn3.Open();
        try
        {
            cmd3.ExecuteNonQuery();
            // If the procedure leaves @error_msg NULL, Value is DBNull, whose ToString gives an
            // empty string, and the alert shows an empty message.
            lblSubmitMessage.Text = cmd3.Parameters["@error_msg"].Value.ToString();
            // The JavaScript encoding stops quotes in the message from breaking the alert script.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "msgbox", "alert('" + HttpUtility.JavaScriptStringEncode(lblSubmitMessage.Text) + "')", true);
            return true;
        }
        catch (SqlException se)
        {

            // An exception from Open, which runs outside the try, propagates to the caller.
            lblSubmitMessage.Text = "Insert Error:" + se.Message;
        }
        catch (FormatException fe)
        {
            lblSubmitMessage.Text = "Insert Error:" + fe.Message;
        }
        finally
        {
            // Close runs after success, after either caught exception, and when any other
            // exception leaves ExecuteNonQuery.
            cn3.Close();
        }
        // lblSubmitMessage sits on the personal-info view, so a failed save is shown as an alert.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "msgbox", "alert('" + HttpUtility.JavaScriptStringEncode(lblSubmitMessage.Text) + "')", true);
        return false;
    }
    /// <summary>
    /// Sets MultiView1 to view 2 whenever the gender selection changes, whatever view was active
    /// before.
    /// </summary>
    protected void rbGender_SelectedIndexChanged(object sender, EventArgs e)
    {
        MultiView1.ActiveViewIndex = 2;
    }


    /// <summary>
    /// The checks run in a fixed order and stop at the first failure, each showing one alert and
    /// leaving MultiView1 on view 3. The order decides which message a user sees when several
    /// fields are wrong. Save_Qualifications runs only after every check passes, and only its
    /// success moves the form to view 4.
    /// </summary>
    protected void btnSAVENEXT2_Click(object sender, EventArgs e)
    {
        // "Select" is ddlStudy's unanswered value. The later branches test for "Yes" and "No"
        // explicitly.
        if (ddlStudy.SelectedValue == "Select")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select Have you studied and passed out from a school within 10 km radius of WELMENIX?')", true);
        
            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlStudy.SelectedValue == "Yes" && ddlSchool.SelectedValue=="0")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select School')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlStudy.SelectedValue == "Yes"&&ddlUniversityHSLC.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select University/Institute/Board Against HSLC')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlStudy.SelectedValue == "No" && txtUniversityHSLC.Text == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter University/Institute/Board Against HSLC')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (txtYrPassHSLC.Text.Trim() == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSLC Passing Year')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (!int.TryParse(txtYrPassHSLC.Text.Trim(), out int yrPassHSLC) || Convert.ToInt32(ddlYYYY.SelectedValue) + 15 > yrPassHSLC)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Check HSLC Passing Year')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlQualDetailsDegree.SelectedIndex != 0 && (txtPerMarksDegree.Text == "" || txtYrPassDegree.Text == "" || txtUniversityDegree.Text == ""))
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlQualDetailsITI.SelectedIndex != 0 && (txtPerMarksITI.Text == "" || txtYrPassITI.Text == "" || txtUniversityITI.Text == ""))
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Legal" && ddlQualDetailsDegree.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-HospitalityManagement" && ddlQualDetailsDegree.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Welder" && ddlQualDetailsITI.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Plumber" && ddlQualDetailsITI.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Fitter" && ddlQualDetailsITI.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Machinist/Turner" && ddlQualDetailsITI.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-DieselMechanic" && ddlQualDetailsITI.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against ITI')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-BackOffice" && ddlQualDetailsDegree.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-MassComm" && ddlQualDetailsDegree.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (ddlPostApplied.SelectedValue == "Apprentice-Marketing" && ddlQualDetailsDegree.SelectedIndex == 0)
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter All Data Against Degree')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (txtQualDetailsHSLC.Text.Trim() == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSLC Discipline/Trade')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else if (txtPerMarksHSLC.Text.Trim() == "")
        {
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSLC % of Marks')", true);

            MultiView1.ActiveViewIndex = 3;
        }
        else
        {


            // HSSLC details are required unless the essential qualification's value contains
            // "Diploma" or "ITI", matched case-sensitively, so those holders may leave the whole
            // HSSLC row empty. Each failure returns at once because the checks that follow are not
            // chained to these ones.
            if ((!ddlQualDetailsDegree.SelectedValue.Trim().Contains("Diploma")) && (!ddlQualDetailsDegree.SelectedValue.Trim().Contains("ITI")))
            {


                if (txtQualDetailsHSSLC.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSSLC Discipline/Trade')", true);

                    MultiView1.ActiveViewIndex = 3;
                    return;
                }
                if (txtPerMarksHSSLC.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSSLC % of Marks')", true);

                    MultiView1.ActiveViewIndex = 3;
                    return;
                }

                if (txtYrPassHSSLC.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSSLC Passing Year')", true);

                    MultiView1.ActiveViewIndex = 3;
                    return;
                }
                if (txtUniversityHSSLC.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter HSSLC University/Institute/Board')", true);

                    MultiView1.ActiveViewIndex = 3;
                    return;
                }
            }
            // An empty value from the essential-qualification list counts as no selection,
            // whatever its index.
            if (ddlQualDetailsDegree.SelectedValue.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Essential Qualification')", true);

                MultiView1.ActiveViewIndex = 3;
            }



            else if (txtPerMarksDegree.Text.Trim() == "")
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter Essential Qualification % of Marks')", true);

                MultiView1.ActiveViewIndex = 3;
            }



            else
            {
                // The years only need to be non-decreasing: HSSLC in the same year as HSLC is
                // accepted, and an earlier or non-numeric HSSLC year is rejected.
                if ((txtYrPassHSLC.Text != "") && (txtYrPassHSSLC.Text != ""))
                {
                    // The HSLC year is converted without TryParse because the earlier check
                    // already parsed it. By this point the HSLC year is never empty, so any HSSLC
                    // text present is always parsed here.
                    if (!int.TryParse(txtYrPassHSSLC.Text.Trim(), out int yrPassHSSLC) || Convert.ToInt32(txtYrPassHSLC.Text.Trim()) > yrPassHSSLC)
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter HSSLC Year of Passing Greater Year Than HSLC')", true);

                        MultiView1.ActiveViewIndex = 3;
                        return;
                    }
                }
                if (ddlQualDetailsDegree.SelectedValue.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Select Essential Qualification')", true);

                    MultiView1.ActiveViewIndex = 3;
                }
                else if (txtYrPassDegree.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter Essential Qualification Passing Year')", true);

                    MultiView1.ActiveViewIndex = 3;
                }
                else if (txtUniversityDegree.Text.Trim() == "")
                {
                    ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Enter Essential Qualification University/Institute/Board:')", true);

                    MultiView1.ActiveViewIndex = 3;
                }

                else
                {

                    // Both year checks run only when an HSSLC year is present. For a diploma or
                    // ITI holder who left HSSLC blank, the degree year is compared with neither
                    // HSSLC nor the current year here. The HSSLC year has already passed TryParse,
                    // so Convert.ToInt32 on it needs no guard.
                    if ((txtYrPassDegree.Text != "")&&(txtYrPassHSSLC.Text.Trim() != ""))
                    {
                        if (!int.TryParse(txtYrPassDegree.Text.Trim(), out int yrPassDegree) || Convert.ToInt32(txtYrPassHSSLC.Text.Trim()) > yrPassDegree)
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Enter Essential Qualification Year of Passing Greater Year Than HSSLC')", true);

                            MultiView1.ActiveViewIndex = 3;
                            return;
                        }
						// The degree year was parsed just above, so the Convert below cannot meet
						// non-numeric text. A year later than the server's current year is
						// rejected, and the current year itself passes.
						int currentYear = DateTime.Now.Year;

                        if (Convert.ToInt32(txtYrPassDegree.Text.Trim()) > currentYear)
                        {
                            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Check Essential Qualification Year of Passing')", true);

                            MultiView1.ActiveViewIndex = 3;
                            return;
                        }
                    }

                    // Only the value "N" stops the form at this certification step.
                    if (rbtnQualification.SelectedValue == "N")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please certify that you fulfil the Qualification Criteria')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }

                    else if (ddlPostApplied.SelectedValue.Trim() == "Diploma-Chemical" && ddlQualDetailsDegree.SelectedValue != "Diploma-Chemical")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                    else if (ddlPostApplied.SelectedValue.Trim() == "ITI-Plumber" && ddlQualDetailsDegree.SelectedValue != "ITI-Plumber")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                     else if (ddlPostApplied.SelectedValue.Trim() == "Diploma-Instrumentation" && ddlQualDetailsDegree.SelectedValue != "Diploma-Instrumentation")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                    else if (ddlPostApplied.SelectedValue.Trim() == "Diploma-Mechanical" && ddlQualDetailsDegree.SelectedValue != "Diploma-Mechanical")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                     else if (ddlPostApplied.SelectedValue.Trim() == "ITI-Fitter" && ddlQualDetailsDegree.SelectedValue != "ITI-Fitter")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                   
                     else if (ddlPostApplied.SelectedValue == "Yoga-Instructor" && ddlQualDetailsDegree.SelectedValue != "Diploma in Yoga" && ddlQualDetailsDegree.SelectedValue != "Diploma Physical Education" && ddlQualDetailsDegree.SelectedValue != "Degree in Physical Education")
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                    
                     else if (ddlPostApplied.SelectedValue == "Diploma-Architectural Engg." && ddlQualDetailsDegree.SelectedValue != "Diploma-Architectural" )
                    {
                        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('Please Select valid Degree/Diploma against selected post !!')", true);
                        MultiView1.ActiveViewIndex = 3;
                    }
                    else
                    {

                        string degreeQualification = ddlQualDetailsDegree.SelectedValue.ToString();
                        string degreeYear = txtYrPassDegree.Text.Trim();

                        // A qualification whose value contains "Diploma" must have a trimmed pass
                        // year of exactly "2021", "2022" or "2023". For example "2022" passes and
                        // "2020" fails. Other qualifications skip this test.
                        if (degreeQualification.Contains("Diploma"))
                        {
                            if (degreeYear != "2021" && degreeYear != "2022" && degreeYear != "2023")
                            {
                                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "showalert", "alert('For Diploma holders pass out year of the qualifying examination should not be more than 3 years old i.e. 2021 to 2023')", true);

                                MultiView1.ActiveViewIndex = 3;
                                return;
                            }

                        }

                        // The save runs before the view switch. A failed save is reported by
                        // Save_Qualifications and keeps the education view.
                        if (!Save_Qualifications())
                        {
                            MultiView1.ActiveViewIndex = 3;
                            return;
                        }


                        // View 4 is the document step. The colors mark the login, sign-in,
                        // personal-info and education steps orange and the upload step green.
                        MultiView1.ActiveViewIndex = 4;
                        btnLogin.BackColor = System.Drawing.Color.Orange;
                        btnSignin.BackColor = System.Drawing.Color.Orange;
                        btnPerInfo.BackColor = System.Drawing.Color.Orange;
                        btnEduDetails.BackColor = System.Drawing.Color.Orange;          
                        btnDocUpload.BackColor = System.Drawing.Color.Green;

                        // The uploaded-file lists are built only for a session enrolment number.
                        if (Convert.ToString(Session["Eno"]).Trim() != "")
                        {
                            // Each View method reads Session["Eno"] with ToString, which throws on
                            // a missing value, so the guard above also keeps these calls from
                            // failing.
                            ViewAge();
                            ViewEducation();
                            ViewCaste();
                            ViewRegdCertificate();
                            ViewAddressProof();
                            ViewMarksheet();
                            GetPhoto();
                            GetSig();
                        }
						// Both recognised UserClick values give the same panels: login and sign-in
						// hidden, the three application panels shown.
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
						
						// Convert.ToString turns a missing session value into "", so an expired
						// session reaches this branch after the save and the view switch have
						// already run. The written script alerts the user and sends the browser to
						// AppForm_new.aspx.
						if (Convert.ToString((Session["UserClick"])).Trim() == "" || Convert.ToString((Session["UserClick"])).Trim() == null)
						{
							Response.Write("<script>alert('Session has been expired.Now page will be redirect to Login Page');  location.href='AppForm_new.aspx'; </script>");

						}
					}
                }
            }
        }


    }



    /// <summary>
    /// The path to send arrives in the clicked LinkButton's CommandArgument, and the View methods
    /// bind full paths from Directory.GetFiles as their ListItem values.
    /// </summary>
    protected void DownloadFile(object sender, EventArgs e)
    {
        string filePath = (sender as LinkButton).CommandArgument;
        string basePath = Path.GetFullPath("D:/APPRENTICESHIP2023D/");
        string fullPath = Path.GetFullPath(filePath);
        // The file is sent only when the resolved path stays inside the base folder. GetFullPath
        // on both sides collapses any ".." segments first, so a CommandArgument such as
        // "D:/APPRENTICESHIP2023D/../other.txt" resolves outside the base and the click returns
        // without writing a response.
        if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        // Every file is sent as a PDF attachment named by its last path segment. Response.End
        // stops the page after the file bytes so no page markup is appended to the download.
        Response.ContentType = "application/pdf";
        Response.AppendHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(fullPath));
        Response.WriteFile(fullPath);
        Response.End();
    }
    

    /// <summary>
    /// Lists the applicant's age document. For Eno "1234" it looks for exactly "1234AGE.pdf" in
    /// "D:/APPRENTICESHIP2023D/1234/", since a pattern without wildcards matches only that name.
    /// The folder is created first, so GetFiles does not throw DirectoryNotFoundException on a
    /// first visit and simply finds nothing. Each match becomes a ListItem with the file name as
    /// text and the full path as value, bound to gvAge, and an empty result binds an empty grid. It
    /// also clears lblmsg and sets MultiView1 to view 4.
    /// </summary>
    private void ViewAge()
    {

        String fileNameAdd = Session["Eno"].ToString().Trim() + "AGE.pdf";

        if (!System.IO.Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            System.IO.Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", fileNameAdd);

        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvAge.DataSource = files;
            gvAge.DataBind();
            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;

        }
    }


    /// <summary>
    /// Same lookup as ViewAge, but it takes the enrolment number from lblenrno instead of the
    /// session, so it does not depend on Session["Eno"].
    /// </summary>
    private void ViewAge1()
    {

        String fileNameAdd = lblenrno.Text.Trim() + "AGE.pdf";

        if (!System.IO.Directory.Exists("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            System.IO.Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/", fileNameAdd);

        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvAge.DataSource = files;
            gvAge.DataBind();
            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;

        }
    }

    /// <summary>
    /// Same lookup as ViewAge for "&lt;Eno&gt;EDUCATION.pdf" in the same per-enrolment folder,
    /// bound to gvEducation. It also clears lblmsg and sets MultiView1 to view 4.
    /// </summary>
    private void ViewEducation()
    {

        String fileNameAdd = Session["Eno"].ToString().Trim() + "EDUCATION.pdf";

        if (!System.IO.Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            System.IO.Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }

        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", fileNameAdd);

        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }

            gvEducation.DataSource = files;
            gvEducation.DataBind();
            lblmsg.Text = "";
            MultiView1.ActiveViewIndex = 4;

        }
    }
}
