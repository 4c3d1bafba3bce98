/*
 * Lists the messages of the chosen mail folder in listView1 when the filter box loses focus and is
 * empty, and saves each message as it goes. It opens the database at global_var.nsf_file_path
 * through a Domino session. It walks the folder's view document by document, extracting
 * attachments into tempPath and writing each body to an HTML file named after the subject. It then
 * adds one list row per message. The from, subject, date, pAttachment and sb fields are shared
 * across iterations, so each message overwrites what the previous one left there.
 */
using Aspose.Email.Mail;
using System;
using System.Windows.Forms;
using System.Runtime;
using System.IO;
using Domino;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Restores the "&lt;Filter&gt;" placeholder on leave. A full reload runs only when the
        /// list does not hold exactly one item and the box is empty; typed filter text leaves the
        /// list untouched.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            if (listView1.Items.Count == 1)
            {
                textBox1.Text = "<Filter>";
            }
            else
                if (textBox1.Text.Length == 0)
                {
                    textBox1.Text = "<Filter>";
                    bool attachment_check = false;
                    int i = 1;

                    // Turning ConvertMime off keeps MIME bodies as MIME, so GetMIMEEntity("Body")
                    // can return the raw part instead of a converted rich-text item; it is turned
                    // back on after each folder loop.
                    NotesSession session = new NotesSession();
                    session.Initialize("");
                    session.ConvertMime = false;
                    NotesDbDirectory db_directory = null;
                    NotesDatabase db = null;
                    NotesDocument doc = null;
                    NotesMIMEEntity body_entity = null;

                    db_directory = session.GetDbDirectory("");
                    // The second argument is true, so the file path is opened as given from the
                    // directory obtained above.
                    db = db_directory.OpenDatabase(global_var.nsf_file_path, true);
                    global_var.mail_folder = global_var.email_folder_split.Trim();


                    listView1.Items.Clear();

                    // The database root or the "Folders" node is not a mail folder, so nothing is
                    // listed beyond the cleared list and a prompt.
                    if (global_var.email_folder_split.Trim() == global_var.nsf_path || global_var.email_folder_split.Trim() == "Folders")
                    {
                        MessageBox.Show("Select The Mail Folder");
                    }
                    else
                    {
                        // The four standard folders are reached through their hidden views, so
                        // "Inbox" opens the view "($Inbox)"; any other name is opened as a view of
                        // that exact name in the else branch.
                        if (global_var.email_folder_split.Trim() == "Inbox" || global_var.email_folder_split.Trim() == "Sent" || global_var.email_folder_split.Trim() == "JunkMail" || global_var.email_folder_split.Trim() == "Drafts")
                        {
                            NotesView view = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                            doc = view.GetFirstDocument();

                            int count = 0;

                            while (doc != null)
                            {
                                // Only documents with embedded objects and a $File item are
                                // scanned, and any ATTACHMENT item extracted flags the row for the
                                // attachment icon.
                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                {
                                    foreach (NotesItem notesItem in (object[])doc.Items)
                                    {
                                        if (Domino.IT_TYPE.ATTACHMENT == notesItem.type)
                                        {
                                            // The first value of an attachment item is taken as
                                            // the file name; Path.GetFileName drops any folder
                                            // part. An extraction error is shown, and a name
                                            // already in tempPath is numbered "(n)".
                                            pAttachment = ((object[])notesItem.Values)[0].ToString();
                                            try
                                            {
                                                doc.GetAttachment(pAttachment).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(pAttachment)));
                                                attachment_check = true;
                                            }
                                            catch (Exception ex)
                                            { MessageBox.Show(ex.Message); }
                                        }
                                    }
                                }
                                count++;

                                this.from = doc.GetItemValue("from")[0];

                                this.subject = doc.GetItemValue("subject")[0];
                                string input = subject.ToString();

                                // Keeps only ASCII letters, digits, '-', '.', '_' and space so the
                                // subject can serve as a file name, e.g. "Re: Q3/Report!" becomes
                                // "Re Q3Report"; a name already written gets "(n)", and the row
                                // keeps the name. sb must be empty here, which the Clear at the
                                // end of each pass ensures.
                                foreach (char myChar in input)
                                    if ((myChar >= '0' && myChar <= '9')
                                        || (myChar >= 'A' && myChar <= 'Z')
                                        || (myChar >= 'a' && myChar <= 'z')
                                        || myChar == '-' || myChar == '.' || myChar == '_' || myChar == ' ')
                                        sb.Append(myChar);
                                sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                string sendTo = doc.GetItemValue("sendto")[0];

                                // If PostedDate cannot be read (for example on an unsent draft),
                                // the row shows the empty date (DateTime.MinValue).
                                this.date = DateTime.MinValue;
                                try
                                {
                                    this.date = doc.GetItemValue("PostedDate")[0];
                                }
                                catch
                                { }
                                try
                                {

                                    // Tries the MIME body first (a multipart one through its HTML or
                                    // text part) and falls back to the plain "body" item; if both
                                    // reads fail, no file is written.
                                    body_entity = BodyPart(doc.GetMIMEEntity("Body"));
                                    string body = body_entity.ContentAsText.ToString();
                                    File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }
                                catch
                                {
                                    try
                                    {
                                        string body = doc.GetItemValue("body")[0];
                                        File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Only rows with attachments get a running number and image 0. For
                                // messages A (attachment), B (none) and C (attachment), the first
                                // column reads "1", "" and "2".
                                if (attachment_check == true)
                                {
                                    // Column order is number, an empty column, recipient, sender,
                                    // subject and date, matching the else branch and the second
                                    // loop below.
                                    ListViewItem item2 = new ListViewItem(i.ToString());
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendTo);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    item2.ImageIndex = 0;
                                    listView1.Items.Add(item2);
                                    i++;
                                }
                                else
                                {
                                    ListViewItem item2 = new ListViewItem();
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendTo);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    listView1.Items.Add(item2);
                                }
                                // Resetting the flag and sb per message stops one message's
                                // attachment mark or subject text from leaking into the next.
                                attachment_check = false;
                                sb.Clear();
                                doc = view.GetNextDocument(doc);
                            }
                            // Restores MIME conversion on the shared session once the view has
                            // been fully walked.
                            session.ConvertMime = true;
                        }
                        else
                        {
                            NotesView view = null;
                            try
                            {
                                // If the view cannot be opened, the error is shown and doc stays
                                // null, so the loop below is skipped and the list stays empty.
                                view = db.GetView(global_var.email_folder_split.Trim());
                                doc = view.GetFirstDocument();
                            }
                            catch (Exception ex)
                            { MessageBox.Show(ex.Message); }
                            int count = 0;

                            while (doc != null)
                            {
                                count++;

                                this.from = doc.GetItemValue("from")[0];

                                this.subject = doc.GetItemValue("subject")[0];
                                string input = subject.ToString();

                                foreach (char myChar in input)
                                    if ((myChar >= '0' && myChar <= '9')
                                        || (myChar >= 'A' && myChar <= 'Z')
                                        || (myChar >= 'a' && myChar <= 'z')
                                        || myChar == '-' || myChar == '.' || myChar == '_' || myChar == ' ')
                                        sb.Append(myChar);
                                sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                // Same attachment scan as for the standard folders, but the name
                                // is kept in a local rather than the pAttachment field.
                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                {
                                    foreach (NotesItem notesItem in (object[])doc.Items)
                                    {
                                        if (Domino.IT_TYPE.ATTACHMENT == notesItem.type)
                                        {
                                            string attachmentName = ((object[])notesItem.Values)[0].ToString();
                                            try
                                            {
                                                doc.GetAttachment(attachmentName).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(attachmentName)));
                                                attachment_check = true;
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(ex.Message);
                                            }
                                        }
                                    }
                                }
                                string sendTo = doc.GetItemValue("sendto")[0];

                                this.date = DateTime.MinValue;
                                try
                                {
                                    this.date = doc.GetItemValue("PostedDate")[0];
                                }
                                catch
                                {
                                    
                                }
                                try
                                {

                                    body_entity = BodyPart(doc.GetMIMEEntity("Body"));
                                    string body = body_entity.ContentAsText.ToString();
                                    File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }
                                catch
                                {
                                    try
                                    {
                                        string body = doc.GetItemValue("body")[0];
                                        File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                    }
                                    catch
                                    {
                                    }

                                }
                                // Advancing before the row is built is harmless because every
                                // value the row needs has already been read into locals and
                                // fields.
                                doc = view.GetNextDocument(doc);
                                if (attachment_check == true)
                                {
                                    ListViewItem item2 = new ListViewItem(i.ToString());
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendTo);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    item2.ImageIndex = 0;
                                    listView1.Items.Add(item2);
                                    i++;
                                }
                                else
                                {
                                    ListViewItem item2 = new ListViewItem();
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendTo);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    listView1.Items.Add(item2);
                                }
                                // Same per-message reset as in the standard-folder loop.
                                attachment_check = false;
                                sb.Clear();
                            }
                            // Restores MIME conversion for later use of the session.
                            session.ConvertMime = true;
                        }
                    }
                }
        }
    }
}
