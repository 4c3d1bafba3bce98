using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using Domino;  

namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// Runs the whole export in one call and returns only when every selected entry has been
        /// handled or stop is set. A failed document or entry is shown in a message box and the
        /// run goes on; the completion message follows at the end.
        /// </summary>
        public static void separate_pst()
        {
            // The Aspose licence is loaded by file name before any PersonalStorage is created.
            Aspose.Email.License license = new Aspose.Email.License();
            license.SetLicense("Aspose.Email.lic");
            // Creates a throwaway PST in the temp folder so that pst is never null: the first
            // database to be exported disposes it and replaces it with a real output file.
            Aspose.Email.Outlook.Pst.PersonalStorage pst = Aspose.Email.Outlook.Pst.PersonalStorage.Create(Path.GetTempPath() + "test.pst", Aspose.Email.Outlook.Pst.FileFormatVersion.Unicode);
            // A stop already set before the run means nothing is exported and no completion
            // message is shown; the placeholder PST is then released and deleted at once.
            if (global_var.stp == false)
            {
                int i = 0;
                // Clearing nsf_path makes the first database always differ from it, so a fresh
                // output PST is opened at the start of every run.
                global_var.nsf_path = "";
                string size_pst = "";
                string sPath_attach;
                FolderInfo folder = null;

                // Holds the intermediate .msg files that each document passes through on its way
                // into the PST; CreateDirectory does nothing if the folder already exists.
                string path_todoMsg = Path.GetTempPath() + "BelvoTo-PST\\";
                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(path_todoMsg);

                // Row i of chk_folder holds the database path at [i, i] and the folder name at [i,
                // i + 1]; pos is the number of selected rows.
                for (i = 0; i < global_var.pos; i++)
                {
                    try
                    {

                        // Stop is checked here between entries and again before every document
                        // inside the view loop.
                        if (global_var.stp == true) break;


                        global_var.chk_nsf_path = global_var.chk_folder[i, i];

                        sPath_attach = Path.GetTempPath() + "SEPA_PST_Attachments";
                        // Attachments are extracted into this shared temp folder before they are
                        // attached to the message.
                        System.IO.DirectoryInfo di1 = System.IO.Directory.CreateDirectory(sPath_attach);



                        // Each entry gets its own session. ConvertMime is turned off so MIME
                        // bodies stay MIME and GetMIMEEntity can read them as HTML; it is turned
                        // back on once the view has been exported.
                        NotesSession session = new NotesSession();
                        session.Initialize("");
                        session.ConvertMime = false;
                        NotesDbDirectory dir = null;
                        NotesDatabase db = null;
                        NotesDocument doc = null;
                        NotesMIMEEntity entity = null;
                        NotesView view = null;

                        dir = session.GetDbDirectory("");
                        // Opens the database at the row's path with the failover flag set.
                        db = dir.OpenDatabase(global_var.chk_folder[i,i], true);
                        bool skip_db = false;
                        // Any database that has a view with this exact name is skipped for this
                        // entry without exporting anything.
                        foreach (NotesView v in db.Views)
                        {

                            if (v.Name == "($VIMPeopleByLastName)")
                            {
                                skip_db = true;
                                break;
                            }
                        }
                        if (skip_db)
                            continue;

                        // An entry whose folder name is exactly "Calendar" does no work here;
                        // everything below runs only for other folder names.
                        if (global_var.chk_folder[i, i + 1] == "Calendar") { }
                        else
                        {


                            // These standard mail folders are stored under hidden view names, so
                            // "Inbox" is looked up as "($Inbox)". Any other name, including nested
                            // names such as "Projects\2020", is used as the view name as it
                            // stands.
                            if (global_var.chk_folder[i, i + 1].Trim() == "Inbox" || global_var.chk_folder[i, i + 1].Trim() == "Sent" || global_var.chk_folder[i, i + 1].Trim() == "JunkMail" || global_var.chk_folder[i, i + 1].Trim() == "Drafts" || global_var.chk_folder[i, i + 1].Trim() == "Rules" || global_var.chk_folder[i, i + 1].Trim() == "Alarms" || global_var.chk_folder[i, i + 1].Trim() == "Inbox-Categorized1" || global_var.chk_folder[i, i + 1].Trim() == "Trash" || global_var.chk_folder[i, i + 1].Trim() == "ToDo")
                            {
                                view = db.GetView("($" + global_var.chk_folder[i, i + 1] + ")");
                            }

                            else
                            {
                                view = db.GetView(global_var.chk_folder[i, i + 1]);
                            }

                            // A folder name with no matching view skips this entry.
                            if(view==null)
                            continue;

                            // The counters restart for every view; total_count takes the view's
                            // entry count for progress display, and mail_count counts documents as
                            // they are handled.
                            global_var.mail_count = 0;
                            global_var.total_count = 0;
                            global_var.total_count = view.EntryCount;
                            global_var.nsf_folder_name = global_var.chk_folder[i, i + 1];
                            doc=view.GetFirstDocument();

                            int pstValue = 0;
      
                            // The database file name without its extension becomes the base name
                            // of the output PST.
                            global_var.nsf_name = System.IO.Path.GetFileNameWithoutExtension(global_var.chk_folder[i, i]);
                                
                            // Entries from the same database share one PST. A new file is opened
                            // only when the database path changes from the one recorded at the end
                            // of this block.
                            if (global_var.nsf_path != global_var.chk_folder[i, i])
                            {
                                pst.Dispose();
                                // An existing output file is never overwritten. If "mail.pst"
                                // exists, the code tries "mail(1).pst", then "mail(2).pst", and so
                                // on, and uses the first name that is free.
                                if (System.IO.File.Exists(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + ".pst"))
                                {
                                    pstValue = 1;
                                    while (System.IO.File.Exists(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + pstValue.ToString() + ").pst"))
                                    {
                                        pstValue++;
                                    }

                                    pst = Aspose.Email.Outlook.Pst.PersonalStorage.Create(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + pstValue.ToString() + ").pst", Aspose.Email.Outlook.Pst.FileFormatVersion.Unicode);
                                    global_var.pst_path = global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + pstValue.ToString() + ").pst";
                                }


                                else
                                {
                                    pst = Aspose.Email.Outlook.Pst.PersonalStorage.Create(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + ".pst", Aspose.Email.Outlook.Pst.FileFormatVersion.Unicode);
                                    global_var.pst_path = global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + ".pst";
                                }

                            }

                            global_var.nsf_path = global_var.chk_folder[i, i];

                            

                            if (global_var.chk_folder[i, i + 1] != "ToDo")
                                folder = pst.RootFolder.GetSubFolder(global_var.chk_folder[i, i + 1]);

                            // A backslash means a nested Notes folder. The path is split and
                            // walked from its first level, adding levels that GetSubFolder does
                            // not find. For example, with "A\B" where A exists and B does not, the
                            // inner y loop does not run (y starts at 1 and must be below j = 1),
                            // so B is added under A and folder points at the new B.
                            if (global_var.chk_folder[i, i + 1].Contains(@"\"))
                            {
                                FolderInfo sub_folder;
                                FolderInfo next_folder;
                                FolderInfo folder_last = null;
                                string[] sep = global_var.chk_folder[i, i + 1].Split('\\');
                                int length = sep.Length;
                                folder = pst.RootFolder.GetSubFolder(sep[0]);
                                if (folder == null)
                                    folder = pst.RootFolder.AddSubFolder(sep[0]);

                                for (int j = 1; j < length; j++)
                                {
                                    sub_folder = folder.GetSubFolder(sep[j]);
                                    if (sub_folder == null)
                                    {
                                        for (int y = 1; y < j; y++)
                                        {
                                            folder_last = folder.GetSubFolder(sep[y]);
                                            if (folder_last != null)
                                                break;
                                        }
                                        if (folder_last == null)
                                            folder = folder.AddSubFolder(sep[j]);
                                        else
                                        {
                                            sub_folder = folder_last.GetSubFolder(sep[j]);
                                            folder = folder_last.GetSubFolder(sep[j]);
                                            if (sub_folder == null && length != (j + 1))
                                            {
                                                folder_last.AddSubFolder(sep[j + 1]);
                                                folder = folder_last.GetSubFolder(sep[j + 1]);
                                            }
                                            else if (length != (j + 1))
                                            {
                                                folder = sub_folder.AddSubFolder(sep[j + 1]);
                                                folder = sub_folder.GetSubFolder(sep[j + 1]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        folder = sub_folder;
                                        if (length != (j + 1))
                                        {
                                            next_folder = sub_folder.GetSubFolder(sep[j + 1]);
                                            if (next_folder == null)
                                                sub_folder = sub_folder.AddSubFolder(sep[j + 1]);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                if (folder == null)
                                {
                                    if (global_var.chk_folder[i, i + 1] != "ToDo")
                                    {
                                        if (global_var.chk_folder[i, i + 1] != "Calendar")
                                            pst.RootFolder.AddSubFolder(global_var.chk_folder[i, i + 1]);

                                        if (global_var.chk_folder[i, i + 1] != "Calendar")
                                            folder = pst.RootFolder.GetSubFolder(global_var.chk_folder[i, i + 1]);
                                    }
                                }
                            }
                            if (global_var.chk_folder[i, i + 1] == "ToDo")
                            {
                                folder = pst.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                            }

                            if (global_var.chk_folder[i, i + 1] == "Calendar")
                            {
                                folder = pst.CreatePredefinedFolder("Calendars", StandardIpmFolder.Appointments);
                                
                            }
                                   

                            // doc_number numbers the temp .msg files within this view, so two documents
                            // with the same cleaned subject get different file names. It is also
                            // the suffix of the next split PST.
                            int doc_number = 0;
                            
                            while (doc!= null)
                            {
                                try
                                {

                                    // While paused, this loop keeps pumping Windows messages so
                                    // the form can respond and clear the pause or set stop.
                                    while (global_var.pause)
                                    {
                                        Application.DoEvents();
                                    }
                                    if (global_var.stp == true)
                                    {
                                        break;
                                    }

                                    // For the licence states compared here, export stops once 19
                                    // documents of this view have been counted (mail_count is
                                    // reset per view).
                                    if (global_var.lic == "ZGVtbw" || global_var.lic == "Expired")
                                    {
                                        if (global_var.mail_count >= 19)
                                        {
                                            break;
                                        }
                                    }

                                    if (global_var.stp == false)
                                    {


                                        string from = "";
                                        string subject = "";
                                        string sendto = "";
                                        string body = "";
                                        DateTime ipm_date = DateTime.Now;

                                        // All the fields are read in one try. The first missing
                                        // item ends the reads, so the later fields keep their
                                        // defaults: empty strings and the current time.
                                        try
                                        {
                                            from = doc.GetItemValue("from")[0];
                                            subject = doc.GetItemValue("subject")[0];
                                            sendto = doc.GetItemValue("sendto")[0];
                                            body = doc.GetItemValue("body")[0];
                                            ipm_date = doc.GetItemValue("PostedDate")[0];
                                        }
                                        catch(Exception)
                                        { }

                                        // If the body is not MIME, or the call throws, entity is
                                        // null for this document, and the plain-text fallback
                                        // below is used.
                                        entity = null;
                                        try
                                        {
                                        entity=doc.GetMIMEEntity("Body");
                                        }
                                        catch(Exception)
                                        {}

                                        StringBuilder result = new StringBuilder();

                                        // Keeps only letters, digits, '.', '_', ' ' and '-' so the
                                        // subject can be used as a file name. For example, "Re:
                                        // Q3/plan?" becomes "Re Q3plan", and with doc_number = 2 the temp
                                        // file is "Re Q3plan2.msg".
                                        foreach (char c in subject)
                                        {
                                            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c == '.' || c == '_' || c == ' ' || c == '-'))
                                            {
                                                result.Append(c);
                                            }
                                        }

                                        MailMessage message = new MailMessage();

                                        // Each header is set in its own try, so a missing item
                                        // leaves only that property unset.
                                        try
                                        {
                                            message.To = doc.GetItemValue("sendto")[0];
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        try
                                        {
                                            message.From = doc.GetItemValue("from")[0];
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        try
                                        {
                                            message.Date = doc.GetItemValue("PostedDate")[0];
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        try
                                        {
                                            message.Subject= doc.GetItemValue("subject")[0];
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        message.IsDraft = false;
                                        // The MIME body text is used as the HTML body. If entity
                                        // is null the access throws, and the plain body is used
                                        // instead, with newlines turned into <br>.
                                        try
                                        {
                                            message.HtmlBody = entity.ContentAsText.ToString();
                                        }
                                        catch (Exception)
                                        {
                                            message.HtmlBody = body.Replace("\n", "<br>");
                                        }
                                    // Attachment items are found by walking all the document's
                                    // items and keeping those of attachment type. The first value
                                    // of each is the stored file name.
                                    if (doc.HasEmbedded && doc.HasItem("$File"))
                                    {
                                        object[] array = (object[])doc.Items;
                                        foreach (object item1 in array)
                                        {
                                            NotesItem nitem = (NotesItem)item1;
                                            if (Domino.IT_TYPE.ATTACHMENT == nitem.type)
                                            {
                                                string sAttName = ((object[])nitem.Values)[0].ToString();
                                                try
                                                {
                                                    // Only the file-name part of the stored name is
                                                    // combined with the temp folder. Any attachment
                                                    // whose resolved path lands outside that folder is
                                                    // skipped, and a failed extraction only drops that
                                                    // one attachment.
                                                    string sAttPath = Path.GetFullPath(Path.Combine(sPath_attach, Path.GetFileName(sAttName)));
                                                    if (!string.Equals(Path.GetDirectoryName(sAttPath), Path.GetFullPath(sPath_attach).TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                                                        continue;
                                                    doc.GetAttachment(sAttName).ExtractFile(sAttPath);
                                                 
                                                    message.Attachments.Add(new Aspose.Email.Mail.Attachment(sAttPath));
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                    
                                        // An empty split_size turns splitting off. Otherwise the
                                        // current PST file is measured before each document, in
                                        // the unit named in split_size, with two decimals.
                                        if (global_var.split_size != "")
                                        {
                                            FileInfo fil = new System.IO.FileInfo(global_var.pst_path);
                                            if (global_var.split_size.Contains("MB"))
                                            {
                                                size_pst = (Convert.ToDouble(fil.Length) / 1048576).ToString(".00") + " MB";
                                            }
                                            else if (global_var.split_size.Contains("GB"))
                                            {
                                                size_pst = (Convert.ToDouble(fil.Length) / 1073741824).ToString(".00") + " GB";
                                            }
                                            // Both sizes are reduced to bare numbers and compared.
                                            // For example, with split_size "500 MB", a file of
                                            // 524288000 bytes gives 524288000 / 1048576 = 500.00,
                                            // which is at least 500, so a new PST is started
                                            // before this document is written.
                                            if (Convert.ToDouble(size_pst.Replace(" MB", "").Replace(" GB", "")) >= Convert.ToDouble(global_var.split_size.Replace(" MB", "").Replace(" GB", "")))
                                            {

                                                // The split file is named from the incremented doc_number,
                                                // raised past any "name(n).pst" that already exists:
                                                // after three documents doc_number is 3, so the next file is
                                                // "name(4).pst" unless that exists. It gets a fresh
                                                // top-level folder named after the current folder,
                                                // and the remaining documents go there.
                                                pst.Dispose();
                                                doc_number++;
                                                while (System.IO.File.Exists(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + doc_number + ").pst"))
                                                {
                                                    doc_number++;
                                                }
                                                pst = Aspose.Email.Outlook.Pst.PersonalStorage.Create(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + doc_number + ").pst", Aspose.Email.Outlook.Pst.FileFormatVersion.Unicode);
                                                pst.RootFolder.AddSubFolder(global_var.chk_folder[i, i + 1]);
                                                folder = pst.RootFolder.GetSubFolder(global_var.chk_folder[i, i + 1]);

                                                global_var.pst_path = global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "(" + doc_number + ").pst";
                                            }
                                        }

                                        // The message travels through a .msg file and is loaded
                                        // back as a MapiMessage, because that is the form
                                        // AddMessage takes. result is cleared for the next
                                        // document.
                                        message.Save(path_todoMsg + result.ToString() + doc_number + ".msg", Aspose.Email.Mail.SaveOptions.DefaultMsgUnicode);

                                        folder.AddMessage(Aspose.Email.Outlook.MapiMessage.FromFile(path_todoMsg + result.ToString() + doc_number + ".msg"));
                                        result.Clear();

                                        if (global_var.chk_folder[i, i + 1] == "ToDo")
                                        {
                                            string subject1 = doc.GetItemValue("subject")[0];
                                            string priority = doc.GetItemValue("Priority")[0];
                                            string status = doc.GetItemValue("Status")[0];
                                            string assign = doc.GetItemValue("AssignedTo")[0];
                                            string category = doc.GetItemValue("Category")[0];
                                            string description = doc.GetItemValue("Description")[0];
                                            string owner = doc.GetItemValue("OwnerName")[0];

                                            // The task takes its subject, start date, due date,
                                            // owner name, category and status from the document.
                                            // Its history, ownership, sensitivity and effort are
                                            // fixed values.
                                            Aspose.Email.Outlook.MapiTask task = new Aspose.Email.Outlook.MapiTask(subject1, " ", doc.GetItemValue("StartDate")[0], doc.GetItemValue("DueDate")[0]);


                                            task.History = Aspose.Email.Outlook.MapiTaskHistory.Assigned;

                                            task.LastUpdate = DateTime.Now;

                                            task.Users.Owner = owner;
                                            task.Users.LastAssigner = "";
                                            task.Users.LastDelegate = "";
                                            task.Users.Ownership = Aspose.Email.Outlook.MapiTaskOwnership.AssignersCopy;

                                            task.Categories = new string[] { category };
                                            task.Sensitivity = Aspose.Email.Outlook.Pst.MapiSensitivity.Personal;
                                            task.Status = status.StartsWith("Complete", StringComparison.OrdinalIgnoreCase) ? Aspose.Email.Outlook.MapiTaskStatus.Complete : status.StartsWith("In progress", StringComparison.OrdinalIgnoreCase) ? Aspose.Email.Outlook.MapiTaskStatus.InProgress : Aspose.Email.Outlook.MapiTaskStatus.NotStarted;
                                            task.EstimatedEffort = 5;
                                            // save task
                                            task.Save(System.IO.Path.GetTempPath() + @"todomsg\MapiTask" + doc_number + ".msg", Aspose.Email.Outlook.TaskSaveFormat.Msg);
                                            // add task
                                            folder.AddMapiMessageItem(task);

                                        }

                                        // Builds an appointment from the location, subject, Form,
                                        // StartDateTime and EndDateTime items in that argument
                                        // order and adds it to the folder in use.
                                        if (global_var.chk_folder[i, i + 1] == "Calendar")
                                        {

                                            string form = doc.GetItemValue("Form")[0];
                                            string appointment_type = doc.GetItemValue("AppointmentType")[0];

                                            Aspose.Email.Outlook.MapiCalendar apptItem1 = new Aspose.Email.Outlook.MapiCalendar(doc.GetItemValue("location")[0], doc.GetItemValue("subject")[0], doc.GetItemValue("Form")[0], doc.GetItemValue("StartDateTime")[0], doc.GetItemValue("EndDateTime")[0]);
                                            folder.AddMapiMessageItem(apptItem1);
                                        }

                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch (Exception ex) {
                                    show_error(ex.Message);
                                }
                                // The counters advance even when the document failed in the catch
                                // above (its error is shown), so the licence limit and the file
                                // numbering count every document attempted.
                                global_var.mail_count++;
                                doc_number++;
                               doc=view.GetNextDocument(doc);
                             }


                            // Restores MIME conversion on this session after the view is finished.
                            session.ConvertMime = true;

                        }

                    }
                    catch (Exception ex)
                    {
                        show_error(ex.Message);
                    }

                    
                }
                // After the last entry, the completion message is shown, frmclose is cleared, the
                // last PST is released so its file is complete, and the placeholder temp PST is
                // deleted.
                MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                global_var.mail_count = 0;
                global_var.frmclose = false;
                     pst.Dispose();
                System.IO.File.Delete(Path.GetTempPath() + "test.pst");
            }
            else
            {
                pst.Dispose();
                System.IO.File.Delete(Path.GetTempPath() + "test.pst");
            }

        }
    }
}
