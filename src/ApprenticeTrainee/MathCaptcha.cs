namespace ApprenticeTrainee
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;

    /// <summary>
    /// Draws "a + b =" for two small numbers as a PNG and keeps the sum in
    /// Session["LoyatyMathCaptcha"], which both sign-in pages compare with the typed captcha.
    /// </summary>
    public class MathCaptcha : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Random random = new Random();
            int a = random.Next(1, 10);
            int b = random.Next(1, 10);
            context.Session["LoyatyMathCaptcha"] = (a + b).ToString();

            using (Bitmap bitmap = new Bitmap(130, 40))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 18, FontStyle.Bold))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(a + " + " + b + " =", font, Brushes.Black, 8, 6);
                bitmap.Save(stream, ImageFormat.Png);
                context.Response.ContentType = "image/png";
                context.Response.BinaryWrite(stream.ToArray());
            }
        }
    }
}
