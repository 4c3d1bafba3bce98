/*
 * A stand-in for NReco.PdfGenerator's HtmlToPdfConverter that runs Debian's wkhtmltopdf
 * (/usr/bin/wkhtmltopdf, headless) with the HTML on stdin and returns the PDF it writes to stdout.
 */
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    public class HtmlToPdfConverter
    {
        public byte[] GeneratePdf(string htmlContent)
        {
            ProcessStartInfo info = new ProcessStartInfo("wkhtmltopdf", "-q --encoding utf-8 - -");
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                byte[] html = new UTF8Encoding(false).GetBytes(htmlContent);
                process.StandardInput.BaseStream.Write(html, 0, html.Length);
                process.StandardInput.Close();
                MemoryStream pdf = new MemoryStream();
                process.StandardOutput.BaseStream.CopyTo(pdf);
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException("wkhtmltopdf failed with exit code " + process.ExitCode);
                return pdf.ToArray();
            }
        }
    }
}
