/*
 * Builds a read-only print view of one apprenticeship application, keyed by the enrollment number
 * held in Session["Eno"]. On the first request, Page_Load fills labels from three stored
 * procedures and embeds the photo and signature JPEGs as base64 data URLs. It then binds six
 * grids, each listing one expected PDF from the applicant's folder under a fixed disk root. Every
 * helper builds that folder path from the session value, so the page needs Session["Eno"] set
 * before it loads. DownloadFile sends a listed PDF back only after IsInsideFolder confirms that
 * the requested path resolves inside that same folder.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Configuration;

namespace evsaBex
{
    public partial class ApplicationFormView : System.Web.UI.Page
    {
        /// <summary>
        /// Read from the "con" connection string entry when the page object is constructed. Each
        /// query method opens its own SqlConnection with it, so no connection is shared between the
        /// three reads.
        /// </summary>
        string connectionString1 = System.Web.Configuration.WebConfigurationManager.ConnectionStrings["con"].ConnectionString;
        protected void Page_Load(object sender, EventArgs e)

        {
            // Data is loaded only on the first request. On postbacks, such as the one that raises
            // DownloadFile, none of these reads run again.
            if (!IsPostBack)
            {
                // Both optional qualification rows start hidden, and GetQualificationDetails,
                // called next, may turn either one on. If that procedure returns no rows or fails,
                // both rows stay hidden.
                trITI.Visible = false;
                trDegree.Visible = false;
                GetPeronelInfo();
                GetQualificationDetails();
                GetDocsInfo();
                GetPhoto();
                GetSig();
                // These run after the database reads. Each one that binds its grid clears lblmsg,
                // so any SQL error message set above is put back afterwards.
                string dbError = lblmsg.Text;
                ViewAge();
                ViewEducation();
                ViewCaste();
                ViewRegdCertificate();
                ViewAddressProof();
                ViewMarksheet();
                lblmsg.Text = dbError;
                // Shows the server's local time when the page was generated, as two-digit day,
                // month, four-digit year, then 24-hour time with seconds.
                Label5.Text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
            }
        }
        /// <summary>
        /// Lists the applicant's marksheet PDF in gvMarksheet. For enrollment number 1042, it
        /// searches folder 1042 under the root for the name 1042MARKSHEET.pdf. The other View
        /// methods repeat these steps with a different suffix and grid.
        /// </summary>
        private void ViewMarksheet()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "MARKSHEET.pdf";
            // Creating the folder first keeps Directory.GetFiles from throwing
            // DirectoryNotFoundException for an applicant who has not uploaded anything yet.
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            // The search pattern has no wildcard, so the result holds the file with that exact
            // name, or nothing.
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
            if (Convert.ToString(filePaths) != "")
            {
                List<ListItem> files = new List<ListItem>();
                foreach (string filePath in filePaths)
                {
                    // The item text is the bare file name shown to the user. The item value is the
                    // full server path, which is the form DownloadFile expects in a LinkButton's
                    // CommandArgument.
                    files.Add(new ListItem(Path.GetFileName(filePath), filePath));
                }
                gvMarksheet.DataSource = files;
                gvMarksheet.DataBind();
                lblmsg.Text = "";
            }
        }
        /// <summary>
        /// Same steps as ViewMarksheet, for &lt;Eno&gt;ADDRESSPROOF.pdf bound to gvAddressProof.
        /// </summary>
        private void ViewAddressProof()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "ADDRESSPROOF.pdf";
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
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
            }
        }
        /// <summary>
        /// Same steps as ViewMarksheet, for &lt;Eno&gt;REGDCERTIFICATE.pdf bound to
        /// gvRegdCertificate.
        /// </summary>
        private void ViewRegdCertificate()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "REGDCERTIFICATE.pdf";
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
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
            }
        }
        /// <summary>
        /// Same steps as ViewMarksheet, for &lt;Eno&gt;CASTE.pdf bound to gvCaste.
        /// </summary>
        private void ViewCaste()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "CASTE.pdf";
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
            if (Convert.ToString(filePaths) != "")
            {
                List<ListItem> files = new List<ListItem>();
                foreach (string filePath in filePaths)
                {
                    files.Add(new ListItem(Path.GetFileName(filePath), filePath));
                }
                gvCaste.DataSource = files;
                gvCaste.DataBind();
                lblmsg.Text = "";
            }
        }
        /// <summary>
        /// Same steps as ViewMarksheet, for &lt;Eno&gt;EDUCATION.pdf bound to gvEducation.
        /// </summary>
        private void ViewEducation()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "EDUCATION.pdf";
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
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
            }
        }
        /// <summary>
        /// Streams one PDF to the browser as a download. The sender must be a LinkButton whose
        /// CommandArgument holds a full file path, like the values bound by the View methods.
        /// </summary>
        protected void DownloadFile(object sender, EventArgs e)
        {
            string filePath = (sender as LinkButton).CommandArgument;
            string applicantFolder = "D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim();
            // A path outside the current session's folder is refused by returning, which leaves
            // the normal page render in place. For session 1042, a path like
            // <root>/1042/../1043/1043AGE.pdf resolves into folder 1043 and is refused.
            if (!IsInsideFolder(filePath, applicantFolder))
            {
                return;
            }
            Response.ContentType = "application/pdf";
            // Attachment makes the browser save the file rather than open it inline. The suggested
            // name is only the file name, never the server path.
            Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(filePath) + "\"");
            Response.WriteFile(filePath);
            // Ends the response so that no page markup is written after the PDF bytes.
            Response.End();
        }
        /// <summary>
        /// Decides containment on normalized full paths, so ".." segments and mixed slash styles
        /// are resolved before comparing. A null or empty path returns false.
        /// </summary>
        private static bool IsInsideFolder(string filePath, string folder)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // The folder gets exactly one trailing separator before the prefix test. Without it,
            // folder .../104 would wrongly accept .../1042/1042AGE.pdf, because "1042" starts with
            // "104".
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            // The comparison ignores case, so the same folder written with different letter casing
            // still matches.
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Same steps as ViewMarksheet, for &lt;Eno&gt;AGE.pdf bound to gvAge.
        /// </summary>
        private void ViewAge()
        {
            string eachfile = Session["Eno"].ToString().Trim() + "AGE.pdf";
            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
            {
                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
            }
            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + "/", eachfile);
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
            }
        }
        /// <summary>
        /// Fills the application, personal, contact and address labels from one stored procedure.
        /// If several rows come back, the last row's values are what remain on the labels. If none
        /// come back, the labels keep their markup defaults.
        /// </summary>
        private void GetPeronelInfo()
        {
            SqlConnection myconnection = new SqlConnection(connectionString1);
            SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetPersonelInfo_ForPrintView", myconnection);
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            // The trimmed session text goes into an Int parameter and is converted when the
            // command executes. Non-numeric text therefore fails there, and that error is not a
            // SqlException, so the catch below does not handle it.
            cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
            try
            {
                myconnection.Open();
                SqlDataReader Drdb = cmd.ExecuteReader();
                if (Drdb.HasRows)
                {
                    while (Drdb.Read())
                    {
                        lblEnrollmentNumber.Text = Drdb["EnrollmentNumber"].ToString();
                        lblDateOfSubmission.Text = Drdb["DateOfSubmission"].ToString();
                        lblExRegdNo.Text = Drdb["ApprenticeshipRegNumber"].ToString();
                        lblPostApplied.Text = Drdb["PostApplied"].ToString();
                        lblPostLocation.Text = Drdb["PostLocation"].ToString();
                        // Convert.ToString turns a database null into an empty string, so only an
                        // exact "Y" shows the proficiency label. Null, "N" or a lowercase "y" all
                        // hide it.
                        if (Convert.ToString(Drdb["ProficiencyInHindiYN"]) == "Y")
                        {
                            lblProficiency.Visible = true;
                        }
                        else
                        {
                            lblProficiency.Visible = false;
                        }
                        lblProficiency.Text = Drdb["ProficiencyInHindi"].ToString();
                        
                        lblFullName.Text = Drdb["FullName"].ToString();
                        lblDOB.Text = Drdb["DateOfBirth"].ToString();
                        lblYear.Text = Drdb["AgeYear"].ToString();
                        lblMonth.Text = Drdb["AgeMonth"].ToString();
                        lblDay.Text = Drdb["AgeDay"].ToString();
                        lblNationality.Text = Drdb["Nationality"].ToString();
                        lblGender.Text = Drdb["Gender"].ToString();
                        lblReligion.Text = Drdb["Religion"].ToString();
                        lblMaritalStatus.Text = Drdb["MaritalStatus"].ToString();
                        lblCaste.Text = Drdb["Category"].ToString();
                        lblGuardianName.Text = Drdb["GuardianName"].ToString();
                        lblRelGuardian.Text = Drdb["Relation"].ToString();
                        lblPhCh.Text = Drdb["PhCh"].ToString();
                        lblDisability.Text = Drdb["Disability"].ToString();
                        lblemailid.Text = Drdb["EmailId"].ToString();
                        lblPhoneNo.Text = Drdb["Telephone"].ToString();
                        lblMobileNo.Text = Drdb["Mobileno"].ToString();
                        lblAddressCorres.Text = Drdb["CorresAddress"].ToString();
                        lblCityCorres.Text = Drdb["AddCorrCity"].ToString();
                        lblDistrictCorres.Text = Drdb["AddCorrDist"].ToString();
                        lblStateCorres.Text = Drdb["AddCorrState"].ToString();
                        lblPincodeCorres.Text = Drdb["AddCorrPinCode"].ToString();
                        lblAddressPerma.Text = Drdb["PremAddress"].ToString();
                        lblCityPerma.Text = Drdb["PermAddCity"].ToString();
                        lblDistrictPerma.Text = Drdb["PermAddDist"].ToString();
                        lblStatePerma.Text = Drdb["PermAddState"].ToString();
                        lblPincodePerma.Text = Drdb["PermAddPinCode"].ToString();
                        
                    }
                    Drdb.Close();
                }
            }
            catch (SqlException se)
            {
                // Only SqlException is caught here. Its message lands in lblmsg, which Page_Load
                // restores after the grid binds have cleared it.
                lblmsg.Text = se.Message;
            }
            finally
            {
                // Runs whether or not the query threw, so the connection is released on every path
                // out of the try block.
                myconnection.Close();
            }
        }
        /// <summary>
        /// Sets the upload status label for each of the six documents. The text comes from the
        /// procedure's columns, not from checking the files on disk, so it can differ from what the
        /// grids list.
        /// </summary>
        private void GetDocsInfo()
        {
            SqlConnection myconnection = new SqlConnection(connectionString1);
            SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_GetDocsInfo_ForPrintView", myconnection);
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
            try
            {
                myconnection.Open();
                SqlDataReader Drdb = cmd.ExecuteReader();
                if (Drdb.HasRows)
                {
                    while (Drdb.Read())
                    {
                        lblAgeCertificate.Text = Drdb["AgeUploaded"].ToString();
                        lblCasteCertificate.Text = Drdb["CasteUploaded"].ToString();
                        lblEducationalCertificate.Text = Drdb["EducationUploaded"].ToString();
                        lblAddressProof.Text = Drdb["AddressProofUploaded"].ToString();
                        lblAppRegdCertificate.Text = Drdb["RegdCertificateUploaded"].ToString();
                        lblMarksheet.Text = Drdb["MarksheetUploaded"].ToString();
                        
                    }
                    Drdb.Close();
                }
            }
            catch (SqlException se)
            {
                lblmsg.Text = se.Message;
            }
            finally
            {
                myconnection.Close();
            }
        }
        private void GetQualificationDetails()
        {
            SqlConnection myconnection = new SqlConnection(connectionString1);
            SqlCommand cmd = new SqlCommand("ApprenticeSP", myconnection);
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Connection = myconnection;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@Type", SqlDbType.Int).Value = "10";
            cmd.Parameters.Add("@EnrollmentNo", SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
            
            try
            {
                myconnection.Open();
                SqlDataReader Drdb = cmd.ExecuteReader();
                if (Drdb.HasRows)
                {
                    while (Drdb.Read())
                    {
                        lblQualDetailHSLC.Text = Drdb["QualificationDetailsHSLC"].ToString();
                        lblPercHSLC.Text = Drdb["PercentageHSLC"].ToString();
                        lblYrPassHSLC.Text = Drdb["YearofPassingHSLC"].ToString();
                        lblUnivHSLC.Text = Drdb["UniversityHSLC"].ToString();
                        lblQualDetailHSSLC.Text = Drdb["QualificationDetailsHSSLC"].ToString();
                        lblPercHSSLC.Text = Drdb["PercentageHSSLC"].ToString();
                        lblYrPassHSSLC.Text = Drdb["YearofPassingHSSLC"].ToString();
                        lblUnivHSSLC.Text = Drdb["UniversityHSSLC"].ToString();
                        lblStudy.Text = Drdb["Studywithin10kmHSLC"].ToString();
                        // Only the literal text "Select" hides the row. A null column reads as an
                        // empty string, which is not "Select", so the row is shown with empty
                        // labels.
                        if (Drdb["QualificationDetailsITI"].ToString() != "Select")
                        {
                            trITI.Visible = true;
                            lblQualDetailITI.Text = Drdb["QualificationDetailsITI"].ToString();
                            lblPercITI.Text = Drdb["PercentageITI"].ToString();
                            lblYrPassITI.Text = Drdb["YearofPassingITI"].ToString();
                            lblUnivITI.Text = Drdb["UniversityITI"].ToString();
                        }
                        else
                        {
                            trITI.Visible = false;
                        }
                        if (Drdb["QualificationDetailsDEGREE"].ToString() != "Select")
                        {
                            trDegree.Visible = true;
                            lblQualDetailDegree.Text = Drdb["QualificationDetailsDEGREE"].ToString();
                            lblPercDegree.Text = Drdb["PercentageDEGREE"].ToString();
                            lblYrPassDegree.Text = Drdb["YearofPassingDEGREE"].ToString();
                            lblUnivDegree.Text = Drdb["UniversityDEGREE"].ToString();
                        }
                        else
                        {
                            trDegree.Visible = false;
                        }
                        
                    }
                    Drdb.Close();
                    
                    
                }
            }
            catch (SqlException se)
            {
                lblmsg.Text = se.Message;
            }
            finally
            {
                myconnection.Close();
            }
        }
        /// <summary>
        /// Inlines the applicant's &lt;Eno&gt;PHOTO.jpg as a data URL, so the browser never
        /// requests the file from disk directly. Base64 grows the data by about a third: a
        /// 30,000-byte JPEG becomes a 40,000-character string in the page.
        /// </summary>
        private void GetPhoto()
        {
            string filepath = "D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()+"/"+ Session["Eno"].ToString() + "PHOTO.jpg";
            if (System.IO.File.Exists(filepath))
            {
                //Let's convert the file into bytes and build our imageurl to be binded
                byte[] imageByteData = System.IO.File.ReadAllBytes(filepath);
                string imageBase64Data = Convert.ToBase64String(imageByteData);
                string imageDataURL = string.Format("data:image/jpg;base64,{0}", imageBase64Data);
                ImgPhoto.ImageUrl = imageDataURL;
            }
            else
            {
                // With no photo file, a null ImageUrl leaves the image without a source instead of
                // pointing at a missing file.
                ImgPhoto.ImageUrl = null;
            }
        }
        /// <summary>
        /// Same as GetPhoto, but for &lt;Eno&gt;SIG.jpg shown in ImgSig. A missing file likewise
        /// leaves the image with a null source.
        /// </summary>
        private void GetSig()
        {
            string filepath = "D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString() + "/" + Session["Eno"].ToString() + "SIG.jpg";
            if (System.IO.File.Exists(filepath))
            {
                //Let's convert the file into bytes and build our imageurl to be binded
                byte[] imageByteData = System.IO.File.ReadAllBytes(filepath);
                string imageBase64Data = Convert.ToBase64String(imageByteData);
                string imageDataURL = string.Format("data:image/jpg;base64,{0}", imageBase64Data);
                ImgSig.ImageUrl = imageDataURL;
            }
            else
            {
                ImgSig.ImageUrl = null;
            }
        }

    }
}
