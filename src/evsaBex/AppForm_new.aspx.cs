/*
 * Serves the landing page. The first load ends any old session and lists two advertisement PDFs
 * from a fixed folder in their grids, whose links post back to DownloadFile. Choosing new user
 * stores the UserClick flag in the fresh session and redirects to the application form, which
 * reads that flag to choose its layout.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace evsaBex
{
    public partial class AppForm_new : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
               
                // Abandon only ends the session after this request, so Clear empties it for the
                // rest of this request as well.
                Session.Abandon();
                Session.Clear();
                Request.Cookies.Clear();


                ViewAdvertisement();
                ViewAdvertisementExt();

            }
        }

        protected void btnNewUser_Click(object sender, EventArgs e)
        {
            Session["UserClick"] = "NEWUSER";
            
            Response.Redirect("ApplicationForm_new.aspx");
        }

        protected void DownloadFile(object sender, EventArgs e)
        {
            // GetFullPath resolves any .. segments in the link's argument before the prefix check.
            // For example, D:/APPRENTICESHIPADVERTISEMENT/../x.pdf becomes D:/x.pdf, fails the
            // check and is not sent.
            string filePath = Path.GetFullPath((sender as LinkButton).CommandArgument);
            string baseFolder = Path.GetFullPath("D:/APPRENTICESHIPADVERTISEMENT/");
            if (!filePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            Response.ContentType = "application/pdf";
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(filePath));
            Response.WriteFile(filePath);
            // Ending the response keeps the page markup from being appended after the PDF bytes.
            Response.End();
        }

        private void ViewAdvertisement()
        {
            string filename = "APPRENTICEADVERTISE_2023D.pdf";

            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIPADVERTISEMENT/" + "/", filename);
            if (Convert.ToString(filePaths) != "")
            {
                List<ListItem> files1 = new List<ListItem>();
                foreach (string filePath in filePaths)
                {
                    files1.Add(new ListItem(Path.GetFileName(filePath), filePath));
                }

                gvAdvertisement.DataSource = files1;
                gvAdvertisement.DataBind();
            }
        }

        /// <summary>
        /// Same as ViewAdvertisement, but for the extension notice, bound to its own grid.
        /// </summary>
        private void ViewAdvertisementExt()
        {
            string filename = "Extension_2023A.pdf";

            string[] filePaths = Directory.GetFiles("D:/APPRENTICESHIPADVERTISEMENT/" + "/", filename);
            if (Convert.ToString(filePaths) != "")
            {
                List<ListItem> files1 = new List<ListItem>();
                foreach (string filePath in filePaths)
                {
                    files1.Add(new ListItem(Path.GetFileName(filePath), filePath));
                }

                gvAdvertisementExt.DataSource = files1;
                gvAdvertisementExt.DataBind();
            }
        }
    }
}
