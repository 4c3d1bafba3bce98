/*
 * Exports each selected Notes mail folder as separate .msg or .eml files, one per document, with
 * global_var.convert_format choosing the container and global_var.emails_format choosing how each
 * file is named. msg_eml walks the entries in global_var.chk_folder and opens each database
 * through its own Domino session. For each entry it picks the folder's view, and for every
 * document it fills an Aspose MailMessage from the document's items and MIME body. It then
 * extracts the attachments into a temp folder and saves the message into a per-database,
 * per-folder output directory. Progress counters, the licence value and the stop and pause flags
 * are static fields of global_var, which the loops read between entries and between documents;
 * FTSearch hit counts go to Conversion.search_hits.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Mail;
using Aspose.Email;
using Domino;
using System.Runtime.InteropServices;
using System.Text;

namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// Runs the whole export synchronously on the calling thread, entry by entry, and ends with
        /// one completion message box whether every entry was processed or a stop request ended the
        /// loop. Failures inside the entry loop are reported through show_error and lead to the
        /// next document or entry rather than ending the loop.
        /// </summary>
        public static void msg_eml()
        {
            // The Aspose licence is applied before any MailMessage is built, so every message
            // below is created and saved under it. This call sits outside every try block, so an
            // exception here leaves the method before any entry is touched.
            Aspose.Email.License lic = new Aspose.Email.License();
            lic.SetLicense("Aspose.Email.lic");

            // The stop flag is read here once, then again before each selected entry and before
            // each document. When it is already set, nothing is exported and no completion message
            // is shown.
            if (global_var.stp == false)
            {
                DirectoryInfo di;
                int folder_count = 0;

                // global_var.pos is the number of selected entries. For entry i, chk_folder[i, i]
                // holds the database path and chk_folder[i, i + 1] the folder name, so entry 2
                // reads [2, 2] and [2, 3].
                for (folder_count = 0; folder_count < global_var.pos; folder_count++)
                {
                    try
                    {
                        // A stop request made while the previous entry was running ends the entry
                        // loop here, and control falls through to the completion message.
                        if (global_var.stp == true)
                        {
                            break;
                        }

                        // nsf_name is the database file name without its extension, so a path
                        // ending in mail1.nsf gives mail1. It names the per-database output
                        // directory and, in the ORIGINAL layout, begins every file name.
                        global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[folder_count, folder_count]);
                        // The path of the database being exported is kept in global_var for as
                        // long as this entry runs.
                        global_var.chk_nsf_path = global_var.chk_folder[folder_count, folder_count];


                        DirectoryInfo di2;
                        // path_eml and path_msg each end in a backslash so a file name can be
                        // appended directly. Both stay empty until the folder's view has been
                        // found.
                        string path_eml = "";
                        // Attachments from every message of every entry are extracted into this
                        // one temp folder under their own file names, so two attachments with the
                        // same name share one path. CreateDirectory does nothing when the folder
                        // already exists.
                        string path_attach = System.IO.Path.GetTempPath() + "MSG_Attachments";
                        DirectoryInfo dire = Directory.CreateDirectory(path_attach);
                        string path_msg = "";
                        // file_count is the collision suffix used by the layouts that probe for
                        // existing files. Each layout sets it to 1 before probing, so no value
                        // carries over from one document to the next.
                        int file_count = 0;

                        // A new Domino session is created and initialised for each entry.
                        // ConvertMime is switched off so Domino leaves MIME bodies as MIME and
                        // GetMIMEEntity can return them; it is switched back on after the folder's
                        // document loop.
                        NotesSession session = new NotesSession();
                        session.Initialize("");
                        session.ConvertMime = false;

                        NotesDbDirectory Dir_nsf = null;
                        NotesDatabase Database_Obj = null;
                        NotesDocument Note_Doc;
                        NotesMIMEEntity Note_MIME = null;
                        NotesView View;

                        // The database is opened through the session's database directory, using
                        // the path held in chk_folder[i, i].
                        Dir_nsf = session.GetDbDirectory("");
                        Database_Obj = Dir_nsf.OpenDatabase(global_var.chk_folder[folder_count, folder_count], true);

                        // A database that contains a ($VIMPeopleByLastName) view is treated as an
                        // address book. The whole entry is skipped before any output directory is
                        // made.
                        bool address_book = false;
                        foreach (NotesView v in Database_Obj.Views)
                        {
                            if (v.Name == "($VIMPeopleByLastName)")
                            {
                                address_book = true;
                                break;
                            }
                        }
                        if (address_book)
                        {
                            continue;
                        }

                        // The chain of else-ifs means exactly one of three things happens for each
                        // entry: it is skipped, its hidden view is opened, or a view is opened by
                        // the folder's own name. A Calendar folder always takes the skip.
                        if (global_var.chk_folder[folder_count, folder_count + 1] == "Calendar")
                        {
                            continue;
                        }
                        else if (global_var.all_cnvrt == "ALL_CONVERT" && global_var.chk_folder[folder_count, folder_count + 1] == "All")
                        {
                            continue;
                        }
                        else if (global_var.chk_folder[folder_count, folder_count + 1] == "Inbox" || global_var.chk_folder[folder_count, folder_count + 1] == "Sent" || global_var.chk_folder[folder_count, folder_count + 1] == "JunkMail" || global_var.chk_folder[folder_count, folder_count + 1] == "Drafts" || global_var.chk_folder[folder_count, folder_count + 1] == "Rules" || global_var.chk_folder[folder_count, folder_count + 1] == "Alarms" || global_var.chk_folder[folder_count, folder_count + 1] == "Inbox-Categorized1" || global_var.chk_folder[folder_count, folder_count + 1] == "Trash" || global_var.chk_folder[folder_count, folder_count + 1] == "ToDo" || global_var.chk_folder[folder_count, folder_count + 1] == "All")
                        {
                            View = Database_Obj.GetView("($" + global_var.chk_folder[folder_count, folder_count + 1] + ")");
                        }
                        else
                        {
                            // Every other folder name is looked up as a view directly, including a
                            // nested name such as Projects\2020.
                            View = Database_Obj.GetView(global_var.chk_folder[folder_count, folder_count + 1]);
                        }

                        // GetView returns null when no view has the name. Such an entry is passed
                        // over silently: no directories are created, no error is shown and nothing
                        // is counted.
                        if (View != null)
                        {
                            // Directories are built as output + output_name, then EML or MSG, then
                            // the database name and the folder name, for example
                            // ...\EML\mail1\Inbox\. A nested folder name such as Projects\2020
                            // yields nested directories, because CreateDirectory builds every
                            // missing level. The EML tree is skipped only for MSG and the MSG tree
                            // only for EML, so any other convert_format value creates both trees
                            // and no save branch runs.
                            if (global_var.convert_format != "MSG") di = Directory.CreateDirectory(global_var.output + global_var.output_name + @"\EML\" + global_var.nsf_name + @"\" + global_var.chk_folder[folder_count, folder_count + 1]);
                            path_eml = global_var.output + global_var.output_name + @"\EML\" + global_var.nsf_name + @"\" + global_var.chk_folder[folder_count, folder_count + 1] + @"\";
                            if (global_var.convert_format != "EML") di2 = Directory.CreateDirectory(global_var.output + global_var.output_name + @"\MSG\" + global_var.nsf_name + @"\" + global_var.chk_folder[folder_count, folder_count + 1]);
                            path_msg = global_var.output + global_var.output_name + @"\MSG\" + global_var.nsf_name + @"\" + global_var.chk_folder[folder_count, folder_count + 1] + @"\";

                            // The counters restart for each folder. mail_count therefore counts
                            // only this folder's documents, and the licence cap below applies to
                            // each folder separately.
                            global_var.mail_count = 0;
                            global_var.total_count = 0;

                            // If EntryCount cannot be read, total_count stays at 0 and the folder
                            // is still exported.
                            try
                            {
                                global_var.total_count = View.EntryCount;
                            }
                            catch
                            { }
                            // The folder now being exported is kept in global_var alongside the
                            // counters reset above.
                            global_var.nsf_folder_name = global_var.chk_folder[folder_count, folder_count + 1];

                            // Search text, when set, is wrapped in wildcards, so plan becomes
                            // *plan*. FTSearch then filters the view, and GetFirstDocument and
                            // GetNextDocument walk only the matching documents. The hit count is
                            // stored in Conversion.search_hits.
                            if (global_var.nsf_mail_search != null)
                                Conversion.search_hits = View.FTSearch("*" + global_var.nsf_mail_search + "*", global_var.search_item);

                            // count numbers this folder's documents from 0 and is read only by the
                            // ORIGINAL layout. Because it is declared inside the entry, every
                            // folder starts again at 0 in its own directory.
                            Note_Doc = View.GetFirstDocument();
                            int count = 0;

                            // The walk ends when GetNextDocument returns null after the last
                            // document, or earlier through a break for stop or for the licence
                            // cap.
                            while (Note_Doc != null)
                            {
                                // Checking stop before the try ends this folder's loop at once.
                                // The check at the top of the entry loop then ends the export.
                                if (global_var.stp == true)
                                {
                                    break;
                                }
                                // For either of these two licence values, reaching 19 counted
                                // documents ends this folder's loop and keeps the files already
                                // saved. The next folder starts again from zero because mail_count
                                // is reset per folder, so each folder yields at most 19 files.
                                if ((global_var.lic == "ZGVtbw" || global_var.lic == "Expired") && global_var.mail_count >= 19)
                                {
                                    break;
                                }

                                // An exception thrown while converting one document is caught at
                                // the bottom of this try. It is reported, and the walk moves to
                                // the next document, so one bad document does not end the folder.
                                try
                                {
                                    if (global_var.stp == false)
                                    {
                                        // While the pause flag is set, this loop keeps pumping
                                        // Windows messages so the form stays responsive. The
                                        // document is processed only once something clears the
                                        // flag.
                                        while (global_var.pause == true)
                                        {
                                            Application.DoEvents();
                                        }

                                        // The four reads run in order inside one try. If one
                                        // throws, for example when [0] fails on a missing item,
                                        // every field after it keeps its empty default. m_subject
                                        // feeds the file names and m_body the fallback body.
                                        string m_from = "";
                                        string m_subject = "";
                                        string m_to = "";
                                        string m_body = "";

                                        try
                                        {
                                            m_from = Note_Doc.GetItemValue("from")[0];
                                            m_subject = Note_Doc.GetItemValue("subject")[0];
                                            m_to = Note_Doc.GetItemValue("sendto")[0];

                                            m_body = Note_Doc.GetItemValue("body")[0];
                                        }
                                        catch
                                        { }

                                        // Backslashes and forward slashes are removed from the
                                        // sender because it becomes part of file names in the
                                        // sender-based layouts, where either character would act
                                        // as a directory separator; A/B becomes AB.
                                        if (m_from != null)
                                        {
                                            m_from = m_from.Replace("\\", "").Replace("/", "");
                                        }

                                        // postdate falls back to the current time when PostedDate
                                        // cannot be read, so the date-based layouts then name the
                                        // file with the day of the export.
                                        DateTime postdate = DateTime.Now;

                                        try
                                        {
                                            postdate = Note_Doc.GetItemValue("PostedDate")[0];
                                        }
                                        catch
                                        { }

                                        // Note_MIME is cleared before each read, so if
                                        // GetMIMEEntity throws, the previous document's entity is
                                        // not reused. When no entity is obtained it stays null,
                                        // and the body falls back to plain text below.
                                        Note_MIME = null;
                                        try
                                        {
                                            Note_MIME = Note_Doc.GetMIMEEntity("Body");
                                        }
                                        catch
                                        { }

                                        // Keeps only ASCII letters, digits, '.', '_', ' ' and '-'
                                        // so the subject can be part of a file name. Re: Q3 plan?
                                        // becomes Re Q3 plan, and a subject made only of other
                                        // characters becomes empty.
                                        StringBuilder safe_subject = new StringBuilder();

                                        foreach (char c in m_subject)
                                        {
                                            if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c == '.' || c == '_' || c == ' ' || c == '-')
                                            {
                                                safe_subject.Append(c);
                                            }
                                        }

                                        // Each header is set in its own try, so a missing item
                                        // gives a fixed default instead of losing the whole
                                        // message. To and From fall back to fixed addresses and
                                        // Date to the current time.
                                        MailMessage msg = new MailMessage();

                                        try
                                        {
                                            msg.To = Note_Doc.GetItemValue("sendto")[0];
                                        }
                                        catch
                                        {
                                            msg.To = "Contact@email.com";
                                        }
                                        try
                                        {
                                            msg.From = Note_Doc.GetItemValue("from")[0];
                                        }
                                        catch
                                        {
                                            msg.From = "example@email.com";
                                        }
                                        try
                                        {
                                            msg.Date = Note_Doc.GetItemValue("PostedDate")[0];
                                        }
                                        catch
                                        {
                                            msg.Date = DateTime.Now;
                                        }
                                        // The message subject falls back to a placeholder text,
                                        // while the file-name subject built above stays empty for
                                        // a missing item.
                                        try
                                        {
                                            msg.Subject = Note_Doc.GetItemValue("subject")[0];
                                        }
                                        catch
                                        {
                                            msg.Subject = "Subject of the email";
                                        }
                                        msg.IsDraft = false;
                                        // When Note_MIME is null, reading ContentAsText throws,
                                        // and the catch uses the plain body with line breaks
                                        // turned into HTML breaks, so a\nb becomes a<br>b.
                                        try
                                        {
                                            msg.HtmlBody = Note_MIME.ContentAsText.ToString();
                                        }
                                        catch
                                        {
                                            msg.HtmlBody = m_body.Replace("\n", "<br>");
                                        }

                                        // convert_format picks the container:
                                        // SaveOptions.DefaultMsgUnicode into path_msg for MSG, or
                                        // DefaultEml into path_eml for EML. emails_format then
                                        // picks the file-name layout, and the layouts match
                                        // between the two branches apart from directory, extension
                                        // and save options.
                                        if (global_var.convert_format == "MSG")
                                        {
                                            // ORIGINAL names files by database name and document
                                            // counter and does not check for an existing file of
                                            // the same name.
                                            if (global_var.emails_format == "ORIGINAL")
                                            {
                                                // Only documents that report embedded objects and
                                                // have a $File item are scanned. For each attachment
                                                // item, the first value is the attachment's file
                                                // name, used both as the key for GetAttachment and
                                                // as the name of the extracted copy.
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                // Path.GetFileName keeps only the last segment of
                                                                // the stored name, so the copy lands directly in the
                                                                // temp folder. An attachment that fails to extract
                                                                // or attach is silently left out, while the message
                                                                // itself is still saved.
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // The name joins nsf_name and the counter as text,
                                                // so mail1 with count 0 gives mail10.msg and with
                                                // count 4 gives mail14.msg.
                                                msg.Save(path_msg + global_var.nsf_name + count + ".msg", SaveOptions.DefaultMsgUnicode);
                                            }
                                            else if (global_var.emails_format == "SUBDATE")
                                            {
                                                // Every layout repeats the same attachment
                                                // extraction, so the attachments are added to the
                                                // message before whichever save runs.
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // '/' in a .NET date format string stands for the
                                                // culture's date separator. The Replace turns a '/'
                                                // or '\' separator into '-', so day 5 of month 3
                                                // becomes 05-03- followed by the four-digit year.
                                                string date = postdate.ToString("dd/MM/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                // The base name is the cleaned subject directly
                                                // followed by the date, such as Re Q3 plan05-03-yyyy
                                                // with the year filled in.
                                                string name = path_msg + safe_subject.ToString() + date;
                                                // The string that mainForm.Numbered returns for the
                                                // full .msg path is inserted between the base name
                                                // and the extension.
                                                msg.Save(name + mainForm.Numbered(name + ".msg") + ".msg", SaveOptions.DefaultMsgUnicode);
                                            }
                                            else if (global_var.emails_format == "SUBJECT")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // SUBJECT names the file after the cleaned subject
                                                // alone. If Budget.msg exists, the loop probes
                                                // Budget(1).msg, Budget(2).msg and so on, so three
                                                // messages titled Budget leave Budget.msg,
                                                // Budget(1).msg and Budget(2).msg.
                                                if (File.Exists(path_msg + safe_subject.ToString() + ".msg"))
                                                {
                                                    file_count = 1;
                                                    // file_count climbs while each numbered name exists;
                                                    // with Budget.msg and Budget(1).msg present it stops
                                                    // at 2, and the save uses Budget(2).msg.
                                                    while (File.Exists(path_msg + safe_subject.ToString() + "(" + file_count + ").msg"))
                                                    {
                                                        ++file_count;
                                                    }
                                                    msg.Save(path_msg + safe_subject.ToString() + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                }
                                                else
                                                {
                                                    msg.Save(path_msg + safe_subject.ToString() + ".msg", SaveOptions.DefaultMsgUnicode);
                                                }

                                            }
                                            else if (global_var.emails_format == "FROM_SUB_DATEy")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // FROM_SUB_DATEy uses a year-month-day date, so
                                                // after the separator Replace a document from day 5
                                                // of month 3 gives yyyy-03-05.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace(@"\", "-");

                                                // Splitting at '<' separates a display name from an
                                                // address in angle brackets. For a sender of the
                                                // form Name <addr>, split_from[1] is addr>, and
                                                // Replace(">", "") leaves addr.
                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // The name is the address, then the cleaned subject,
                                                    // then the date, such as addrBudgetyyyy-03-05.msg.
                                                    // It uses the same (1), (2) probing as SUBJECT when
                                                    // that name is taken.
                                                    if (File.Exists(path_msg + split_from[1].Replace(">", "") + safe_subject.ToString() + date + ".msg"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_msg + split_from[1].Replace(">", "") + safe_subject.ToString() + date + "(" + file_count + ").msg"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_msg + split_from[1].Replace(">", "") + safe_subject.ToString() + date + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_msg + split_from[1].Replace(">", "") + safe_subject.ToString() + date + ".msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                }
                                                catch
                                                {
                                                    // A sender without '<', including an empty one,
                                                    // leaves split_from with one element, so
                                                    // split_from[1] throws and this fallback uses the
                                                    // whole sender. Any other exception in the try, such
                                                    // as a failed save, also lands here. An empty sender
                                                    // gives just the subject and date.
                                                    try
                                                    {
                                                        if (File.Exists(path_msg + m_from.Replace("/", "") + safe_subject.ToString() + date + ".msg"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_msg + m_from.Replace("/", "") + safe_subject.ToString() + date + "(" + file_count + ").msg"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_msg + m_from.Replace("/", "") + safe_subject.ToString() + date + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_msg + m_from.Replace("/", "") + safe_subject.ToString() + date + ".msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // If the fallback also fails, the error is shown
                                                        // inside this branch. The exception never reaches
                                                        // the document-level handler, so the document still
                                                        // counts toward mail_count.
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATE_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATE_SUB_FROM puts a day-month-year date first,
                                                // then the address, then the subject, giving a name
                                                // such as 05-03-yyyyaddrBudget.msg.
                                                string date = postdate.ToString("dd/MM/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // The probe and the fallback behave as in
                                                    // FROM_SUB_DATEy; only the order of the three parts
                                                    // differs.
                                                    if (File.Exists(path_msg + date + split_from[1].Replace(">", "") + safe_subject.ToString() + ".msg"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_msg + date + split_from[1].Replace(">", "") + safe_subject.ToString() + "(" + file_count + ").msg"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_msg + date + split_from[1].Replace(">", "") + safe_subject.ToString() + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_msg + date + split_from[1].Replace(">", "") + safe_subject.ToString() + ".msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(path_msg + date + m_from.Replace("/", "") + safe_subject.ToString() + ".msg"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_msg + date + m_from.Replace("/", "") + safe_subject.ToString() + "(" + file_count + ").msg"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_msg + date + m_from.Replace("/", "") + safe_subject.ToString() + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_msg + date + m_from.Replace("/", "") + safe_subject.ToString() + ".msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failure of both the address-based and the
                                                        // whole-sender save is shown here, and processing
                                                        // continues with the next document.
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEm_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEm_SUB_FROM uses a month-day-year date and puts
                                                // the subject before the address, so day 5 of month
                                                // 3 gives 03-05-yyyyBudgetaddr.msg.
                                                string date = postdate.ToString("MM/dd/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // With the split address missing, the fallback below
                                                    // appends the whole slash-free sender after the
                                                    // subject instead.
                                                    if (File.Exists(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".msg"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").msg"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + ".msg"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").msg"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + ".msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEy_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEy_SUB_FROM has the same order as
                                                // DATEm_SUB_FROM but with a year-month-day date,
                                                // giving yyyy-03-05Budgetaddr.msg.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    if (File.Exists(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".msg"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").msg"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_msg + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + ".msg"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").msg"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_msg + date + safe_subject.ToString() + m_from.Replace("/", "") + ".msg", SaveOptions.DefaultMsgUnicode);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEy_SUB")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();

                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEy_SUB names the file by year-month-day date
                                                // and cleaned subject only, such as
                                                // yyyy-03-05Budget.msg; the sender plays no part in
                                                // the name.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // With yyyy-03-05Budget.msg already present, the
                                                    // probe moves on to yyyy-03-05Budget(1).msg, and so
                                                    // on.
                                                    if (File.Exists(path_msg + date + safe_subject.ToString() + ".msg"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_msg + date + safe_subject.ToString() + "(" + file_count + ").msg"))
                                                        {
                                                            ++file_count;
                                                        }

                                                        msg.Save(path_msg + date + safe_subject.ToString() + "(" + file_count + ").msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_msg + date + safe_subject.ToString() + ".msg", SaveOptions.DefaultMsgUnicode);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failed save in this layout is shown and not
                                                    // retried, since there is no sender-based name to
                                                    // fall back on.
                                                    show_error(ex.Message);
                                                }
                                            }
                                        }
                                        else if (global_var.convert_format == "EML")
                                        {
                                            // The EML branch follows the MSG branch layout by
                                            // layout, writing into path_eml with the .eml
                                            // extension and SaveOptions.DefaultEml.
                                            if (global_var.emails_format == "ORIGINAL")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // The same counter naming as the MSG case, so mail1
                                                // with count 0 gives mail10.eml.
                                                msg.Save(path_eml + global_var.nsf_name + count + ".eml", SaveOptions.DefaultEml);
                                            }
                                            else if (global_var.emails_format == "SUBDATE")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // Same day-month-year date as the MSG SUBDATE
                                                // layout, with '/' or '\' turned into '-'.
                                                string date = postdate.ToString("dd/MM/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string name = path_eml + safe_subject.ToString() + date;
                                                // Numbered is given the .eml path here, and its
                                                // result is placed between the base name and the
                                                // .eml extension.
                                                msg.Save(name + mainForm.Numbered(name + ".eml") + ".eml", SaveOptions.DefaultEml);
                                            }
                                            else if (global_var.emails_format == "SUBJECT")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // Collision probing works as in the MSG SUBJECT
                                                // layout: Budget.eml, then Budget(1).eml,
                                                // Budget(2).eml and so on, first free name wins.
                                                if (File.Exists(path_eml + safe_subject.ToString() + ".eml"))
                                                {
                                                    file_count = 1;
                                                    while (File.Exists(path_eml + safe_subject.ToString() + "(" + file_count + ").eml"))
                                                    {
                                                        ++file_count;
                                                    }
                                                    msg.Save(path_eml + safe_subject.ToString() + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                }
                                                else
                                                {
                                                    msg.Save(path_eml + safe_subject.ToString() + ".eml", SaveOptions.DefaultEml);
                                                }
                                            }
                                            else if (global_var.emails_format == "FROM_SUB_DATEy")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // Year-month-day date for the sender-first EML
                                                // layout, such as yyyy-03-05.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // The address taken from inside the angle brackets
                                                    // starts the name, followed by subject and date,
                                                    // such as addrBudgetyyyy-03-05.eml.
                                                    if (File.Exists(path_eml + split_from[1].Replace(">", "") + safe_subject.ToString() + date + ".eml"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_eml + split_from[1].Replace(">", "") + safe_subject.ToString() + date + "(" + file_count + ").eml"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_eml + split_from[1].Replace(">", "") + safe_subject.ToString() + date + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_eml + split_from[1].Replace(">", "") + safe_subject.ToString() + date + ".eml", SaveOptions.DefaultEml);
                                                    }
                                                }
                                                catch
                                                {
                                                    // Reached when the sender has no '<' or the first
                                                    // save attempt throws; the whole slash-free sender
                                                    // replaces the address.
                                                    try
                                                    {
                                                        if (File.Exists(path_eml + m_from.Replace("/", "") + safe_subject.ToString() + date + ".eml"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_eml + m_from.Replace("/", "") + safe_subject.ToString() + date + "(" + file_count + ").eml"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_eml + m_from.Replace("/", "") + safe_subject.ToString() + date + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_eml + m_from.Replace("/", "") + safe_subject.ToString() + date + ".eml", SaveOptions.DefaultEml);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failure of the fallback save is shown here, and
                                                        // the document is still counted below.
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATE_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATE_SUB_FROM in EML: day-month-year date first,
                                                // then address, then subject, such as
                                                // 05-03-yyyyaddrBudget.eml.
                                                string date = postdate.ToString("dd/MM/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    // If that name exists, the probe appends (1), (2)
                                                    // and so on before .eml until a free name is found.
                                                    if (File.Exists(path_eml + date + split_from[1].Replace(">", "") + safe_subject.ToString() + ".eml"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_eml + date + split_from[1].Replace(">", "") + safe_subject.ToString() + "(" + file_count + ").eml"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_eml + date + split_from[1].Replace(">", "") + safe_subject.ToString() + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_eml + date + split_from[1].Replace(">", "") + safe_subject.ToString() + ".eml", SaveOptions.DefaultEml);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(path_eml + date + m_from.Replace("/", "") + safe_subject.ToString() + ".eml"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_eml + date + m_from.Replace("/", "") + safe_subject.ToString() + "(" + file_count + ").eml"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_eml + date + m_from.Replace("/", "") + safe_subject.ToString() + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_eml + date + m_from.Replace("/", "") + safe_subject.ToString() + ".eml", SaveOptions.DefaultEml);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEm_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEm_SUB_FROM in EML: month-day-year date, then
                                                // subject, then address, such as
                                                // 03-05-yyyyBudgetaddr.eml.
                                                string date = postdate.ToString("MM/dd/yyyy");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    if (File.Exists(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".eml"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").eml"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".eml", SaveOptions.DefaultEml);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        // Without a bracketed address, the whole slash-free
                                                        // sender takes the address position after the
                                                        // subject.
                                                        if (File.Exists(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + ".eml"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").eml"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + ".eml", SaveOptions.DefaultEml);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEy_SUB_FROM")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEy_SUB_FROM in EML: year-month-day date, then
                                                // subject, then address, such as
                                                // yyyy-03-05Budgetaddr.eml.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    if (File.Exists(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".eml"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").eml"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_eml + date + safe_subject.ToString() + split_from[1].Replace(">", "") + ".eml", SaveOptions.DefaultEml);
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        if (File.Exists(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + ".eml"))
                                                        {
                                                            file_count = 1;
                                                            while (File.Exists(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").eml"))
                                                            {
                                                                ++file_count;
                                                            }
                                                            msg.Save(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                        }
                                                        else
                                                        {
                                                            msg.Save(path_eml + date + safe_subject.ToString() + m_from.Replace("/", "") + ".eml", SaveOptions.DefaultEml);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        show_error(ex.Message);
                                                    }
                                                }
                                            }
                                            else if (global_var.emails_format == "DATEy_SUB")
                                            {
                                                if ((Note_Doc.HasEmbedded && Note_Doc.HasItem("$File") == true))
                                                {
                                                    foreach (NotesItem item in Note_Doc.Items)
                                                    {
                                                        if (IT_TYPE.ATTACHMENT == item.type)
                                                        {
                                                            string attach_fname = ((dynamic)item.Values)[0].ToString();
                                                            try
                                                            {
                                                                string attach_path = path_attach + "\\" + Path.GetFileName(attach_fname);
                                                                Note_Doc.GetAttachment(attach_fname).ExtractFile(attach_path);
                                                                msg.Attachments.Add(new Aspose.Email.Mail.Attachment(attach_path));
                                                            }
                                                            catch
                                                            { }
                                                        }
                                                    }
                                                }

                                                // DATEy_SUB in EML names the file by date and
                                                // cleaned subject only, such as
                                                // yyyy-03-05Budget.eml.
                                                string date = postdate.ToString("yyyy/MM/dd");
                                                date = date.Replace("/", "-").Replace("\\", "-");

                                                string[] split_from = m_from.Split('<');
                                                try
                                                {
                                                    if (File.Exists(path_eml + date + safe_subject.ToString() + ".eml"))
                                                    {
                                                        file_count = 1;
                                                        while (File.Exists(path_eml + date + safe_subject.ToString() + "(" + file_count + ").eml"))
                                                        {
                                                            ++file_count;
                                                        }
                                                        msg.Save(path_eml + date + safe_subject.ToString() + "(" + file_count + ").eml", SaveOptions.DefaultEml);
                                                    }
                                                    else
                                                    {
                                                        msg.Save(path_eml + date + safe_subject.ToString() + ".eml", SaveOptions.DefaultEml);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // As in the MSG variant, a failed save here is shown
                                                    // without a second attempt.
                                                    show_error(ex.Message);
                                                }
                                            }
                                        }

                                        // This point is reached whether the save succeeded or its
                                        // error was already shown inside the layout. The message
                                        // is disposed, the document counts toward mail_count, and
                                        // count moves on for the ORIGINAL naming.
                                        msg.Dispose();
                                        global_var.mail_count++;
                                        count++;
                                        // Advancing here and in the catch below means a document
                                        // that throws is skipped rather than retried forever.
                                        Note_Doc = View.GetNextDocument(Note_Doc);
                                        safe_subject.Clear();
                                    }
                                    else
                                    {
                                        // This else is reached only when stop was set after the
                                        // check at the top of the same iteration; it ends the
                                        // folder's loop.
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The error is shown and the walk continues from the failing
                                    // document. If GetNextDocument itself throws here, the
                                    // exception reaches the entry-level catch and the rest of this
                                    // folder is abandoned.
                                    show_error(ex.Message);
                                    Note_Doc = View.GetNextDocument(Note_Doc);
                                }
                            }
                            // ConvertMime is restored on this entry's session once the folder's
                            // documents have been walked.
                            session.ConvertMime = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while opening the database or walking the folder, outside the
                        // per-document handler, is shown, and the export moves on to the next
                        // selected entry.
                        show_error(ex.Message);
                        continue;
                    }
                }

                // The completion message appears after the entry loop ends, whether every entry
                // was processed or a stop request ended it. It blocks until dismissed.
                MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // mail_count and frmclose are reset only after the message box is closed, while
                // total_count keeps the value from the last folder processed.
                global_var.mail_count = 0;
                global_var.frmclose = false;
            }
        }
    }
}
