using System;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.IO;
using Domino;
using NReco;
using NReco.PdfGenerator;
using Aspose.Email;

namespace NSF_Export {
    partial class Conversion {

       public static void todo_pdf()  //Export ToDo
         {
            // The licence is set once per run, before the database loop.
            Aspose.Email.License lic = new Aspose.Email.License();
            lic.SetLicense("Aspose.Email.lic");
            int i = 0;

            for (i = 0; i < global_var.pos; i++)  //Multiple Database Conversion
            {
                // The stop flag is checked here between databases and again inside the document
                // loop.
                if (global_var.stp)
                    break;

                // Column i of row i holds the database path, and column i+1 holds the folder name
                // that is read below.
                global_var.chk_nsf_path = global_var.chk_folder[i, i];

                global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[i, i]);

                // CreateDirectory also builds missing parent folders and does nothing if the
                // folder exists, so a repeated run reuses it.
                DirectoryInfo aa = Directory.CreateDirectory(global_var.output + global_var.output_name + "\\ToDo\\" + global_var.nsf_name);

                global_var.pst_path = global_var.output + global_var.output_name + "\\ToDo\\" + global_var.nsf_name + "\\";

                NotesSession ns = new NotesSession();
                ns.Initialize("");
                NotesDbDirectory dir = null;
                dir = ns.GetDbDirectory("");

                NotesDatabase db = null;
                NotesDocument ndoc = null;
                NotesView nview = null;

                // Open failures are swallowed, which leaves db null so the database is skipped.
                try
                {
                    db = dir.OpenDatabase(global_var.chk_folder[i, i], true);
                }
                catch { }

                if (db == null)
                    continue;

                bool skip = false;
                foreach (NotesView s in db.Views)
                {
                    if (s.Name == "($VIMPeopleByLastName)")
                    {
                        skip = true;
                        break;
                    }
                }

                if (skip)
                    continue;

                if (global_var.chk_folder[i, i + 1].Trim() == "ToDo")
                    nview = db.GetView("($" + global_var.chk_folder[i, i + 1].Trim() + ")");
                else
                    continue;
                
                if (nview == null)
                    continue;

                // The counts reset for each database, so the twenty-entry limit below applies per
                // database rather than per run.
                global_var.mail_count = 0;
                global_var.total_count = 0;

                global_var.total_count = nview.EntryCount;


                global_var.nsf_folder_name = global_var.chk_folder[i, i + 1];


                ndoc = nview.GetFirstDocument();

                // file_index numbers the files, so two entries both titled "Call" become Call0.pdf and
                // Call1.pdf instead of overwriting each other.
                int file_index = 0;
                while (ndoc != null)
                {

                    if (global_var.stp)
                        break;

                    // This check runs before the document is read, so mail_count values 0 to 19
                    // pass and the loop stops at 20, giving at most twenty PDFs.
                    if ((global_var.lic == "ZGVtbw" || global_var.lic == "Expired") && global_var.mail_count >= 20)
                        break;

                    // Only the first value of each item is used, and Convert.ToString formats
                    // dates in the current culture.
                    string subject = ndoc.GetItemValue("subject")[0];
                    string DueDate = Convert.ToString(ndoc.GetItemValue("DueDate")[0]);
                    string priority = ndoc.GetItemValue("Priority")[0];
                    string Status = ndoc.GetItemValue("Status")[0];
                    string AssignedTo = ndoc.GetItemValue("AssignedTo")[0];
                    string Category = ndoc.GetItemValue("Category")[0];
                    string Description = ndoc.GetItemValue("Description")[0];
                    string StartDate = Convert.ToString(ndoc.GetItemValue("StartDate")[0]);
                    string owner = ndoc.GetItemValue("OwnerName")[0];

                    iTextSharp.text.Document document = new iTextSharp.text.Document();
                    string Docpath = Environment.CurrentDirectory;

                    // FileMode.Create overwrites any existing file with the same name.
                    PdfWriter.GetInstance(document, new FileStream(global_var.pst_path + ToFileNamePart(subject) + file_index + ".pdf", FileMode.Create));

                    document.Open();

                    document.Add(new Paragraph("Start by : " + StartDate));
                    document.Add(new Paragraph("Due by : " + DueDate));
                    document.Add(new Paragraph("Owner : " + owner));
                    document.Add(new Paragraph("Priority : " + priority));
                    document.Add(new Paragraph("________________________________________________________________________"));

                    document.Add(new Paragraph(subject));

                    document.Close();

                    file_index++;
                    global_var.mail_count++;

                    // A null result means the view is exhausted and ends the loop.
                    ndoc = nview.GetNextDocument(ndoc);
                }
            }

            global_var.mail_count = 0;
            global_var.frmclose = false;
        }

        private static string ToFileNamePart(string text)
        {
            // Null or empty text is returned as is, so an empty subject yields a name made only of
            // the number, such as 0.pdf.
            if (string.IsNullOrEmpty(text))
                return text;

            char[] invalid = Path.GetInvalidFileNameChars();
            char[] chars = text.ToCharArray();
            for (int c = 0; c < chars.Length; c++)
            {
                // Characters that are not allowed in file names become '_', so "Q3: plan?" turns
                // into "Q3_ plan_".
                if (Array.IndexOf(invalid, chars[c]) >= 0)
                    chars[c] = '_';
            }
            return new string(chars);
        }
    }
}
