/*
 * Applies site-wide response settings. It strips server-identifying headers before headers are
 * sent, marks the forms-authentication and session cookies as Secure, and turns off client and
 * proxy caching at the start of every request. The remaining lifecycle handlers have empty bodies.
 */
namespace ApprenticeTrainee
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Linq;
    using System.Net.Mail;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Drawing.Imaging;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    public partial class Global : System.Web.HttpApplication
    {

        protected void Application_Start(object sender, EventArgs e)
        {

        }
        protected void Application_PreSendRequestHeaders()
        {
            // Remove Server Header Info
            Response.Headers.Remove("Server");
            Response.Headers.Remove("X-AspNet-Version");
            Response.Headers.Remove("Server");
            Response.Headers.Remove("X-AspNet-Version");
            Response.Headers.Remove("X-AspNetMvc-Version");
        }
        protected void Application_AcquireRequestState(object sender, EventArgs e)
        {
            // Only cookies being set in this response are changed; the session cookie name is
            // matched without regard to case.
            if (Response.Cookies.Count > 0)
            {
                foreach (string s in Response.Cookies.AllKeys)
                {
                    if (s == FormsAuthentication.FormsCookieName || "asp.net_sessionid".Equals(s, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Response.Cookies[s].Secure = true;
                    }
                }
            }
        }
        protected void Session_Start(object sender, EventArgs e)
        {
            try
            {
                if (Request.IsSecureConnection)
                {
                    // If the request carries no ASP.NET_SessionId cookie, the indexer returns
                    // null, and the resulting exception is swallowed by the empty catch.
                    Request.Cookies["ASP.NET_SessionId"].Secure = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            // No-cache, an expiry one hour in the past and no-store together keep browsers and
            // proxies from serving a stored copy of any page.
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetExpires(DateTime.UtcNow.AddHours(-1));
            Response.Cache.SetNoStore();
        }


        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }
        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
