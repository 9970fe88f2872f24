namespace ApprenticeTrainee
{
    using System;
    using System.Web.UI;

    /// <summary>
    /// The pages' ScriptManager. Mono writes a page's startup scripts back to back in one script
    /// block, so an alert('...') registered without a closing semicolon would run into the
    /// ScriptManager's own startup script and the browser would run neither. A line break
    /// registered after the page's scripts keeps them apart.
    /// </summary>
    public class PageScriptManager : ScriptManager
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            RegisterStartupScript(this, typeof(PageScriptManager), "separator", "\n", true);
        }
    }
}
