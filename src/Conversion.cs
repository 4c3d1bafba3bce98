/*
 * Adds one public static long field to the internal partial Conversion class.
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
        /// Has no initializer, so it starts at zero.
        /// </summary>
        public static long a;

    }
}
