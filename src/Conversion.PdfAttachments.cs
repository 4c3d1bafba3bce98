/*
 * Holds the three PDF helpers that pdf_convert calls. attachment embeds one file in a mail's PDF;
 * its first argument is the PDF's path without ".pdf". mrg_pdf joins every PDF under a folder, in
 * path order, into one PDF named after the database at the output root. mrg_attch embeds every
 * file of a folder in such a PDF. All of them rewrite the PDF through iTextSharp.
 */
using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace NSF_Export
{
    internal partial class Conversion
    {
        private static void attachment(string pdf, string file)
        {
            // The stamped copy goes to a temp file beside the PDF, which then replaces it.
            PdfReader reader = new PdfReader(pdf + ".pdf");
            PdfStamper stamper = new PdfStamper(reader, new FileStream(pdf + ".tmp", FileMode.Create));
            String file_name = attachment_file_name(file);
            stamper.AddFileAttachment(file_name, File.ReadAllBytes(file), file_name, file_name);
            stamper.Close();
            reader.Close();
            File.Delete(pdf + ".pdf");
            File.Move(pdf + ".tmp", pdf + ".pdf");
        }

        private static void mrg_pdf(string folder, string name)
        {
            string[] files = Directory.GetFiles(folder, "*.pdf", SearchOption.AllDirectories);
            Array.Sort(files);
            Document document = new Document();
            PdfCopy copy = new PdfCopy(document, new FileStream(global_var.output + global_var.output_name + "\\" + name + ".pdf", FileMode.Create));
            document.Open();
            foreach (string file in files)
            {
                PdfReader reader = new PdfReader(file);
                for (int page = 1; page <= reader.NumberOfPages; page++)
                {
                    copy.AddPage(copy.GetImportedPage(reader, page));
                }
                copy.FreeReader(reader);
                reader.Close();
            }
            document.Close();
        }

        private static void mrg_attch(string pdf, string folder)
        {
            foreach (string file in Directory.GetFiles(folder))
            {
                attachment(pdf, file);
            }
        }
    }
}
