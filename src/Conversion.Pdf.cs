/*
 * Walks the selected Lotus Notes folders and renders each mail document as a PDF under the chosen
 * output folder, with optional attachment handling. pdf_convert takes all its settings from shared
 * state in global_var. Rows of chk_folder pair a database path with a folder name. The option
 * strings choose which folders are skipped, how PDFs are named and where attachments go. The stp
 * and pause flags are polled so the form can stop or hold the walk. For each document an HTML
 * header plus body is built, turned into PDF bytes through NReco and written out, with attachment
 * names cleaned by attachment_file_name; in NO_OPTION mode the intermediate folders are then
 * passed to mrg_pdf and mrg_attch and deleted.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Domino;
using NReco.PdfGenerator;
using System.Windows.Forms;


namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// Reduces a stored attachment name to a bare file name for use on disk. Only the text
        /// after the last backslash or slash is kept, each character from
        /// Path.GetInvalidFileNameChars becomes an underscore, and "." or ".." becomes "_".
        /// Example: "C:\docs\a?b.txt" keeps "a?b.txt", then '?' is replaced, giving "a_b.txt". With
        /// no separator, LastIndexOfAny returns -1 and the +1 makes Substring start at 0, so the
        /// whole name is kept. A null argument throws NullReferenceException on the first member
        /// call.
        /// </summary>
        private static string attachment_file_name(string filename)
        {
            string name = filename.Substring(filename.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            // "." and ".." pass the invalid-character step unchanged, but appended to a folder
            // path they name that folder or its parent rather than a new file, so they are mapped
            // to "_".
            if (name == "." || name == "..")
                name = "_";
            return name;
        }

        /// <summary>
        /// Converts every selected Notes folder row to PDFs. Rows 0 to pos - 1 of
        /// global_var.chk_folder are read, and for row i the database path is at [i, i] and the
        /// folder name at [i, i + 1], so row 2 reads [2, 2] and [2, 3]. Errors are shown through
        /// show_error, and the walk then moves on to the next document or row. When global_var.stp
        /// is already true on entry nothing runs, including the completion message.
        /// </summary>
        public static void pdf_convert()
        {
            Aspose.Email.License nl = new Aspose.Email.License(); 
            nl.SetLicense("Aspose.Email.lic");            
            // nsf_name is set from the first row's path before mrg_folder is built, so the merge
            // folder is named after the first database. The loop then reassigns nsf_name for each
            // row, and the later mrg_pdf call receives whatever value the last row to get that far
            // left behind.
            global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[0, 0]);
            
                int i = 0;
                if (global_var.stp == false)
                {
                    // mrg_folder is output + output_name + "\PDF\" + the first database name +
                    // "\", the parent of every per-folder subdirectory created below for that
                    // database. NO_OPTION passes it to mrg_pdf and then deletes it with all its
                    // contents.
                    String mrg_folder = global_var.output + global_var.output_name + "\\PDF\\" + global_var.nsf_name + "\\";
                    i = 0;
                    // i is incremented after the per-row catch, so an exception in one row still
                    // moves the loop on to the next row.
                    while (i < global_var.pos)
                    {
                        try
                        {
                            // Checked at the start of each row, so a stop request set while an
                            // earlier row ran ends the outer loop. The post-processing and the
                            // completion message after the loop still run.
                            if (global_var.stp == true)
                            {
                                break;
                            }
                            global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[i, i]);
                            string foldername = "";
                            global_var.chk_nsf_path = global_var.chk_folder[i, i];
                            DirectoryInfo dir_info = Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PDF\\" + global_var.nsf_name + "\\" + global_var.chk_folder[i, i + 1]);
                            // foldername is the same path with a trailing backslash, so each PDF
                            // name below is appended directly to it.
                            foldername = global_var.output + global_var.output_name + "\\PDF\\" + global_var.nsf_name + "\\" + global_var.chk_folder[i, i + 1] + "\\";
                            // ALL_OPTION saves attachments into att_path, while NO_OPTION extracts
                            // every attachment into atc_path. With EMBED_ATT, the final cleanup
                            // deletes whichever of the two the active mode used.
                            string att_path = global_var.output + global_var.output_name + "\\PDF\\Attachments\\";
                            string atc_path = global_var.output + global_var.output_name + "\\Attachments\\";
                            // Scratch directory for the per-document HTML files. File.WriteAllText
                            // does not create directories, so if this folder is missing each write
                            // throws and the per-document catch reports the error.
                            String htmlPath = Path.GetTempPath() + "BelvoTo-PDF" + "\\";
                            // A separate session is created and initialized for each row and is
                            // used only for that row's database and view.
                            NotesSession session = new NotesSession();
                            session.Initialize("");
                            // With ConvertMime false, Notes leaves MIME items as MIME, so
                            // GetMIMEEntity("Body") can return the body as an entity. The setting
                            // is switched back to true once the view has been walked.
                            session.ConvertMime = false;
                            NotesDbDirectory dir = null;
                            NotesDatabase db = null;
                            NotesDocument doc = null;
                            NotesMIMEEntity mimeEntity = null;
                            NotesView view = null;
                            dir = session.GetDbDirectory("");
                            db = dir.OpenDatabase(global_var.chk_folder[i, i], true);
                            bool skipChkFolder = false;
                            // A database that has a view named "($VIMPeopleByLastName)" sets the
                            // skip flag. The skip flag bypasses the whole PDF path and leaves
                            // nsf_folder_name untouched, and the search stops at the first match.
                            foreach (NotesView view1 in db.Views)
                            {
                                if (view1.Name == "($VIMPeopleByLastName)")
                                {
                                    skipChkFolder = true;
                                    break;
                                }
                            }
                            // For other databases nsf_folder_name is set here even when one of the
                            // checks below then skips the folder.
                            if (!skipChkFolder)
                            {
                                global_var.nsf_folder_name = global_var.chk_folder[i, i + 1];
                            }
                            // Rows are skipped, in this order, for flagged databases, for the
                            // "Calendar" folder, and for the "All" folder when all_cnvrt is
                            // "ALL_CONVERT". The empty branches are the skip paths.
                            if (skipChkFolder || (global_var.chk_folder[i, i + 1] == "Calendar"))
                            {
                            }
                            else
                            {
                                if (global_var.all_cnvrt == "ALL_CONVERT" && global_var.chk_folder[i, i + 1] == "All")
                                {
                                }
                                else
                                {
                                    // Under NO_OPTION these five folders produce nothing. Under
                                    // any other option they fall through, and all except Group
                                    // Calendars are opened below under their "($...)" view names.
                                    if (global_var.email_optn == "NO_OPTION" && (global_var.chk_folder[i, i + 1] == "Group Calendars" || global_var.chk_folder[i, i + 1] == "Alarms" || global_var.chk_folder[i, i + 1] == "Inbox-Categorized1" || global_var.chk_folder[i, i + 1] == "ToDo" || global_var.chk_folder[i, i + 1] == "JunkMail"))
                                    {
                                    }
                                    else
                                    {
                                        // The ten listed folder names are mapped to hidden views
                                        // by wrapping them as "($Name)", so "Inbox" opens
                                        // "($Inbox)". Any other folder name is looked up as a view
                                        // with exactly that name.
                                        if (global_var.chk_folder[i, i + 1] == "Inbox" || global_var.chk_folder[i, i + 1] == "Sent" || global_var.chk_folder[i, i + 1] == "JunkMail" || global_var.chk_folder[i, i + 1] == "Drafts" || global_var.chk_folder[i, i + 1] == "Rules" || global_var.chk_folder[i, i + 1] == "Alarms" || global_var.chk_folder[i, i + 1] == "Inbox-Categorized1" || global_var.chk_folder[i, i + 1] == "Trash" || global_var.chk_folder[i, i + 1] == "ToDo" || global_var.chk_folder[i, i + 1] == "All")
                                        {
                                            view = db.GetView("($" + global_var.chk_folder[i, i + 1] + ")");
                                        }
                                        else
                                        {
                                            view = db.GetView(global_var.chk_folder[i, i + 1]);
                                        }
                                        // GetView returns null when no view has that name, so an
                                        // unknown folder is skipped without any message.
                                        if ((view == null))
                                        {
                                        }
                                        else
                                        {
                                            // Progress counters are reset for each folder.
                                            // total_count takes the view's entry count, and
                                            // mail_count rises by one for each document walked,
                                            // failures included.
                                            global_var.mail_count = 0;
                                            global_var.total_count = 0;
                                            global_var.total_count = view.EntryCount;
                                            global_var.nsf_folder_name = global_var.chk_folder[i, i + 1];
                                            // When a search term is set, it is wrapped in '*'
                                            // wildcards, and FTSearch narrows the view to matching
                                            // documents, so the GetFirstDocument and
                                            // GetNextDocument walk below visits only hits.
                                            // search_item is passed as the second argument, the
                                            // maximum number of documents, and the returned count
                                            // goes to search_hits.
                                            if (global_var.nsf_mail_search != null)
                                            {
                                                search_hits = view.FTSearch("*" + global_var.nsf_mail_search + "*", global_var.search_item);
                                            }
                                            doc = view.GetFirstDocument();
                                            // email_count starts at 0 in each folder. It names the
                                            // temporary HTML file and several of the PDF formats,
                                            // and it goes up once per document at the bottom of
                                            // the loop.
                                            int email_count = 0;
                                            // The walk ends when GetNextDocument returns null
                                            // after the last document in the view.
                                            while (!(doc == null))
                                            {
                                                try
                                                {
                                                    // A stop request leaves the document loop through
                                                    // the else-break. ConvertMime is still restored, and
                                                    // the next row then sees stp and leaves the outer
                                                    // loop.
                                                    if (!(global_var.stp == true))
                                                    {
                                                        // While paused, the thread spins on
                                                        // Application.DoEvents, which keeps the form
                                                        // handling messages so pause can be cleared. stp is
                                                        // read only after the spin ends.
                                                        while (global_var.pause == true)
                                                        {
                                                            Application.DoEvents();
                                                        }
                                                        // The header fields start as empty strings and the
                                                        // current time, so a document missing an item still
                                                        // renders, with blanks in the header.
                                                        String s_from = "";
                                                        String s_subject = "";
                                                        String s_to = "";
                                                        String s_body = "";
                                                        DateTime s_sent = DateTime.Now;
                                                        // The fields are read in the order from, subject,
                                                        // sendto, body and PostedDate, taking element 0 of
                                                        // each value array. The first missing item or failed
                                                        // cast jumps to the empty catch, which leaves that
                                                        // field and every later one at its default. Example:
                                                        // a document with no "sendto" keeps its from and
                                                        // subject but gets an empty To, an empty body and
                                                        // the current time as Sent.
                                                        try
                                                        {
                                                            s_from = (string)doc.GetItemValue("from")[0];
                                                            s_subject = (string)doc.GetItemValue("subject")[0];
                                                            s_to = (string)doc.GetItemValue("sendto")[0];
                                                            s_body = (string)doc.GetItemValue("body")[0];
                                                            s_sent = (DateTime)doc.GetItemValue("PostedDate")[0];
                                                        }
                                                        catch
                                                        {

                                                        }
                                                        // GetMIMEEntity returns null for a body that is not
                                                        // MIME. Reading ContentAsText on null then throws,
                                                        // which sends the HTML step into its catch branch.
                                                        mimeEntity = doc.GetMIMEEntity("Body");
                                                        string html_text;
                                                        try
                                                        {
                                                            // The primary HTML puts a fixed From, Sent, To and
                                                            // Subject header before the MIME body text. The
                                                            // sender and recipient strings each appear twice:
                                                            // once plain and once inside escaped angle brackets.
                                                            html_text = "<span class='headerLineTitle'><b>From :</b></span><span class='headerLineText'>" + s_from + " &lt;" + s_from + "&gt;</span><br/>" + "<span class='headerLineTitle'><b>Sent :</b></span><span class='headerLineText'>" +s_sent+ "</span><br/>" + "<span class='headerLineTitle'><b>To :</b></span><span class='headerLineText'>" + s_to + " &lt;" + s_to + "&gt;</span><br/>" + "<span class='headerLineTitle'><b>Subject :</b></span><span class='headerLineText'>&quot;" + s_subject + "&quot</span><br/><br/>" + "<br><center></center><br><hr>" + mimeEntity.ContentAsText.ToString();
                                                        }
                                                        catch
                                                        {
                                                            // Fallback when the MIME body cannot be read: the
                                                            // same header is followed by the plain "body" text,
                                                            // with each "\n" turned into "<br>" so line breaks
                                                            // survive as HTML.
                                                            html_text = "<span class='headerLineTitle'><b>From :</b></span><span class='headerLineText'>" + s_from + " &lt;" + s_from + "&gt;</span><br/>" + "<span class='headerLineTitle'><b>Sent :</b></span><span class='headerLineText'>" +s_sent+ "</span><br/>" + "<span class='headerLineTitle'><b>To :</b></span><span class='headerLineText'>" + s_to + " &lt;" + s_to + "&gt;</span><br/>" + "<span class='headerLineTitle'><b>Subject :</b></span><span class='headerLineText'>&quot;" + s_subject + "&quot</span><br/><br/>" + "<br><center></center><br><hr>" + s_body.Replace("\n", "<br>");
                                                        }
                                                        // Builds a file-name fragment from the subject,
                                                        // keeping only ASCII letters and digits, '.', '_',
                                                        // space and '-'. Example: "Re: Q3/Plan!" drops ':',
                                                        // '/' and '!' to give "Re Q3Plan". A subject made
                                                        // only of other characters, such as non-Latin text,
                                                        // yields an empty fragment.
                                                        StringBuilder sb = new StringBuilder();
                                                        foreach (char c in s_subject)
                                                        {
                                                            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c == '.' || c == '_' || c == ' ' || c == '-'))
                                                                sb.Append(c);
                                                        }
                                                        // The HTML goes through a temporary file named by
                                                        // email_count and is read straight back and deleted.
                                                        // As a result htmlText holds the same text as
                                                        // html_text.
                                                        System.IO.File.WriteAllText(htmlPath + "HTML_NSF_" + email_count + ".html", html_text);
                                                        string htmlText = System.IO.File.ReadAllText(htmlPath + "HTML_NSF_" + email_count + ".html");
                                                        System.IO.File.Delete(htmlPath + "HTML_NSF_" + email_count + ".html");
                                                        // NReco's GeneratePdf renders the HTML string and
                                                        // returns the PDF as a byte array in memory. Nothing
                                                        // is written until one of the branches below stores
                                                        // it.
                                                        var htmlToPdf = new HtmlToPdfConverter();
                                                        var pdfBytes = htmlToPdf.GeneratePdf(htmlText);
                                                        // ALL_OPTION writes one PDF per document, named by
                                                        // emails_format. An emails_format that matches none
                                                        // of the seven names writes no PDF. Any other
                                                        // email_optn goes to the else branch, where only
                                                        // NO_OPTION writes anything.
                                                        if (global_var.email_optn == "ALL_OPTION")
                                                        {
                                                            if (global_var.emails_format == "ORIGINAL")
                                                            {
                                                                // ORIGINAL names the PDF by database name and
                                                                // running count: database "user" and count 4 give
                                                                // "user4.pdf". File.WriteAllBytes replaces an
                                                                // existing file of that name.
                                                                File.WriteAllBytes(foldername + global_var.nsf_name + email_count + ".pdf", pdfBytes);                                                                

                                                                // Attachments are handled only when the document
                                                                // reports embedded objects and has a "$File" item.
                                                                // Each item of type ATTACHMENT holds its stored file
                                                                // name as the first element of Values.
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    // Items is cast to an object array so the foreach
                                                                    // can cast each element to NotesItem.
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            // SAVE_ATT_FOLDER extracts into att_path. In this
                                                                            // branch the cleaned subject goes in front of the
                                                                            // attachment name, so "Re Q3Plan" and "a.txt" give
                                                                            // "Re Q3Plana.txt".
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                // EMBED_ATT extracts the attachment to a temporary
                                                                                // path and passes attachment the PDF path without
                                                                                // ".pdf" plus the extracted file. The extracted copy
                                                                                // is then deleted, and every format branch below
                                                                                // repeats these three steps.
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(foldername + global_var.nsf_name + email_count, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "SUBJECT")
                                                            {
                                                        
                                                                // SUBJECT names the PDF after the cleaned subject
                                                                // alone. On a clash it looks for a free suffix
                                                                // counting up from "(1)": with "Re Q3Plan.pdf" and
                                                                // "Re Q3Plan(1).pdf" present, the new file is "Re
                                                                // Q3Plan(2).pdf". The search reuses email_count, so
                                                                // the running count then continues from that suffix
                                                                // plus one.
                                                                if (File.Exists(foldername + sb.ToString() + ".pdf"))
                                                                {
                                                                    email_count = 1;
                                                                    while (File.Exists(foldername + sb.ToString() +"(" + email_count.ToString() +  ").pdf"))
                                                                    {
                                                                        email_count += 1;
                                                                    }
                                                                    File.WriteAllBytes(foldername + sb.ToString() + "(" + email_count.ToString() + ").pdf", pdfBytes);
                                                                    sb.Append("(" + email_count.ToString() + ")"); // the attachments below go into this numbered PDF
                                                                
                                                                }
                                                                else
                                                                {
                                                                    File.WriteAllBytes(foldername + sb.ToString() + ".pdf", pdfBytes);
                                                                }
                                                          
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                // This branch saves the attachment under its own
                                                                                // cleaned name with no subject prefix, so same-named
                                                                                // attachments from different documents map to one
                                                                                // path in att_path.
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                // sb already carries any "(n)" suffix, so the
                                                                                // attachment is paired with the PDF just written.
                                                                                attachment(foldername + sb.ToString(), tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                            }
                                                            else if (global_var.emails_format == "SUBDATE")
                                                            {
                                                                // SUBDATE names the PDF as the cleaned subject
                                                                // followed by the date. The custom "MM/dd/yyyy"
                                                                // format outputs the culture's date separator at
                                                                // each '/', and both slash kinds are then changed to
                                                                // '-', so the date reads month-day-year with dashes.
                                                                string email_PostedDate= s_sent.ToString("MM/dd/yyyy");                                                                                                                                                                                                          
                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");

                                                                string[] split_from = s_from.Split('<');
                                                                               
                                                                string pdf_name = foldername + sb.ToString() + email_PostedDate;
                                                                // pdf_name is the path without its extension. The
                                                                // string mainForm.Numbered returns for the candidate
                                                                // ".pdf" path is appended first, then ".pdf" is
                                                                // added. Attachments below use this same extended
                                                                // base.
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "F_S_Dy")
                                                            {
                                                                // F_S_Dy joins the sender address, the subject and a
                                                                // year-month-day date, with no separators between
                                                                // the parts.
                                                                string email_PostedDate = s_sent.ToString("yyyy/MM/dd");                                                                

                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");
                                                                
                                                                string[] split_from = (s_from.Contains("<") ? s_from : "<" + s_from.Replace("/", "").Replace("\\", "")).Split('<');
                                                                
                                                                string pdf_name = foldername + split_from[1].Replace(">", "") + sb.ToString() + email_PostedDate;
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                // Like ORIGINAL, this format and the later date
                                                                                // formats put the cleaned subject in front of saved
                                                                                // attachment names.
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "D_F_S")
                                                            {
                                                                // D_F_S puts a day-month-year date first, then the
                                                                // sender address, then the subject.
                                                                string email_PostedDate = s_sent.ToString("dd/MM/yyyy");                                                             

                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");

                                                                string[] split_from = (s_from.Contains("<") ? s_from : "<" + s_from.Replace("/", "").Replace("\\", "")).Split('<');
                                                                
                                                                string pdf_name = foldername + email_PostedDate + split_from[1].Replace(">", "") + sb.ToString();
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "D_S_F")
                                                            {
                                                                // D_S_F uses the same month-day-year date as
                                                                // SUBDATE, followed by the subject and the sender
                                                                // address.
                                                                string email_PostedDate = s_sent.ToString("MM/dd/yyyy");                                                            

                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");

                                                                string[] split_from = (s_from.Contains("<") ? s_from : "<" + s_from.Replace("/", "").Replace("\\", "")).Split('<');
                                                               
                                                                string pdf_name = foldername + email_PostedDate + sb.ToString() + split_from[1].Replace(">", "");
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "Dy_S_F")
                                                            {
                                                                // Dy_S_F uses a year-month-day date, followed by the
                                                                // subject and the sender address.
                                                                string email_PostedDate = s_sent.ToString("yyyy/MM/dd");                                                               

                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");

                                                                string[] split_from = (s_from.Contains("<") ? s_from : "<" + s_from.Replace("/", "").Replace("\\", "")).Split('<');

                                                                string pdf_name = foldername + email_PostedDate + sb.ToString() + split_from[1].Replace(">", "");
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else if (global_var.emails_format == "Dy_S")
                                                            {
                                                                // Dy_S uses a year-month-day date followed only by
                                                                // the subject.
                                                                string email_PostedDate = s_sent.ToString("yyyy/MM/dd");                                                              

                                                                email_PostedDate = email_PostedDate.Replace("/", "-").Replace("\\", "-");

                                                                string[] split_from = s_from.Split('<');
                                                               
                                                                string pdf_name = foldername + email_PostedDate + sb.ToString();
                                                                pdf_name += mainForm.Numbered(pdf_name + ".pdf");
                                                                File.WriteAllBytes(pdf_name + ".pdf", pdfBytes);
                                                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                {
                                                                    object[] items = (object[])doc.Items;
                                                                    foreach (NotesItem item in items)
                                                                    {
                                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                                        {
                                                                            if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                doc.GetAttachment(filename).ExtractFile(att_path + sb.ToString() + attachment_file_name(filename));
                                                                            }
                                                                            else if (global_var.email_att == "EMBED_ATT")
                                                                            {
                                                                                String filename = ((object[])item.Values)[0].ToString();
                                                                                String file_name = attachment_file_name(filename);
                                                                                doc.GetAttachment(filename).ExtractFile(tmp + file_name);
                                                                                attachment(pdf_name, tmp + file_name);
                                                                                System.IO.File.Delete(tmp + file_name);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // NO_OPTION writes each PDF into foldername as the
                                                            // cleaned subject plus the running count: "Re
                                                            // Q3Plan" with count 7 gives "Re Q3Plan7.pdf". Every
                                                            // attachment, under either attachment setting, is
                                                            // extracted into atc_path under its cleaned name.
                                                            // Errors here are shown, and the document still
                                                            // counts as walked.
                                                            if (global_var.email_optn == "NO_OPTION")
                                                            {
                                                                try
                                                                {
                                                                    File.WriteAllBytes(foldername + sb.ToString() + email_count + ".pdf", pdfBytes);
                                                                    if (doc.HasEmbedded && doc.HasItem("$File"))
                                                                    {

                                                                        object[] items = (object[])doc.Items;
                                                                        foreach (NotesItem item in items)
                                                                        {
                                                                            if (IT_TYPE.ATTACHMENT == item.type)
                                                                            {
                                                                                if (global_var.email_att == "SAVE_ATT_FOLDER")
                                                                                {
                                                                                    String filename = ((object[])item.Values)[0].ToString();
                                                                                    doc.GetAttachment(filename).ExtractFile(atc_path + attachment_file_name(filename));
                                                                                }
                                                                                else if (global_var.email_att == "EMBED_ATT")
                                                                                {
                                                                                    String filename = ((object[])item.Values)[0].ToString();
                                                                                    doc.GetAttachment(filename).ExtractFile(atc_path + attachment_file_name(filename));
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception Ex)
                                                                {
                                                                    show_error(Ex.Message);
                                                                }
                                                            }
                                                        }
                                                        sb.Clear();
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    // An error anywhere in this document is shown and
                                                    // the walk goes on, because the counters and
                                                    // GetNextDocument come after this catch. Only the
                                                    // stop branch leaves the loop early.
                                                    show_error(Ex.Message);
                                                }
                                                // mail_count counts the documents walked in the
                                                // current folder, failures included, alongside the
                                                // total_count set for that folder.
                                                global_var.mail_count++;
                                                email_count++;
                                                doc = view.GetNextDocument(doc);
                                            }
                                            // MIME conversion on the session is switched back on
                                            // once this view's walk ends, whether the walk
                                            // finished or was stopped.
                                            session.ConvertMime = true;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            // A failure for a whole row, such as a database that cannot be opened,
                            // is shown, and the loop then continues with the next row.
                            show_error(Ex.Message);
                        }
                        i++;
                    }

                    // After all rows, NO_OPTION passes the database's PDF tree and the current
                    // nsf_name to mrg_pdf, then deletes that tree recursively. mrg_attch runs only
                    // with EMBED_ATT and only when the output base folder exists.
                    if (global_var.email_optn == "NO_OPTION")
                    {
                        mrg_pdf(mrg_folder, global_var.nsf_name);
                        System.IO.Directory.Delete(mrg_folder, true);                        
                        if (Directory.Exists(global_var.output + global_var.output_name + "\\"))
                        {
                            if (global_var.email_att == "EMBED_ATT")
                            {
                                mrg_attch(global_var.output + global_var.output_name + "\\" + global_var.nsf_name, global_var.output + global_var.output_name + "\\Attachments");
                            }
                        }
                    }                    
                    // The completion message is modal, so the attachment-folder cleanup after it
                    // runs only once the message is dismissed.
                    MessageBox.Show(done_text() + System.Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // With EMBED_ATT, the attachment folder of the active mode is deleted with its
                    // contents: "\Attachments" for NO_OPTION and "\PDF\Attachments" for
                    // ALL_OPTION.
                    if (global_var.email_optn == "NO_OPTION" && global_var.email_att == "EMBED_ATT")
                        System.IO.Directory.Delete(global_var.output + global_var.output_name + "\\Attachments", true);
                    if (global_var.email_optn == "ALL_OPTION" && global_var.email_att == "EMBED_ATT")
                        System.IO.Directory.Delete(global_var.output + global_var.output_name + "\\PDF\\Attachments", true);
                    // Shared state is reset for the next run: mail_count goes back to zero and
                    // frmclose to false.
                    global_var.mail_count = 0;
                    global_var.frmclose = false;            
                
            }
           
        }
    }
}
