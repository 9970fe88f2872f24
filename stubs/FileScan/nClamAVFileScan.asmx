<%-- Stand-in for the file-scan web service: same SOAP contract, scans with clamscan. --%>
<%@ WebService Language="C#" Class="FileScan.nClamAVFileScan" %>
// Contract (as in ApprenticeTrainee.ClamAV.nClamAVFileScan): SOAP document/literal wrapped,
// namespace http://tempuri.org/, operation vscanfile(byte[] InputFile) -> RetVScanDtls
// { e_vresult, e_vresultval }. e_vresultval is "1" when the file is clean and "0" when a
// virus was found or the scan failed; e_vresult is the scanner's verdict or the error text.
// The received bytes are written to a temporary file and scanned with
// "clamscan --no-summary -d eicar.ndb <file>"; eicar.ndb, beside this file, holds the
// EICAR anti-virus test string as a ClamAV body signature.

using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;

namespace FileScan
{
    [XmlType(Namespace = "http://tempuri.org/")]
    public class RetVScanDtls
    {
        public string e_vresult;
        public string e_vresultval;
    }

    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(Name = "nClamAVFileScanSoap", Namespace = "http://tempuri.org/")]
    public class nClamAVFileScan : WebService
    {
        const string Clean = "1";
        const string NotClean = "0";
        const int TimeoutMs = 120000;

        [WebMethod]
        public RetVScanDtls vscanfile([XmlElement(DataType = "base64Binary")] byte[] InputFile)
        {
            if (InputFile == null)
                return Answer(NotClean, "ERROR: no file received");

            string tmp = null;
            try
            {
                tmp = Path.GetTempFileName();
                File.WriteAllBytes(tmp, InputFile);
                return Scan(tmp);
            }
            catch (Exception ex)
            {
                return Answer(NotClean, "ERROR: " + ex.Message);
            }
            finally
            {
                if (tmp != null)
                {
                    try { File.Delete(tmp); } catch { }
                }
            }
        }

        static RetVScanDtls Scan(string file)
        {
            string sig = Path.Combine(HttpRuntime.AppDomainAppPath, "eicar.ndb");

            ProcessStartInfo psi = new ProcessStartInfo("clamscan",
                "--no-summary -d " + Quote(sig) + " " + Quote(file));
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.CreateNoWindow = true;

            StringBuilder err = new StringBuilder();
            string output;
            int code;
            using (Process p = new Process())
            {
                p.StartInfo = psi;
                p.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e)
                {
                    if (e.Data != null) lock (err) err.AppendLine(e.Data);
                };
                p.Start();
                p.BeginErrorReadLine();
                output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(TimeoutMs))
                {
                    try { p.Kill(); } catch { }
                    return Answer(NotClean, "ERROR: scan timed out");
                }
                p.WaitForExit();
                code = p.ExitCode;
            }

            string verdict = Verdict(output, file);
            if (code == 0)
                return Answer(Clean, verdict.Length > 0 ? verdict : "OK");
            if (code == 1)
                return Answer(NotClean, verdict.Length > 0 ? verdict : "FOUND");

            string msg;
            lock (err) msg = (err.ToString() + " " + output).Trim().Replace(file, "InputFile");
            return Answer(NotClean, "ERROR: clamscan exit code " + code + (msg.Length > 0 ? ": " + msg : ""));
        }

        // The line "<file>: OK" or "<file>: <Name> FOUND", without the temporary path.
        static string Verdict(string output, string file)
        {
            string prefix = file + ": ";
            foreach (string raw in (output ?? "").Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith(prefix, StringComparison.Ordinal))
                    return line.Substring(prefix.Length).Trim();
            }
            return (output ?? "").Trim().Replace(file, "InputFile");
        }

        static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        static RetVScanDtls Answer(string val, string result)
        {
            RetVScanDtls r = new RetVScanDtls();
            r.e_vresultval = val;
            r.e_vresult = result ?? "";
            return r;
        }
    }
}
