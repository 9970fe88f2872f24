namespace evsaBex
{
    public partial class AppForm_new
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlLink changeColorScheme;

        protected global::System.Web.UI.HtmlControls.HtmlTitle titleId;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblBennarHeading;

        protected global::System.Web.UI.WebControls.Label lblHeading;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CO;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlogin;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPerInfo;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEduDetails;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDocsUpload;

        protected global::System.Web.UI.WebControls.Button btnNewUser;

        protected global::System.Web.UI.HtmlControls.HtmlImage idGif;

        protected global::System.Web.UI.WebControls.GridView gvAdvertisement;

        protected global::System.Web.UI.WebControls.GridView gvAdvertisementExt;
    }
}
