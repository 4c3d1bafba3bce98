/*
 * Reloads the message list of the selected mail folder when the filter box is left empty, and
 * gives the toolbar buttons their hover look. The reload opens the database at
 * global_var.nsf_file_path and walks the folder's view one document at a time. For each message it
 * extracts any attachments into tempPath, writes the body to an HTML file under tempPath's NSF
 * subfolder named from the cleaned subject, and adds a list row. The fields sb, from, subject,
 * date and pAttachment are shared state reused across iterations, so sb and flag are reset at the
 * end of each pass.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Domino;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NReco.PdfGenerator;
using System.Runtime.InteropServices;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private void textBox4_Leave(object sender, EventArgs e)
        {
            // With exactly one row listed, leaving the box only restores the placeholder text and
            // the list is not reloaded; a non-empty filter text in any other case leaves both the
            // box and the list untouched.
            if (listView1.Items.Count == 1)
            {
                textBox4.Text = "<Filter>";
            }
            else if (textBox4.Text.Length == 0)
            {
                textBox4.Text = "<Filter>";

                //Initializing variable.
                bool flag = false;
                // Numbers only the rows that have attachments, so messages without, with, with
                // give first-column texts "", "1", "2".
                int count = 1;
                NotesSession session = new NotesSession();
                session.Initialize("");
                // Turned off so MIME bodies stay available through GetMIMEEntity during the loop;
                // it is set back to true after each branch's loop ends.
                session.ConvertMime = false;
                NotesDbDirectory dir = null;
                NotesDatabase db = null;
                NotesDocument doc = null;
                NotesMIMEEntity mime = null;

                dir = session.GetDbDirectory("");
                db = dir.OpenDatabase(global_var.nsf_file_path, true);

                // Stores the trimmed folder selection in shared state before any early exit, so it
                // is set even when the prompt below is shown.
                global_var.mail_folder = global_var.email_folder_split.Trim();

                //Preview ListView Clear
                listView1.Items.Clear();

                // A selection equal to nsf_path or the literal "Folders" is refused with a prompt,
                // leaving the list empty because it was cleared above.
                if (global_var.email_folder_split.Trim() == global_var.nsf_path || global_var.email_folder_split.Trim() == "Folders")
                {
                    MessageBox.Show("Select The Mail Folder");
                }
                else
                {
                    // These four names are read through their hidden system views, while any other
                    // name is opened as a view directly in the else branch.
                    if (global_var.email_folder_split.Trim() == "Inbox" || global_var.email_folder_split.Trim() == "Sent" ||
                        global_var.email_folder_split.Trim() == "JunkMail" || global_var.email_folder_split.Trim() == "Drafts")
                    {
                        // For example, a selection of "Inbox" opens the view "($Inbox)".
                        NotesView view = db.GetView("($" + global_var.email_folder_split.Trim() + ")");

                        doc = view.GetFirstDocument();

                        int id = 0;

                        while (doc != null)
                        {


                            // Attachments are looked for only when the document reports embedded
                            // objects and carries a $File item; both checks must pass.
                            if (doc.HasEmbedded && doc.HasItem("$File"))
                            {
                                foreach (NotesItem item in (object[])doc.Items)
                                {
                                    if (IT_TYPE.ATTACHMENT == item.type)
                                    {
                                        // The first value of an attachment item is used as the
                                        // attachment's stored file name.
                                        pAttachment = ((object[])item.Values)[0].ToString();

                                        try
                                        {
                                            // Path.GetFileName drops any directory part of the
                                            // stored name, so the file lands directly in tempPath
                                            // behind the fixed prefix, numbered "(n)" when that
                                            // name is already there. An extraction failure is
                                            // shown, and the loop goes on.
                                            doc.GetAttachment(pAttachment).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(pAttachment)));
                                            flag = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }

                            //Incrementing Variable.
                            id++;

                            from = doc.GetItemValue("from")[0];
                            subject = doc.GetItemValue("subject")[0];
                                    // Builds the output file name in sb by keeping only ASCII
                                    // letters, digits, dot, underscore, space and hyphen; for
                                    // example, "Re: Q3 report!" becomes "Re Q3 report". A name
                                    // already written gets "(n)", and the row keeps the name.
                                    foreach (char c in subject)
                                    {
                                        if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' ||
                                            c == '.' || c == '_' || c == ' ' || c == '-')
                                        {
                                            sb.Append(c);
                                        }
                                    }
                                    sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                            string sendto = doc.GetItemValue("sendto")[0];

                            // PostedDate is read inside try so a message without it does not
                            // end the loop; such a row shows the empty date (DateTime.MinValue).
                            date = DateTime.MinValue;
                            try
                            {
                                date = doc.GetItemValue("PostedDate")[0];
                            }
                            catch
                            {

                            }

                            //Export NSF Files
                            try
                            {

                                // The MIME entity of Body is read first (a multipart one through
                                // its HTML or text part); when it is missing or unreadable, the
                                // catch writes the plain text of the body item instead.
                                mime = BodyPart(doc.GetMIMEEntity("Body"));
                                String body = mime.ContentAsText.ToString();

                                // sb was numbered above, so a message whose cleaned subject
                                // matches an earlier one's gets its own HTML file.
                                System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                            }
                            catch
                            {
                                string body = doc.GetItemValue("body")[0];

                                System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                            }


                            //Listview Show.
                            if (flag == true)
                            {
                                // Rows for messages with attachments carry the running count and
                                // image 0. Both row kinds use the same column order: number, an
                                // empty column, recipients, sender, subject and date.
                                ListViewItem item = new ListViewItem(count.ToString());

                                //Item - 2
                                item.SubItems.Add("");
                                item.SubItems.Add(sendto);

                                //Item - 4
                                item.SubItems.Add(from);

                                //Item - 5
                                item.SubItems.Add(subject);

                                //Item - 6
                                item.SubItems.Add(date.ToString());
                                item.Tag = sb.ToString();

                                //Add Image Index
                                item.ImageIndex = 0;

                                //Add item in the list view
                                listView1.Items.Add(item);

                                count++;
                            }
                            else
                            {
                                // Rows without attachments have empty first-column text and no
                                // image index.
                                ListViewItem item = new ListViewItem();

                                //Item - 2
                                item.SubItems.Add("");
                                item.SubItems.Add(sendto);

                                //Item - 4
                                item.SubItems.Add(from);

                                //Item - 5
                                item.SubItems.Add(subject);

                                //Item - 6
                                item.SubItems.Add(date.ToString());
                                item.Tag = sb.ToString();

                                //Add item in the list view
                                listView1.Items.Add(item);
                            }

                            // Both resets are needed per message; without them the next message
                            // would inherit the attachment mark and its file name would be
                            // appended to this one.
                            flag = false;
                            sb.Clear();
                            doc = view.GetNextDocument(doc);
                        }
                        // Restores the session's MIME conversion setting once all documents have
                        // been read.
                        session.ConvertMime = true;
                    }
                    else
                    {
                        // Any name outside the four system folders is tried as a view name.
                        NotesView view = null;

                        // If the view cannot be opened, the catch shows the error and leaves doc
                        // null, so the loop below is skipped and the list stays empty.
                        try
                        {
                            view = db.GetView(global_var.email_folder_split.Trim());
                            doc = view.GetFirstDocument();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        int id = 0;

                        while (doc != null)
                        {
                            //Incrementing Variable.
                            id++;

                            // Sender and subject are read before attachments here, the reverse of
                            // the branch above; the row contents come out the same.
                            from = doc.GetItemValue("from")[0];
                            subject = doc.GetItemValue("subject")[0];
                                    foreach (char c in subject)
                                    {
                                        if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' ||
                                            c == '.' || c == '_' || c == ' ' || c == '-')
                                        {
                                            sb.Append(c);
                                        }
                                    }
                                    sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                            if (doc.HasEmbedded && doc.HasItem("$File"))
                            {
                                foreach (NotesItem item in (object[])doc.Items)
                                {
                                    if (IT_TYPE.ATTACHMENT == item.type)
                                    {
                                        // Unlike the branch above, the attachment name is kept in
                                        // a local variable rather than in the shared pAttachment
                                        // field.
                                        string attachmentName = ((object[])item.Values)[0].ToString();

                                        try
                                        {
                                            // Extracts to the same prefixed tempPath location as
                                            // the system-folder branch, and shows failures in the
                                            // same way.
                                            doc.GetAttachment(attachmentName).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(attachmentName)));
                                            flag = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message);
                                        }
                                    }
                                }
                            }

                            string sendto = doc.GetItemValue("sendto")[0];

                            date = DateTime.MinValue;
                            try
                            {
                                date = doc.GetItemValue("PostedDate")[0];
                            }
                            catch
                            {

                            }

                            //Export NSF Files
                            try
                            {

                                mime = BodyPart(doc.GetMIMEEntity("Body"));
                                String body = mime.ContentAsText.ToString();

                                // Uses the same HTML export as above, with the MIME body first and
                                // the plain body item as fallback, in the folder named after the
                                // selection.
                                System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                            }
                            catch
                            {
                                string body = doc.GetItemValue("body")[0];

                                System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                            }

                            // Moves to the next document before the row is added; this is harmless
                            // because sendto, from, subject and date were already read from the
                            // current one.
                            doc = view.GetNextDocument(doc);


                            //Listview Show.
                            if (flag == true)
                            {
                                // Uses the same row layout as the system-folder branch: the count
                                // and image 0 only when an attachment was found.
                                ListViewItem item = new ListViewItem(count.ToString());

                                //Item - 2
                                item.SubItems.Add("");
                                item.SubItems.Add(sendto);

                                //Item - 4
                                item.SubItems.Add(from);

                                //Item - 5
                                item.SubItems.Add(subject);

                                //Item - 6
                                item.SubItems.Add(date.ToString());
                                item.Tag = sb.ToString();

                                //Add Image Index
                                item.ImageIndex = 0;

                                //Add item in the list view
                                listView1.Items.Add(item);

                                count++;
                            }
                            else
                            {
                                ListViewItem item = new ListViewItem();

                                //Item - 2
                                item.SubItems.Add("");
                                item.SubItems.Add(sendto);

                                //Item - 4
                                item.SubItems.Add(from);

                                //Item - 5
                                item.SubItems.Add(subject);

                                //Item - 6
                                item.SubItems.Add(date.ToString());
                                item.Tag = sb.ToString();

                                //Add item in the list view
                                listView1.Items.Add(item);
                            }

                            // Clears the attachment mark and the file-name buffer so the next
                            // message starts fresh.
                            flag = false;
                            sb.Clear();
                        }
                        // Turns MIME conversion back on after the custom view has been walked.
                        session.ConvertMime = true;
                    }
                }
            }
        }

        private void button6_MouseHover(object sender, EventArgs e)
        {
            // Hovering swaps in a darker orange and the alternate icon; the matching leave handler
            // restores the brighter orange and the plain icon.
            button6.BackColor = Color.FromArgb(229, 108, 0);
            button6.Image = NSF_Export.Properties.Resources.add_files1;
        }

        private void button6_MouseLeave(object sender, EventArgs e)
        {
            // Restores the base colour 255,128,0 shared by all four buttons.
            button6.BackColor = Color.FromArgb(255, 128, 0);
            button6.Image = NSF_Export.Properties.Resources.add_files;
        }

        private void button7_MouseHover(object sender, EventArgs e)
        {
            // Folder button hover uses the same darker orange as the file button.
            button7.BackColor = Color.FromArgb(229, 108, 0);
            button7.Image = NSF_Export.Properties.Resources.add_folder1;
        }

        private void button7_MouseLeave(object sender, EventArgs e)
        {
            button7.BackColor = Color.FromArgb(255, 128, 0);
            button7.Image = NSF_Export.Properties.Resources.add_folder;
        }

        private void button4_MouseHover(object sender, EventArgs e)
        {
            // The export button uses the same hover pairing, with the export1 icon as the
            // alternate.
            button4.BackColor = Color.FromArgb(229, 108, 0);
            button4.Image = NSF_Export.Properties.Resources.export1;
        }

        private void button4_MouseLeave(object sender, EventArgs e)
        {
            button4.BackColor = Color.FromArgb(255, 128, 0);
            button4.Image = NSF_Export.Properties.Resources.export;
        }

        private void button3_MouseHover(object sender, EventArgs e)
        {
            // The help button follows the same pattern; each button needs both handlers, or it
            // keeps its hover look after the pointer leaves.
            button3.BackColor = Color.FromArgb(229, 108, 0);
            button3.Image = NSF_Export.Properties.Resources.help1;
        }

        private void button3_MouseLeave(object sender, EventArgs e)
        {
            // Returns the help button to the shared base colour and its default icon.
            button3.BackColor = Color.FromArgb(255, 128, 0);
            button3.Image = NSF_Export.Properties.Resources.help;
        }
    }
}
