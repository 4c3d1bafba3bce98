/*
 * The two helpers of the internal partial Conversion class with which the routines report a
 * failure and end.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;
using Aspose.Email;
using NReco.PdfGenerator;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace NSF_Export
{
    internal partial class Conversion
    {
        /// <summary>
        /// Shows a failure that a routine steps over and notes it in global_var.failed, so the
        /// routine's last message does not call the run a success.
        /// </summary>
        static void show_error(string message)
        {
            global_var.failed = true;
            MessageBox.Show(message);
        }

        /// <summary>
        /// The first line of a routine's last message: stopped, done with failures shown on the
        /// way, or done.
        /// </summary>
        static string done_text()
        {
            return global_var.stp ? "Conversion Stopped!" : global_var.failed ? "Conversion Done With Errors!" : "Conversion Done Successfully!";
        }

    }
}
