/*
 * Exports each selected mail folder of a Notes database to its own .mbox file. A single static
 * method walks the selected entries in global_var.chk_folder, opens each database through a Domino
 * session and picks the view for the folder. For every document it builds an Aspose MailMessage,
 * saves it as a temporary .msg, reloads it as a MapiMessage and writes the interpreted message to
 * the folder's mbox writer. Progress, licence state and the stop and pause flags are shared
 * through static fields of global_var, which the loops read between folders and between documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Domino;
using Aspose.Email.Outlook;
using Aspose.Email.Mail;
using Aspose.Email.Formats.Mbox;
using System.Globalization;
namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// Holds the hit count that FTSearch returns for the most recent folder whose view was
        /// searched; it is only assigned when global_var.nsf_mail_search is non-null.
        /// </summary>
        public static long search_hits;
        /// <summary>
        /// Runs the whole export synchronously, folder by folder, and ends with a completion
        /// message box whether the loop finished or was stopped through global_var.stp.
        /// </summary>
        public static void mbox_convert()
        {
            // The Aspose licence is applied before any Aspose type is used, so the writers and
            // messages below run under it.
            Aspose.Email.License mboxLicense = new Aspose.Email.License();
            mboxLicense.SetLicense("Aspose.Email.lic");
            // The stop flag is checked here once, then again before each folder and before each
            // document.
            if (global_var.stp == false)
            {
                {
                    int mbox_count = 0;
                    // global_var.pos is the number of selected entries; for entry i, chk_folder[i,
                    // i] holds the database path and chk_folder[i, i+1] the folder name.
                    for (mbox_count = 0; mbox_count < global_var.pos; mbox_count++)
                    {
                        try
                        {
                            if (global_var.stp == true)
                            {
                                break;
                            }
                            global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[mbox_count, mbox_count]);
                            string mbox_folder = "";
                            global_var.chk_nsf_path = global_var.chk_folder[mbox_count, mbox_count];
                            // Attachments from every message are extracted into this one temp
                            // folder, keyed only by file name, so a later attachment with the same
                            // name replaces the earlier file; they are deleted once their message
                            // is written.
                            string attach_temp_path = Path.GetTempPath() + @"MBOX_Attachments";
                            DirectoryInfo di = Directory.CreateDirectory(attach_temp_path);
                            // CreateDirectory does nothing if the folder already exists, so
                            // re-running into the same output reuses it; for nsf_name "mail1" and
                            // folder "Inbox" the path ends in \MBOX\mail1\Inbox.
                            Directory.CreateDirectory(global_var.output + global_var.output_name + @"\MBOX\" + global_var.nsf_name + @"\" + global_var.chk_folder[mbox_count, mbox_count + 1]);
                            mbox_folder = global_var.output + global_var.output_name + @"\MBOX\" + global_var.nsf_name + @"\" + global_var.chk_folder[mbox_count, mbox_count + 1] + @"\";
                            //creates temp msg file path
                            string msg_temp_path = Path.GetTempPath() + @"\BelvoTo-MBOX\" + global_var.chk_folder[mbox_count, mbox_count + 1] + @"\";

                            // The per-folder temp directory receives the intermediate .msg files
                            // that are read back before each message goes into the mbox.
                            DirectoryInfo d = Directory.CreateDirectory(msg_temp_path);


                           
                                Domino.NotesSession s = new Domino.NotesSession();
                                s.Initialize("");
                                // With ConvertMime off, Domino leaves MIME bodies as MIME, so
                                // GetMIMEEntity can return them; it is switched back on after the
                                // folder is written.
                                s.ConvertMime = false;
                                Domino.NotesDbDirectory dir = null;
                                Domino.NotesDatabase db = null;
                                Domino.NotesDocument doc = null;
                                Domino.NotesMIMEEntity mentity = null;
                                Domino.NotesView view = null;

                                dir = s.GetDbDirectory("");

                                db = dir.OpenDatabase(global_var.chk_folder[mbox_count, mbox_count], true);


                                bool skip_db = false;
                                // A database that has a ($VIMPeopleByLastName) view is treated as
                                // an address book and the whole entry is skipped.
                                foreach (NotesView v in db.Views)
                                {
                                    if (v.Name == "($VIMPeopleByLastName)") { skip_db = true; break; }

                                }
                                if (skip_db)
                                {
                                    // This continue, and the ones below, skip to the next selected
                                    // entry without creating an mbox file, though the output
                                    // directory has already been made.
                                    continue;
                                }
                                if (global_var.chk_folder[mbox_count, mbox_count + 1] == "Calendar") //check whether selected folder is calendar folder
                                {
                                    continue;
                                }
                                // The "All" folder is skipped only when all_cnvrt is
                                // "ALL_CONVERT"; otherwise it reaches the hidden-view branch
                                // below.
                                if (global_var.all_cnvrt == "ALL_CONVERT" && global_var.chk_folder[mbox_count, mbox_count + 1] == "All")
                                {
                                    continue;
                                }




                                // Built-in folders are read from their hidden views named "($" +
                                // folder + ")", for example "Inbox" opens "($Inbox)" and "Trash"
                                // opens "($Trash)"; any other folder name is opened as a view
                                // directly.
                                if (global_var.chk_folder[mbox_count, mbox_count + 1] == "Inbox" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Sent" || global_var.chk_folder[mbox_count, mbox_count + 1] == "JunkMail" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Drafts" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Rules" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Alarms" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Inbox-Categorized1" || global_var.chk_folder[mbox_count, mbox_count + 1] == "Trash" || global_var.chk_folder[mbox_count, mbox_count + 1] == "ToDo" || global_var.chk_folder[mbox_count, mbox_count + 1] == "All")
                                {
                                    view = db.GetView("($" + global_var.chk_folder[mbox_count, mbox_count + 1] + ")");
                                }
                                else
                                {
                                    view = db.GetView(global_var.chk_folder[mbox_count, mbox_count + 1]);
                                }

                                // GetView returns null when no view has that name, and such a
                                // folder is skipped.
                                if (view == null) //check whether folder has a view
                                {
                                    continue;
                                }
                                // Counters are reset per folder, so mail_count counts only this
                                // folder's messages and the trial cap below applies to each folder
                                // separately.
                                global_var.mail_count = 0;
                                global_var.total_count = 0;
                                global_var.total_count = view.EntryCount;
                                global_var.nsf_folder_name = global_var.chk_folder[mbox_count, mbox_count + 1];
                                if (global_var.nsf_mail_search != null)
                                {
                                    // The search text is wrapped in wildcards; FTSearch filters
                                    // the view to matching documents, so GetFirstDocument and
                                    // GetNextDocument then walk only the hits.
                                    Conversion.search_hits = view.FTSearch("*" + global_var.nsf_mail_search + "*", global_var.search_item);
                                }
                                doc = view.GetFirstDocument();
                                int msg_index = 0;
                                int last_found = 0;
                                // Finds the last backslash in the folder name (the final character
                                // is not examined) so only the leaf name becomes the file name:
                                // "Projects\2020" gives last_found 8, Remove leaves "\2020" and
                                // Replace yields "2020.mbox"; a name with no backslash keeps
                                // last_found 0 and is used whole.
                                string folder_name = global_var.chk_folder[mbox_count, mbox_count + 1];
                                for (int k = 0; k < folder_name.Length - 1; k++)
                                {
                                    if (folder_name[k].ToString().Contains(@"\"))
                                    {
                                        last_found = k;
                                    }
                                }
                                // FileMode.Create overwrites an existing mbox of the same name.
                                using (Stream stream = new FileStream(mbox_folder + folder_name.Remove(0, last_found).Replace(@"\", "") + ".mbox", FileMode.Create)) //creates output file with folder name
                                {
                                    using (MboxStorageWriter mbox = new MboxrdStorageWriter(stream, true))
                                    {
                                        while (doc != null) // check whether the mail document is there in selected nsf folder
                                        {
                                            try
                                            {
                                                if (global_var.stp == false)
                                                {
                                                    // While the pause flag is set, this loop keeps
                                                    // pumping Windows messages so the form stays
                                                    // responsive; it resumes only once something clears
                                                    // the flag.
                                                    while (global_var.pause)
                                                    {
                                                        Application.DoEvents();
                                                    }
                                                    // In the trial licence states, reaching 19 messages
                                                    // leaves only this folder's document loop; the file
                                                    // keeps what was written and the next folder starts
                                                    // again from zero.
                                                    if (global_var.lic == "ZGVtbw" || global_var.lic == "Expired") //to check whether the license is activated
                                                    {
                                                        if (global_var.mail_count >= 19)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    string sender = "";
                                                    string subject = "";
                                                    string emailto = "";
                                                    string email_body = "";
                                                    DateTime date = DateTime.Now;
                                                    // The reads run in order, so if one throws, for
                                                    // example a missing item making [0] fail, every
                                                    // field after it keeps its default; sender feeds the
                                                    // .msg file name and email_body the fallback body.
                                                    try
                                                    {

                                                        sender = doc.GetItemValue("from")[0];//gets sender of mail message
                                                        subject = doc.GetItemValue("subject")[0]; // gets Subject of mail message
                                                        emailto = doc.GetItemValue("sendto")[0]; //gets Receipient of mail message
                                                        email_body = doc.GetItemValue("body")[0]; //gets Body of mail message
                                                        date = doc.GetItemValue("PostedDate")[0]; // gets posted date of mail message
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    mentity = null;
                                                    try
                                                    {
                                                        // When the body is not stored as MIME there is no
                                                        // entity, and the HtmlBody step below falls back to
                                                        // the plain body text.
                                                        mentity = doc.GetMIMEEntity("Body");
                                                    }
                                                    catch
                                                    {
                                                    }

                                                    StringBuilder safe_sender = new StringBuilder();
                                                    // Keeps only letters, digits, '.', '_', ' ' and '-'
                                                    // so the sender can be part of a file name: "A.
                                                    // B/Dept@Host" becomes "A. BDeptHost", and with msg_index 0
                                                    // the file is "A. BDeptHost0.msg".
                                                    foreach (char c in sender)//changing sender mail id to printable form
                                                    {
                                                        if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') ||
                                                            (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ' || c == '-')
                                                            safe_sender.Append(c);
                                                    }
                                                    Aspose.Email.Mail.MailMessage mailMessage = new Aspose.Email.Mail.MailMessage();

                                                    // Each header is set in its own try so a missing
                                                    // item gives a default value instead of losing the
                                                    // whole message.
                                                    try
                                                    {
                                                        mailMessage.To = doc.GetItemValue("sendto")[0]; //adds receipient of mail to mime message
                                                    }
                                                    catch
                                                    {
                                                        mailMessage.To = "contact@email.com ";
                                                    }

                                                    try
                                                    {
                                                        mailMessage.From = doc.GetItemValue("from")[0]; //adds sender of mail to mime message
                                                    }
                                                    catch
                                                    {
                                                        mailMessage.From = "Contact@email.com";
                                                    }
                                                    try
                                                    {
                                                        mailMessage.Date = doc.GetItemValue("PostedDate")[0]; //adds posted date of mail to mime message
                                                    }
                                                    catch
                                                    {
                                                        mailMessage.Date = DateTime.Now;
                                                    }
                                                    try
                                                    {
                                                        mailMessage.Subject = doc.GetItemValue("subject")[0]; //adds subject of mail to mime message
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    mailMessage.IsDraft = false;
                                                    try
                                                    {
                                                        mailMessage.HtmlBody = mentity.ContentAsText.ToString(); //adds body of mail to mime message
                                                    }
                                                    catch
                                                    {
                                                        // Without a MIME body the plain text is used with
                                                        // line breaks turned into HTML breaks, so "a\nb"
                                                        // becomes "a<br>b".
                                                        mailMessage.HtmlBody = email_body.Replace("\n", "<br>");
                                                    }



                                                    // Only documents that report embedded objects and
                                                    // have a $File item are scanned; for each attachment
                                                    // item the first value is the attachment's file
                                                    // name.
                                                    if (doc.HasEmbedded && doc.HasItem("$File"))
                                                        foreach (NotesItem item in doc.Items)
                                                        {
                                                            if (IT_TYPE.ATTACHMENT == item.type)
                                                            {
                                                                string fileName = ((dynamic[])item.Values)[0].ToString();
                                                                try
                                                                {
                                                                    string extractPath = Path.Combine(attach_temp_path, Path.GetFileName(fileName));
                                                                    doc.GetAttachment(fileName).ExtractFile(extractPath);
                                                                    // An attachment that fails to extract or attach is
                                                                    // silently left out while the message itself is
                                                                    // still exported.
                                                                    mailMessage.Attachments.Add(new Aspose.Email.Mail.Attachment(extractPath));
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }


                                                        }

                                                    // The message is saved as .msg and read back as a
                                                    // MapiMessage; the interpreter chosen by its message
                                                    // class turns it into the MailMessage that the mbox
                                                    // writer receives.
                                                    mailMessage.Save(msg_temp_path + safe_sender.ToString() + msg_index + ".msg", SaveOptions.DefaultMsg); //saving messages which were successfully converted for export as MBOX

                                                    MapiMessage mapi;

                                                    MailMessageInterpretor mailinterpretor;

                                                    MailMessage mailMsg;

                                                    mapi = MapiMessage.FromFile(msg_temp_path + safe_sender.ToString() + msg_index + ".msg");

                                                    mailinterpretor = MailMessageInterpretorFactory.Instance.GetIntepretor(mapi.MessageClass);

                                                    mailMsg = mailinterpretor.Interpret(mapi);

                                                    mbox.WriteMessage(mailMsg);
                                                    File.Delete(msg_temp_path + safe_sender.ToString() + msg_index + ".msg");
                                                    // The attachments extracted for this message are
                                                    // released and deleted once it is written.
                                                    mailMessage.Dispose();
                                                    foreach (string extracted in Directory.GetFiles(attach_temp_path))
                                                        File.Delete(extracted);

                                                    // mail_count only rises after the message is
                                                    // written, so failed documents do not count toward
                                                    // the trial cap.
                                                    global_var.mail_count++;

                                                    // msg_index makes each .msg name unique within the folder
                                                    // even when several messages share a sender.
                                                    msg_index++;
                                                    // Advancing here and in the catch below means a
                                                    // document that throws anywhere in its conversion is
                                                    // skipped rather than retried forever.
                                                    doc = view.GetNextDocument(doc);
                                                    safe_sender.Clear();
                                                }
                                                else
                                                {
                                                    // A stop request ends this folder's document loop;
                                                    // the outer check then ends the folder loop.
                                                    break;
                                                }
                                            }
                                            catch
                                            {
                                                doc = view.GetNextDocument(doc);
                                            }

                                        }
                                    }
                                    // The stream is flushed after the writer's using block ends
                                    // and before its own using block closes it.
                                    stream.Flush();
                                }
                                // Restores the session's ConvertMime setting once the folder has
                                // been written.
                                s.ConvertMime = true;

                           
                        }
                        catch (Exception ex)
                        {
                            // Any failure while opening or exporting a folder is shown, then the
                            // export moves on to the next selected entry.
                            show_error(ex.Message);
                            continue;
                        }

                    }
                    MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Shared counters and frmclose are reset once all entries are done, after the
                    // message box is dismissed.
                    global_var.mail_count = 0;
                    global_var.total_count = 0;
                    global_var.frmclose = false;
                }
            }
        }
    }
}
