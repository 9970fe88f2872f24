/*
 * Stores and shows an applicant's uploaded documents in a folder under D:/APPRENTICESHIP2023D/
 * named after the enrollment number. Each upload handler first asks SubmittedOtNot whether uploads
 * are still open. It then checks presence, size, detected content type, virus scan result and
 * extension, in that order, and writes the bytes as the number followed by a fixed kind name such
 * as AGE.pdf or PHOTO.jpg. After writing, it sets the shared page field Type and calls
 * UpdateUploadStatus to report that kind to a stored procedure. The display methods read the same
 * names back, binding PDF file names to grids and embedding the photo and signature as base64 data
 * URLs. Methods without the 1 suffix take the number from Session["Eno"], and those with it take
 * it from the lblenrno label.
 */
using ApprenticeTrainee;
using ApprenticeTrainee.ClamAV;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class ApplicationForm_new : System.Web.UI.Page
{
    #region "View Files"

    /// <summary>
    /// Lists the EDUCATION.pdf saved for the number shown in lblenrno into gvEducation. The folder
    /// is created first if absent, because Directory.GetFiles throws DirectoryNotFoundException on
    /// a missing folder; a freshly created folder simply yields an empty array. Example: lblenrno
    /// text " 1234 " is trimmed to 1234, so the search is for 1234EDUCATION.pdf inside
    /// D:/APPRENTICESHIP2023D/1234/.
    /// </summary>
    private void ViewEducation1()
    {
        string fileName = lblenrno.Text.Trim() + "EDUCATION.pdf";
        if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }
        // The file name is passed as the search pattern, so only entries whose names match it are
        // returned, not every document in the applicant folder.
        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + @"/",
                                fileName);

        if (Convert.ToString(filePaths) != "")
        {
            List<ListItem> files = new List<ListItem>();
            foreach (string filePath in filePaths)
            {
                // Each ListItem shows the bare file name as its text and keeps the full disk path
                // as its value; the grid is bound to these pairs.
                files.Add(new ListItem(Path.GetFileName(filePath), filePath));
            }
            gvEducation.DataSource = files;
            gvEducation.DataBind();
            // Clears any earlier text in lblmsg, such as a database error left by
            // UpdateUploadStatus.
            lblmsg.Text = "";


            MultiView1.ActiveViewIndex = 4;


        }
    }

    /// <summary>
    /// Same listing as ViewCaste1 but keyed on Session["Eno"], the value the upload handlers write
    /// under; btnCaste_Click calls it right after saving. Session["Eno"] has to be set, because
    /// calling ToString on a missing session entry throws NullReferenceException.
    /// </summary>
    private void ViewCaste()
    {
        // The number is trimmed here, while btnCaste_Click builds the saved name from the
        // untrimmed value, so the two agree only when the session value has no surrounding spaces.
        string fileName = Session["Eno"].ToString().Trim() + "CASTE.pdf";
        if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim()))
        {
            Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim());
        }
        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString().Trim() + @"/",
                                fileName);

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
            MultiView1.ActiveViewIndex = 4;
        }
    }

    /// <summary>
    /// Binds the CASTE.pdf for the number in lblenrno to gvCaste, the same grid ViewCaste fills, so
    /// whichever of the two runs last decides what the grid shows.
    /// </summary>
    private void ViewCaste1()
    {
        string fileName = lblenrno.Text.Trim() + "CASTE.pdf";
        if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim()))
        {
            Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim());
        }
        string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + @"/",
                                fileName);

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
            MultiView1.ActiveViewIndex = 4;
        }
    }

    /// <summary>
    /// Puts the saved photo straight into the page as a base64 data URL, so the browser gets the
    /// image inside the HTML rather than through a path into the D: folder. A 40000-byte photo, the
    /// largest btnPhoto_Click accepts, becomes 53336 base64 characters: 40000 / 3 rounded up is
    /// 13334 groups of four characters.
    /// </summary>
    private void GetPhoto()
    {
        // Eno is not trimmed here, unlike the view methods. A value with surrounding spaces would
        // point to a different path.
        string strPath = "D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString() + "/" + Session["Eno"].ToString() + "PHOTO.jpg";
        // Without this check File.ReadAllBytes would throw FileNotFoundException for an applicant
        // who has not uploaded a photo yet.
        if (File.Exists(strPath))
        {
            // The whole file is read into memory before encoding, which the upload size limit
            // keeps small.
            Byte[] bytes = File.ReadAllBytes(strPath);
            String strphoto = Convert.ToBase64String(bytes);
            string imgUrl = string.Format("data:image/jpg;base64,{0}", strphoto);
            ImgPhoto.ImageUrl = imgUrl;
        }
        else
        {
            // Setting ImageUrl to null clears any image kept from an earlier request.
            ImgPhoto.ImageUrl = null;
        }
        MultiView1.ActiveViewIndex = 4;
    }

    /// <summary>
    /// Same as GetPhoto but keyed on lblenrno, trimmed in both the folder part and the file name
    /// part so the two always agree.
    /// </summary>
    private void GetPhoto1()
    {
        string strPath = "D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/" + lblenrno.Text.Trim() + "PHOTO.jpg";
        if (File.Exists(strPath))
        {
            Byte[] bytes = File.ReadAllBytes(strPath);
            String strphoto = Convert.ToBase64String(bytes);
            string imgUrl = string.Format("data:image/jpg;base64,{0}", strphoto);
            ImgPhoto.ImageUrl = imgUrl;
        }
        else
        {
            ImgPhoto.ImageUrl = null;
        }
        MultiView1.ActiveViewIndex = 4;
    }
    /// <summary>
    /// Loads the signature into ImgSig the same way GetPhoto loads the photo, using the untrimmed
    /// Session["Eno"] in both the folder and the file name.
    /// </summary>
    private void GetSig()
    {
        // The signature is read from the same applicant folder, where btnSignature_Click writes
        // the SIG.jpg file.
        string strPath = "D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString() + "/" + Session["Eno"].ToString() + "SIG.jpg";
        // A missing signature file falls through to the else branch and clears ImgSig instead of
        // throwing.
        if (File.Exists(strPath))
        {
            Byte[] bytes = File.ReadAllBytes(strPath);
            String strphoto = Convert.ToBase64String(bytes);
            string imgUrl = string.Format("data:image/jpg;base64,{0}", strphoto);
            ImgSig.ImageUrl = imgUrl;
        }
        else
        {
            ImgSig.ImageUrl = null;
        }
        MultiView1.ActiveViewIndex = 4;
    }

    /// <summary>
    /// Signature counterpart of GetPhoto1, reading the number from lblenrno and trimming it in both
    /// parts of the path.
    /// </summary>
    private void GetSig1()
    {
        string strPath = "D:/APPRENTICESHIP2023D/" + lblenrno.Text.Trim() + "/" + lblenrno.Text.Trim() + "SIG.jpg";
        if (File.Exists(strPath))
        {
            Byte[] bytes = File.ReadAllBytes(strPath);
            String strphoto = Convert.ToBase64String(bytes);
            string imgUrl = string.Format("data:image/jpg;base64,{0}", strphoto);
            ImgSig.ImageUrl = imgUrl;
        }
        else
        {
            ImgSig.ImageUrl = null;
        }
        MultiView1.ActiveViewIndex = 4;
    }


    #endregion

    #region "Common methods"

    /// <summary>
    /// Reports one uploaded document kind, taken from the page field Type, for the session's
    /// enrollment number by running the stored procedure SP_ApprenticeTrainee_UploadDocUpdate with
    /// run type U. The upload handlers call it only after File.WriteAllBytes has returned, so a
    /// database failure leaves the saved file on disk and the error text in lblmsg rather than
    /// undoing the upload.
    /// </summary>
    public void UpdateUploadStatus()
    {
        SqlConnection cn = new SqlConnection(connectionString1);
        // CommandType.StoredProcedure below makes the command text a procedure name rather than
        // SQL text.
        SqlCommand cmd = new SqlCommand("SP_ApprenticeTrainee_UploadDocUpdate", cn);
        cmd.Connection = cn;
        cmd.CommandType = CommandType.StoredProcedure;

        // @RunType is a single NChar character; U is the only run type sent from this page.
        cmd.Parameters.Add("@RunType", System.Data.SqlDbType.NChar, 1).Value = "U";
        // @EnrollmentNo is declared Int while the value is the trimmed session string, so ADO.NET
        // converts it when the command runs and the session value has to be numeric text such as
        // 1234.
        cmd.Parameters.Add("@EnrollmentNo", System.Data.SqlDbType.Int).Value = Session["Eno"].ToString().Trim();
        // @Type allows up to 20 characters; the longest kind the handlers set, REGDCERTIFICATE,
        // has 15.
        cmd.Parameters.Add("@Type", System.Data.SqlDbType.NVarChar, 20).Value = Type;
        try
        {
            // Open sits inside the try, so a failure to connect is handled by the same catch as a
            // failure in the procedure.
            cn.Open();
            cmd.ExecuteNonQuery();
        }
        catch (SqlException e)
        {
            // Only SqlException is caught; its message replaces whatever lblmsg held.
            lblmsg.Text = e.Message;
        }
        finally
        {
            // Close runs in finally, after success and after a caught SqlException alike.
            cn.Close();
        }
    }
    #endregion

    #region "Initial Documents uploading section"
    /// <summary>
    /// Saves an age proof as the number plus AGE.pdf. Every rejection shows an alert, sets view 4
    /// and returns before the folder or file is touched, so a refused upload never replaces an
    /// earlier saved copy.
    /// </summary>
    protected void btnAge_Click(object sender, EventArgs e)
    {

        // Only the exact string N blocks the upload; any other result lets it continue.
        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            // RegisterStartupScript makes the alert run when the returned page loads in the
            // browser.
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {

            // HasFile is false when the user pressed the button without choosing a file, which
            // leads to the No files selected alert.
            if (FUAge.HasFile)
            {
                // Length is the posted size in bytes: 100000 bytes is accepted and 100001 is
                // refused, which the alert rounds to 100 Kb.
                if (FUAge.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                // The using block disposes FileContent once its bytes are copied out. When the
                // stream already is a MemoryStream, ToArray copies its contents directly;
                // otherwise CopyTo copies it into a new MemoryStream first.
                using (Stream inputStream = FUAge.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FUAge.FileName);
                // Only the exact string application/pdf returned by MIMECheck passes; the check
                // uses the bytes just read as well as the client file name.
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                // Only the exact text 1 passes; any other scan result, not just 0, refuses the
                // file.
                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                // The extension comes from the client's file name and is lower-cased, so
                // report.PDF passes while report.pdf.exe yields .exe and is refused. A file has to
                // pass this check and the content check above.
                string fileext = System.IO.Path.GetExtension(FUAge.PostedFile.FileName);
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                // foldername and Session["Eno"] are the same value, so the folder checked and the
                // folder written to always match.
                string foldername = Session["Eno"].ToString();
                // File.WriteAllBytes needs an existing folder, so the folder is created on the
                // first upload for a number.
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                string filename = Session["Eno"].ToString() + "AGE.pdf";
                // WriteAllBytes overwrites an existing file, so a new upload replaces the old one;
                // for Eno 1234 the target is always D:/APPRENTICESHIP2023D/1234/1234AGE.pdf.
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Age Proof Successfully Uploaded.')", true);
                // Type is a page field read by UpdateUploadStatus, so it must be assigned before
                // that call, which records only a saved file.
                Type = "AGE";
                UpdateUploadStatus();
            }
            else
            {
                // RegisterClientScriptBlock on the page delivers this alert, like the success
                // alert above.
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }
            ViewAge();


            MultiView1.ActiveViewIndex = 4;
        }
    }
    /// <summary>
    /// Runs the same gate and checks as btnAge_Click and saves the number plus EDUCATION.pdf, then
    /// reports EDUCATION through UpdateUploadStatus.
    /// </summary>
    protected void btnEducation_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FUEducation.HasFile)
            {
                // Same limit as the age proof: above 100000 bytes is refused.
                if (FUEducation.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                using (Stream inputStream = FUEducation.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FUEducation.FileName);
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                // The scanner is called here for the value tested below; only the text 1 lets the
                // upload continue.
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                string fileext = System.IO.Path.GetExtension(FUEducation.PostedFile.FileName);
                // Lower-casing the extension means .PDF and .Pdf are accepted as well as .pdf.
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                string foldername = Session["Eno"].ToString();
                // Creates the applicant folder on the first document saved for this number.
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                string filename = Session["Eno"].ToString() + "EDUCATION.pdf";
                // Replaces any earlier EDUCATION.pdf for this number.
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Education Qualification Certificate Successfully Uploaded.')", true);
                // EDUCATION is the kind passed to the stored procedure as @Type.
                Type = "EDUCATION";
                UpdateUploadStatus();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }
            // As with Age, the grid refresh follows the if/else and runs even without a new file.
            ViewEducation();

            MultiView1.ActiveViewIndex = 4;
        }
    }
    /// <summary>
    /// Applies the same checks as btnAge_Click and saves the number plus MARKSHEET.pdf. Unlike the
    /// age and education handlers, it calls its listing method inside the success branch, so
    /// choosing no file leaves the listing as it was.
    /// </summary>
    protected void btnMarksheet_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FUMarksheet.HasFile)
            {
                // A marksheet over 100000 bytes is refused before its bytes are read.
                if (FUMarksheet.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                using (Stream inputStream = FUMarksheet.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FUMarksheet.FileName);
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                // Only the exact text 1 from the scan lets the upload continue.
                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                string fileext = System.IO.Path.GetExtension(FUMarksheet.PostedFile.FileName);
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                string foldername = Session["Eno"].ToString();
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                string filename = Session["Eno"].ToString() + "MARKSHEET.pdf";
                // Replaces any earlier MARKSHEET.pdf for this number.
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Final Marksheet Succesfully Uploaded.')", true);
                // The listing refresh runs right after the write, so the new file is already on
                // disk when it is read.
                ViewMarksheet();
                Type = "MARKSHEET";
                UpdateUploadStatus();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }

            MultiView1.ActiveViewIndex = 4;
        }

    }
    /// <summary>
    /// Saves the number plus CASTE.pdf after the same checks, then calls ViewCaste, which reads
    /// that Session["Eno"] folder and name back into gvCaste.
    /// </summary>
    protected void btnCaste_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FUCaste.HasFile)
            {
                // Same 100000-byte ceiling as the other PDF uploads.
                if (FUCaste.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                using (Stream inputStream = FUCaste.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FUCaste.FileName);
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                // Only the exact text 1 lets the upload continue.
                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                string fileext = System.IO.Path.GetExtension(FUCaste.PostedFile.FileName);
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                string foldername = Session["Eno"].ToString();
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                // ViewCaste looks for the same name but trims the number first, so the saved file
                // and the listed file match only when Session["Eno"] has no surrounding spaces.
                string filename = Session["Eno"].ToString() + "CASTE.pdf";
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Caste Certificate Succesfully Uploaded.')", true);
                // The grid refresh happens before UpdateUploadStatus, so it lists the file even if
                // the database call then fails.
                ViewCaste();
                Type = "CASTE";
                UpdateUploadStatus();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }

            MultiView1.ActiveViewIndex = 4;
        }

    }
    /// <summary>
    /// Saves the registration certificate as the number plus REGDCERTIFICATE.pdf after the same
    /// checks, refreshes its listing and reports REGDCERTIFICATE.
    /// </summary>
    protected void btnRegdCertificate_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FURegdCertificate.HasFile)
            {
                // Certificates above 100000 bytes are refused.
                if (FURegdCertificate.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                using (Stream inputStream = FURegdCertificate.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FURegdCertificate.FileName);
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                // Only the exact text 1 lets the upload continue.
                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                string fileext = System.IO.Path.GetExtension(FURegdCertificate.PostedFile.FileName);
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                string foldername = Session["Eno"].ToString();
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                string filename = Session["Eno"].ToString() + "REGDCERTIFICATE.pdf";
                // Replaces any earlier REGDCERTIFICATE.pdf for this number.
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Apprentice Registration certificate Succesfully Uploaded.')", true);
                ViewRegdCertificate();
                // REGDCERTIFICATE, 15 characters, fits within the 20-character @Type parameter.
                Type = "REGDCERTIFICATE";
                UpdateUploadStatus();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }

            MultiView1.ActiveViewIndex = 4;
        }

    }
    /// <summary>
    /// Saves an address proof as the number plus ADDRESSPROOF.pdf after the same checks, refreshes
    /// its listing and reports ADDRESSPROOF.
    /// </summary>
    protected void btnAddressProof_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FUAddressProof.HasFile)
            {
                // Address proofs above 100000 bytes are refused.
                if (FUAddressProof.FileContent.Length > 100000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max upload file size is 100 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                byte[] data;
                using (Stream inputStream = FUAddressProof.FileContent)
                {
                    MemoryStream memoryStream = inputStream as MemoryStream;
                    if (memoryStream == null)
                    {
                        memoryStream = new MemoryStream();
                        inputStream.CopyTo(memoryStream);
                    }
                    data = memoryStream.ToArray();


                }

                //File header checking using MIME type
                var filetype = MIMECheck.GetMimeType(data, FUAddressProof.FileName);
                if (filetype != "application/pdf")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                //Scanning the attachment for virus
                nClamAVFileScan fileScan = new nClamAVFileScan();

                string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                // Only the exact text 1 lets the upload continue.
                if (n_vresultval != "1")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                    MultiView1.ActiveViewIndex = 4;
                    return;
                }

                string fileext = System.IO.Path.GetExtension(FUAddressProof.PostedFile.FileName);
                switch (fileext.ToLower())
                {
                    case ".pdf":
                        {
                            break;
                        }
                    default:
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload PDF Only')", true);

                            MultiView1.ActiveViewIndex = 4;
                            return;
                        }

                }

                string foldername = Session["Eno"].ToString();
                if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                {
                    Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                }
                string filename = Session["Eno"].ToString() + "ADDRESSPROOF.pdf";
                // Replaces any earlier ADDRESSPROOF.pdf for this number.
                File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                lblmsg.Text = "";

                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Address Proof Succesfully Uploaded.')", true);
                ViewAddressProof();
                Type = "ADDRESSPROOF";
                UpdateUploadStatus();
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
            }

            MultiView1.ActiveViewIndex = 4;
        }

    }
    /// <summary>
    /// Handles the photo with its own limits: at most 40000 bytes, detected type image/jpeg and
    /// extension .jpg. The size, type and scan failures exit through nested else branches rather
    /// than return; only the extension check returns early. After saving the number plus PHOTO.jpg
    /// it calls GetPhoto, which reads that same path back into ImgPhoto.
    /// </summary>
    protected void btnPhoto_Click(object sender, EventArgs e)
    {

        string uploadAllow = SubmittedOtNot();
        if (uploadAllow == "N")
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Cannot Upload. Application Already Submitted;')", true);

            MultiView1.ActiveViewIndex = 4;
        }
        else
        {
            if (FUPhoto.HasFile)
            {
                // 40000 bytes is the largest photo accepted; 40001 is refused.
                if (FUPhoto.FileContent.Length > 40000)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Max file size is 40 Kb')", true);
                    MultiView1.ActiveViewIndex = 4;
                }
                else
                {
                    byte[] data;
                    using (Stream inputStream = FUPhoto.FileContent)
                    {
                        MemoryStream memoryStream = inputStream as MemoryStream;
                        if (memoryStream == null)
                        {
                            memoryStream = new MemoryStream();
                            inputStream.CopyTo(memoryStream);
                        }
                        data = memoryStream.ToArray();


                    }

                    //File header checking using MIME type
                    var filetype = MIMECheck.GetMimeType(data, FUPhoto.FileName);
                    // Only the exact string image/jpeg passes; a PDF or other type is refused
                    // here.
                    if (filetype != "image/jpeg")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload .jpg Only')", true);

                        MultiView1.ActiveViewIndex = 4;
                    }
                    else
                    {
                        //Scanning the attachment for virus
                        nClamAVFileScan fileScan = new nClamAVFileScan();

                        string n_vresult = fileScan.vscanfile(data).e_vresult.ToString();
                        string n_vresultval = fileScan.vscanfile(data).e_vresultval.ToString(); //Virus Scan Result 1 for OK 0 for Found

                        // Only the exact text 1 lets the photo be saved.
                        if (n_vresultval != "1")
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Unable to upload. Virus infected file')", true);

                            MultiView1.ActiveViewIndex = 4;
                        }
                        else
                        {
                            string fileext = System.IO.Path.GetExtension(FUPhoto.PostedFile.FileName);
                            // .jpg is the only accepted extension after lower-casing, so photo.JPG
                            // passes while photo.jpeg is refused even if its content is JPEG.
                            switch (fileext.ToLower())
                            {
                                case ".jpg":
                                    {
                                        break;
                                    }
                                default:
                                    {
                                        ScriptManager.RegisterStartupScript(this, this.GetType(), "showalert", "alert('Please Upload .jpg Only')", true);

                                        MultiView1.ActiveViewIndex = 4;
                                        return;
                                    }

                            }

                            string foldername = Session["Eno"].ToString();
                            if (!Directory.Exists("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString()))
                            {
                                Directory.CreateDirectory("D:/APPRENTICESHIP2023D/" + Session["Eno"].ToString());
                            }
                            // The saved name is built from the untrimmed Session["Eno"], the same
                            // value GetPhoto uses, so the photo just written is the one shown.
                            string filename = Session["Eno"].ToString() + "PHOTO.jpg";
                            File.WriteAllBytes("D:/APPRENTICESHIP2023D/" + foldername + "/" + filename, data);

                            lblmsg.Text = "";

                            ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('Photo Succesfully Uploaded.')", true);
                            // GetPhoto runs after the write, so it finds the new file and embeds
                            // it.
                            GetPhoto();


                            // PHOTO is the kind reported to the stored procedure for this upload.
                            Type = "PHOTO";
                            UpdateUploadStatus();

                            MultiView1.ActiveViewIndex = 4;
                        }
                    }
                }

            }
            else
            {
                // Unlike the PDF handlers, this handler refreshes no display when no file was
                // chosen; it only shows the alert.
                ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "showalert", "alert('No files selected to Upload.')", true);
                MultiView1.ActiveViewIndex = 4;
            }

        }

    }
    #endregion
}
