using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Principal;
using System.IO;
using Domino;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NReco.PdfGenerator;
using Aspose.Email;
using Aspose.Email.Mail;
using Aspose.Email.Outlook.Pst;
using Aspose.Email.Outlook;

namespace NSF_Export
{
    partial class Conversion
    {
        public static void pst_convert()
        {

            // The license is loaded before any Aspose object is made, so PersonalStorage and
            // MapiMessage run with it in place.
            Aspose.Email.License license = new Aspose.Email.License();
            license.SetLicense("Aspose.Email.lic");

            // A stop set before the run begins exits at once, before any PST file is created.
            if (global_var.stp == true)
            {
                return;
            }

            string size_pst = "";
            int folder_index = 0;
            FolderInfo pstimportFolder = null;
            FolderInfo folder = null;
            FolderInfo nestfolder = null;
            int pst_split_counter = 0;

            // One PST is opened for the whole run and shared by every database; the size split
            // below disposes it and swaps in a numbered file.
            PersonalStorage personalStorage = PersonalStorage.Create(global_var.output + global_var.output_name + "\\PST\\Belvoto_converted_pst.pst", FileFormatVersion.Unicode);
            global_var.pst_path = global_var.output + global_var.output_name + "\\PST\\Belvoto_converted_pst.pst";
            
            folder_index = 0;
            // Each pass handles one selected entry: column folder_index of row folder_index holds the
            // database path and column folder_index+1 holds the folder name.
            while (folder_index < global_var.pos)
            {


                // The stop flag is checked again per database, so pressing stop after a database
                // ends skips the rest and still reaches the final Dispose.
                if (global_var.stp == true)
                {
                    break;
                }
                
                // Any failure for this entry, such as a database that won't open, is shown by the
                // catch at the bottom, which also does the entry's cleanup, and the loop moves on
                // to the next entry.
                string msg_temp_path = null;
                Domino.NotesSession ses = null;
                try
                {
                    global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[folder_index, folder_index]);

                    // The top PST folder is named after the database file without its extension;
                    // it is reused if an earlier entry from the same database already made it.
                    pstimportFolder = personalStorage.RootFolder.GetSubFolder(global_var.nsf_name);
                    if (pstimportFolder == null)
                    {
                        pstimportFolder = personalStorage.RootFolder.AddSubFolder(global_var.nsf_name);
                    }

                    
                    global_var.chk_nsf_path = global_var.chk_folder[folder_index, folder_index];
                    // Extracted attachments are written to this shared temp folder before being
                    // attached, because the Aspose attachment is built from a file path.
                    string attachment_path1 = Path.GetTempPath() + "PST_Attachments";
                    DirectoryInfo di1 = Directory.CreateDirectory(attachment_path1);

                    // Each folder gets its own temp folder for .msg files, and the whole folder is
                    // deleted once that folder's documents are done.
                    msg_temp_path = Path.GetTempPath() + "BelvoTo-PST\\" + global_var.chk_folder[folder_index, folder_index + 1] + "\\";
                    Directory.CreateDirectory(msg_temp_path);

                    ses = new Domino.NotesSession();
                    ses.Initialize("");
                    // With ConvertMime off, MIME bodies stay as MIME, so GetMIMEEntity("Body") can
                    // return the HTML content; it is turned back on after the folder is finished.
                    ses.ConvertMime = false;

                    Domino.NotesDbDirectory db_dir = null;
                    Domino.NotesDatabase db = null;
                    Domino.NotesDocument doc = null;
                    Domino.NotesMIMEEntity entity = null;
                    Domino.NotesView vw = null;

                    db_dir = ses.GetDbDirectory("");

                    db = db_dir.OpenDatabase(global_var.chk_folder[folder_index, folder_index], true);


                    bool people_view = false;

                    // Looks for the ($VIMPeopleByLastName) view; a database that has it is treated
                    // as one whose folders are not converted, and the whole entry is skipped.
                    foreach (Domino.NotesView item in db.Views)
                    {
                        vw = item;

                        if (vw.Name == "($VIMPeopleByLastName)")
                        {
                            people_view = true;
                            break;
                        }

                    }


                    // The entry is also skipped when all_cnvrt is "ALL_CONVERT" and the folder is
                    // "All", so the All view isn't exported on top of the folders it already
                    // covers.
                    if (people_view == false && !(global_var.all_cnvrt=="ALL_CONVERT" && global_var.chk_folder[folder_index, folder_index + 1] == "All"))
                    {
                        // These built-in folders live in hidden views whose names are wrapped as
                        // "($Name)", so "Inbox" opens "($Inbox)"; any other name is taken as the
                        // view name itself.
                        if (global_var.chk_folder[folder_index, folder_index + 1] == "Inbox" || 
                                global_var.chk_folder[folder_index, folder_index + 1] == "Sent" || 
                                    global_var.chk_folder[folder_index, folder_index + 1] == "JunkMail" ||
                                        global_var.chk_folder[folder_index, folder_index + 1] == "Drafts" ||
                                            global_var.chk_folder[folder_index, folder_index + 1] == "Rules" ||
                                                global_var.chk_folder[folder_index, folder_index + 1] == "Alarms" || 
                                                    global_var.chk_folder[folder_index, folder_index + 1] == "Inbox-Categorized1" || 
                                                       global_var.chk_folder[folder_index, folder_index + 1] == "Trash" ||
                                                        global_var.chk_folder[folder_index, folder_index + 1] == "ToDo" ||
                                                        global_var.chk_folder[folder_index, folder_index + 1] == "All")
                        {
                            vw = null;
                            vw = db.GetView("($" + global_var.chk_folder[folder_index, folder_index + 1] + ")");
                        }
                        else
                        {
                            vw = null;
                            vw = db.GetView(global_var.chk_folder[folder_index, folder_index + 1]);
                        }


                        // A folder with no matching view gets no output at all and no per-folder
                        // cleanup.
                        if (vw != null)
                        {

                        global_var.mail_count = 0;
                        global_var.total_count = 0;
                        // total_count takes the view's entry count before any search filter, and
                        // mail_count restarts at zero for each folder.
                        global_var.total_count = vw.EntryCount;


                        global_var.nsf_folder_name = global_var.chk_folder[folder_index, folder_index + 1];

                        // A non-null search term narrows the view with a full-text search wrapped
                        // in wildcards, using search_item as the second argument; GetFirstDocument
                        // then walks only the hits.
                        if (global_var.nsf_mail_search != null)
                            vw.FTSearch("*" + global_var.nsf_mail_search + "*",global_var.search_item);

                        doc = vw.GetFirstDocument();

                        folder = pstimportFolder.GetSubFolder(global_var.chk_folder[folder_index, folder_index + 1]);
                        // A name holding backslashes is a nested folder path such as
                        // "Projects\2020\Q1", so each segment must exist in the PST under the one
                        // before it.
                        if (global_var.chk_folder[folder_index, folder_index + 1].Contains("\\") == true)
                        {

                            FolderInfo folder1;
                            FolderInfo nstfolder = null;

                            string[] folder_array = global_var.chk_folder[folder_index, folder_index + 1].Split('\\');
                            int folderCount = folder_array.Length;

                            // The walk starts from the first segment under the database folder,
                            // adding it if missing, and goes through segments 1 to n-1, moving
                            // "folder" down the tree as segments are found or added.
                            folder = pstimportFolder.GetSubFolder(folder_array[0]);
                            if (folder == null)
                                folder = pstimportFolder.AddSubFolder(folder_array[0]);

                            for (int i = 1; i < folderCount; i++)
                            {


                                folder1 = folder.GetSubFolder(folder_array[i]);

                                if (folder1 == null)
                                {

                                    // When segment i is missing, this looks for one of the earlier
                                    // segments 1..i-1 under the current folder and stops at the
                                    // first one found, so a partly built tree can be resumed from
                                    // there.
                                    for (int l = 1; l < i; l++)
                                    {
                                        nstfolder = folder.GetSubFolder(folder_array[l]);
                                        if (nstfolder != null)
                                        {
                                            break;
                                        }
                                    }


                                    if (nstfolder == null)
                                    {
                                        folder = folder.AddSubFolder(folder_array[i]);
                                    }
                                    else
                                    {
                                        nestfolder = nstfolder.GetSubFolder(folder_array[i]);
                                        folder = nstfolder.GetSubFolder(folder_array[i]);

                                        // If the segment is missing under that earlier folder and
                                        // more segments follow, the next segment is added there
                                        // and becomes the target folder.
                                        if (nestfolder == null && folderCount != i + 1)
                                        {

                                            nstfolder.AddSubFolder(folder_array[i + 1]);
                                            folder = nstfolder.GetSubFolder(folder_array[i + 1]);
                                            
                                        }
                                        else if (folderCount != i + 1)
                                        {

                                            folder = nestfolder.AddSubFolder(folder_array[i + 1]);
                                            folder = nestfolder.GetSubFolder(folder_array[i + 1]);
                                           

                                        }
                                   
                                    }


                                }
                                else
                                {

                                    // When segment i already exists, folder moves to it and the
                                    // next segment, if any, is made under it ahead of time if
                                    // missing, so the next pass finds it with GetSubFolder.
                                    folder = folder1;
                                    if (folderCount != i + 1)
                                    {
                                        nestfolder = folder1.GetSubFolder(folder_array[i + 1]);
                                        if (nestfolder == null)
                                            folder1 = folder1.AddSubFolder(folder_array[i + 1]);
                                    }

                                }



                            }

                        }



                        else
                        {
                            if (folder == null)
                            {
                                if (global_var.chk_folder[folder_index, folder_index + 1] != "ToDo")
                                {
                                    if (global_var.chk_folder[folder_index, folder_index + 1] != "Calendar")
                                        pstimportFolder.AddSubFolder(global_var.chk_folder[folder_index, folder_index + 1]);
                                    if (global_var.chk_folder[folder_index, folder_index + 1] != "Calendar")
                                        folder = pstimportFolder.GetSubFolder(global_var.chk_folder[folder_index, folder_index + 1]);

                                }

                            }
                        }


                      

                        if (global_var.chk_folder[folder_index, folder_index + 1] == "ToDo")
                        {

                            // Tasks gets the IPF.Task container class so Outlook shows it as a
                            // task folder; the Calendars folder below uses IPF.Appointment for the
                            // same reason.
                            pstimportFolder.AddSubFolder("Tasks", "IPF.Task");
                           
                        }

                        if (global_var.chk_folder[folder_index, folder_index + 1] == "Calendar")
                        {

                            pstimportFolder.AddSubFolder("Calendars", "IPF.Appointment");
                        }

                       

                        // doc_number counts documents in this folder and is appended to each .msg file
                        // name, so two documents with the same cleaned subject don't overwrite
                        // each other's file.
                        int doc_number = 0;
                       


                            while (doc != null)
                        {
                          

                        try
                        {

                                    // In the restricted license states the loop ends after 19
                                    // documents per folder: mail_count is 0 on the first document
                                    // and the break comes when it reaches 19.
                                    if (global_var.lic == "ZGVtbw" || global_var.lic == "Expired")
                                    {
                                        if (global_var.mail_count > 18)
                                        {
                                            break;
                                        }
                                    }

                                    if (global_var.stp == false)
                                    {


                                        // Pause is a busy wait that keeps pumping Windows
                                        // messages, so the form stays responsive and can clear the
                                        // pause or set stop while this loop spins.
                                        while (global_var.pause == true)
                                        {
                                            Application.DoEvents();
                                        }

                                        string sender_name = "";
                                        string mail_subject = "";
                                        string to_name = "";
                                        string plain_text = "";
                                        DateTime delivery_date = System.DateTime.Now;


                                        // These reads share one try, so the first missing item
                                        // leaves it and every later one at its default, for
                                        // example a document without "from" also keeps an empty
                                        // body and the current time.
                                        try
                                        {

                                            sender_name = doc.GetItemValue("from")[0].ToString();
                                            mail_subject = doc.GetItemValue("subject")[0].ToString();
                                            to_name = doc.GetItemValue("sendto")[0].ToString();
                                            plain_text = doc.GetItemValue("body")[0].ToString();
                                            delivery_date = (DateTime)doc.GetItemValue("PostedDate")[0];

                                        }
                                        catch { }

                                        entity = null;
                                        try { entity = doc.GetMIMEEntity("Body"); } catch { }

                                        // Names in hierarchical form such as "CN=Sales Desk/O=Org"
                                        // are split on '/', so element 0 holds the common-name
                                        // part.
                                        string[] new_snd_name = sender_name.Split('/');
                                        string[] new_to_name = to_name.Split('/');



                                        System.Text.StringBuilder letterOrDigits = new System.Text.StringBuilder();



                                        // Only ASCII letters, digits, '.', '_', space and '-' are
                                        // kept so the text can be used in a file name; for example
                                        // "Re: Q3/plan?" becomes "Re Q3plan" and, with doc_number = 7,
                                        // the file is "Re Q3plan7.msg".
                                        foreach (var chr in mail_subject)
                                        {
                                            if (chr >= '0' && chr <= '9' || chr >= 'A' && chr <= 'Z' || chr >= 'a' && chr <= 'z' || chr == '.' || chr == '_' || chr == ' ' || chr == '-')
                                            {

                                                letterOrDigits.Append(chr);
                                            }
                                        }

                                        MailMessage message = new MailMessage();

                                        try
                                        {
                                            if (to_name.Contains('/') == true)
                                                message.To = new_to_name[0].Replace("CN", "").Replace("=", "") + "@email.com";
                                            else
                                                message.To = doc.GetItemValue("sendto")[0].ToString();


                                        }
                                        catch
                                        {
                                            // If the recipient can't be read or set, a fixed
                                            // placeholder address is used so the message can still
                                            // be built and saved.
                                            message.To = "Contact@email.com";

                                        }

                                        try
                                        {
                                            if (sender_name.Contains('/') == true)
                                                message.From = new_snd_name[0].Replace("CN", "").Replace("=", "") + "@email.com";
                                            else
                                                message.From = doc.GetItemValue("from")[0].ToString();

                                        }
                                        catch
                                        {
                                            message.From = "contact@email.com";

                                        }

                                        try
                                        {
                                            message.Date = (DateTime)doc.GetItemValue("PostedDate")[0];
                                        }
                                        catch { }

                                        try { message.Subject = doc.GetItemValue("subject")[0].ToString(); } catch { }

                                        message.IsDraft = false;

                                        // The MIME body is used as HTML when present; if entity is
                                        // null or reading it throws, the plain body is used with
                                        // line feeds turned into <br> tags.
                                        try { message.HtmlBody = entity.ContentAsText.ToString(); }
                                        catch { message.HtmlBody = plain_text.Replace("\n", "<br>"); }


                                        // Attachments are read only when the document reports
                                        // embedded objects and has a $File item; each attachment
                                        // item's first value is its file name.
                                        if (doc.HasEmbedded && doc.HasItem("$File"))
                                        {

                                            dynamic attachItems = doc.Items;

                                            foreach (Domino.NotesItem notesItem in attachItems)
                                            {
                                                if (Domino.IT_TYPE.ATTACHMENT == notesItem.type)
                                                {
                                                    string filename = notesItem.Values[0].ToString();

                                                    try
                                                    {
                                                        // Path.GetFileName strips any folder part from the
                                                        // stored name, so the file is always written inside
                                                        // the shared attachment folder.
                                                        string attachment_file = Path.Combine(attachment_path1, Path.GetFileName(filename));

                                                        doc.GetAttachment(filename).ExtractFile(attachment_file);

                                                        message.Attachments.Add(new Aspose.Email.Mail.Attachment(attachment_file));
                                                    }
                                                    catch { }

                                                }
                                            }

                                        }



                                        // When a split size is set, the current PST file size is
                                        // read from disk and expressed in the same unit as the
                                        // setting, for example 524,288,000 bytes with "500 MB"
                                        // gives "500.00 MB".
                                        if (global_var.split_size != "")
                                        {

                                            FileInfo pst_file = new FileInfo(global_var.pst_path);

                                            if (global_var.split_size.Contains("MB") == true)
                                            {
                                                size_pst = (Convert.ToDouble(pst_file.Length) / 1048576).ToString(".00") + " MB";
                                            }
                                            else if (global_var.split_size.Contains("GB") == true)
                                            {
                                                size_pst = (Convert.ToDouble(pst_file.Length) / (1024.0 * 1024 * 1024)).ToString(".00") + " GB";

                                            }

                                            // The unit suffix is stripped from both strings and
                                            // the numbers compared; at 500.00 against 500 the
                                            // current file is closed and a new numbered file is
                                            // started.
                                            if (Convert.ToDouble(size_pst.Replace(" MB", "").Replace(" GB", "")) >= Convert.ToDouble(global_var.split_size.Replace(" MB", "").Replace(" GB", "")))
                                            {
                                                personalStorage.Dispose();

                                                pst_split_counter++;
                                                // The counter goes up before the name is built, so
                                                // the files that follow are Belvoto(1).pst,
                                                // Belvoto(2).pst and so on.
                                                personalStorage = PersonalStorage.Create(global_var.output + global_var.output_name + "\\PST\\Belvoto(" + pst_split_counter + ").pst", FileFormatVersion.Unicode);
                                                 // The new file needs the database folder and current
                                                 // folder made again, because the folder objects
                                                 // still held point into the disposed file.
                                                 pstimportFolder = personalStorage.RootFolder.AddSubFolder(global_var.nsf_name);
                                                folder = pstimportFolder.AddSubFolder(global_var.chk_folder[folder_index, folder_index + 1]);
                                                folder = pstimportFolder.GetSubFolder(global_var.chk_folder[folder_index, folder_index + 1]);

                                                // pst_path now names the new file, so later size
                                                // checks measure the file that is being filled.
                                                global_var.pst_path = global_var.output + global_var.output_name + "\\PST\\Belvoto(" + pst_split_counter + ").pst";
                                            }

                                        }



                                        if (global_var.chk_folder[folder_index, folder_index + 1] == "Calendar")
                                        {
                                            // Calendar documents also become appointments in the
                                            // Calendars folder, built from location, subject, the
                                            // Form item, and the start and end times.
                                            FolderInfo cal_folder = pstimportFolder.GetSubFolder("Calendars");




                                            string MESSAGE_CLASS = doc.GetItemValue("Form")[0].ToString();
                                            string APPT_TYPE = doc.GetItemValue("AppointmentType")[0].ToString();
                                            var location = doc.GetItemValue("location")[0];
                                            var subject = doc.GetItemValue("subject")[0];
                                            var form = doc.GetItemValue("Form")[0];
                                            var start = doc.GetItemValue("StartDateTime")[0];
                                            var end = doc.GetItemValue("EndDateTime")[0];



                                            MapiCalendar appointment = new MapiCalendar(location, subject, form, start, end);
                                            cal_folder.AddMapiMessageItem(appointment);

                                        }

                                        if (global_var.chk_folder[folder_index, folder_index + 1] == "ToDo")
                                        {
                                            FolderInfo task_folder = pstimportFolder.GetSubFolder("Tasks");

                                            string subject = doc.GetItemValue("subject")[0].ToString();
                                            string priority = doc.GetItemValue("Priority")[0].ToString();
                                            string status = doc.GetItemValue("Status")[0].ToString();
                                            string assign = doc.GetItemValue("AssignedTo")[0].ToString();
                                            string category = doc.GetItemValue("Category")[0].ToString();
                                            string body = doc.GetItemValue("Description")[0].ToString();
                                            string owner = doc.GetItemValue("OwnerName")[0].ToString();
                                            DateTime start_date, due_date;

                                            try
                                            {

                                                // If either date is missing or isn't a DateTime,
                                                // both fall back to the current month: on the 14th,
                                                // AddDays(-13) gives the 1st as start and
                                                // AddDays(-12) gives the 2nd as due.
                                                start_date = (DateTime)doc.GetItemValue("StartDate")[0];
                                                due_date = (DateTime)doc.GetItemValue("DueDate")[0];

                                            }
                                            catch
                                            {
                                                start_date = System.DateTime.Today.AddDays(1 - System.DateTime.Today.Day);
                                                due_date = System.DateTime.Today.AddDays(2 - System.DateTime.Today.Day);


                                            }



                                            // The task takes its subject, dates, OwnerName,
                                            // category and status from the document; history,
                                            // ownership, sensitivity and effort are always the
                                            // fixed values set here.
                                            MapiTask t = new MapiTask(subject, "", start_date, due_date);
                                            t.History = MapiTaskHistory.Assigned;
                                            t.LastUpdate = DateTime.Now;
                                            t.Users.Owner = owner;
                                            t.Users.LastAssigner = "";
                                            t.Users.LastDelegate = "";
                                            t.Users.Ownership = MapiTaskOwnership.AssignersCopy;
                                            t.Categories = new string[] { category };
                                            t.Sensitivity = MapiSensitivity.Personal;
                                            t.Status = status.StartsWith("Complete", StringComparison.OrdinalIgnoreCase) ? MapiTaskStatus.Complete : status.StartsWith("In progress", StringComparison.OrdinalIgnoreCase) ? MapiTaskStatus.InProgress : MapiTaskStatus.NotStarted;
                                            t.EstimatedEffort = 5;
                                            t.Save(Path.GetTempPath() + "todomsg\\MapiTask" + doc_number + ".msg", TaskSaveFormat.Msg);
                                            task_folder.AddMapiMessageItem(t);


                                        }



                                        // The message goes through a Unicode .msg file on disk and
                                        // is read back as a MapiMessage, which is the form that
                                        // folder.AddMessage takes. Calendar and ToDo documents
                                        // have no mail folder; they went in as items above.
                                        if (global_var.chk_folder[folder_index, folder_index + 1] != "Calendar" && global_var.chk_folder[folder_index, folder_index + 1] != "ToDo")
                                        {
                                            message.Save(msg_temp_path + letterOrDigits.ToString() + doc_number + ".msg", SaveOptions.DefaultMsgUnicode);
                                            folder.AddMessage(Aspose.Email.Outlook.MapiMessage.FromFile(msg_temp_path + letterOrDigits.ToString() + doc_number + ".msg"));
                                        }
                                        // The builder is cleared so the next document's cleaned
                                        // subject doesn't add to this one's.
                                        letterOrDigits.Clear();

                                    }
                                    else
                                    {
                                        // A stop seen during a folder ends the document loop, but
                                        // the temp cleanup and ConvertMime reset below still run.
                                        break;
                                    }






                                }
                        catch (Exception e)
                        {
                            show_error(e.Message);
                        }


                       
                        // Counters go up even when the document failed in the try above (its error
                        // is shown), so a bad document still counts toward the demo limit and the
                        // file number.
                        global_var.mail_count++;


                        doc_number++;



                        // The next document comes from the current one, so the walk follows view
                        // order and also follows the search filter when one was applied.
                        doc = vw.GetNextDocument(doc);




                    }

                        // Deleting the folder's temp directory removes all of its .msg files at
                        // once; the shared attachment folder is left in place.
                        Directory.Delete(msg_temp_path, true);

            

                    ses.ConvertMime = true;

                        }

                   }

                }
                catch (Exception ex)
                {
                    show_error(ex.Message);
                    if (ses != null)
                        ses.ConvertMime = true;
                    if (msg_temp_path != null && Directory.Exists(msg_temp_path))
                        Directory.Delete(msg_temp_path, true);
                }
                folder_index++;
               
           
            }

          

            // Disposing flushes and closes the last PST file; this runs after a stop as well, and
            // the completion message then says the run was stopped.
            personalStorage.Dispose();
            MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // mail_count is reset for the next run, and frmclose is set false for the form to read
            // once conversion ends.
            global_var.mail_count = 0;

            global_var.frmclose = false;
        }


    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainForm());
        }
    }
}
