/*
 * Lists the messages of one folder of a mail database in the list view and exports each message's
 * body and attachments to disk as it goes. Everything runs inside the filter box's Leave handler:
 * it opens a Domino session and the database at global_var.nsf_file_path, then walks the documents
 * of the chosen folder's view. For each document it extracts attachments, builds a file name from
 * the subject, writes the body as an .html file under tempPath, and adds a row to listView1. The
 * selected folder name in global_var.email_folder_split and form fields such as sb, from, subject,
 * date and tempPath are shared across all iterations.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Domino;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// When the filter box loses focus, puts back the "&lt;Filter&gt;" placeholder and, if the
        /// box was left empty, reloads the current folder into the list.
        /// </summary>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            // Leave
            if (listView1.Items.Count == 1)
            {
                textBox2.Text = "<Filter>";
            }
            else
            {

                // A reload happens only when the filter text is empty, so leaving typed filter
                // text in the box leaves the list as it is.
                if (textBox2.Text.Length == 0)
                {
                    textBox2.Text = "<Filter>";

                    // hasAttachment is reset after every message, and srno numbers only the rows
                    // that have attachments.
                    bool hasAttachment = false;
                    int srno = 1;
                    NotesSession session = new NotesSession();
                    session.Initialize("");
                    // With MIME conversion off, MIME bodies stay as MIME so GetMIMEEntity can read
                    // them below; it is switched back on after the loop.
                    session.ConvertMime = false;
                    NotesDbDirectory dir;
                    NotesDatabase db = null;
                    NotesDocument doc = null;
                    NotesMIMEEntity mime;

                    dir = session.GetDbDirectory("");
                    db = dir.OpenDatabase(global_var.nsf_file_path, true);

                    global_var.mail_folder = global_var.email_folder_split.Trim();

                    // The list is cleared before the folder check, so choosing an invalid node
                    // still leaves an empty list.
                    listView1.Items.Clear();


                    // The database root or the "Folders" node is not a mail folder, so the user is
                    // asked to pick one and nothing is read.
                    if (global_var.email_folder_split.Trim() == global_var.nsf_path || global_var.email_folder_split.Trim() == "Folders")
                    {
                        MessageBox.Show("Select The Mail Folder");
                    }
                    else
                    {
                        // These standard folders are opened through their hidden views, for
                        // example "Inbox" becomes "($Inbox)"; any other name goes to the
                        // custom-view branch.
                        if (global_var.email_folder_split.Trim() == "Inbox" || global_var.email_folder_split.Trim() == "Sent" || global_var.email_folder_split.Trim() == "JunkMail" || global_var.email_folder_split.Trim() == "Drafts")
                        {
                            NotesView view = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                            doc = view.GetFirstDocument();
                            int doccount = 0;
                            while (doc != null)
                            {

                                // Only documents that report embedded objects and carry a $File
                                // item are scanned for attachments.
                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                {
                                    foreach (NotesItem item in (object[])doc.Items)
                                    {
                                        if (IT_TYPE.ATTACHMENT == item.type)
                                        {
                                            // The first value of an attachment item is its file
                                            // name, kept in pAttachment.
                                            pAttachment = ((object[])(item.Values))[0].ToString();
                                            try
                                            {
                                                // Path.GetFileName drops any directory part, and the
                                                // file is written straight into tempPath behind a
                                                // fixed prefix, numbered "(n)" when another message's
                                                // attachment of that name is already there. An
                                                // extraction error is shown; only an extracted
                                                // attachment marks the row as having one.
                                                doc.GetAttachment(pAttachment).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(pAttachment)));
                                                hasAttachment = true;
                                            }
                                            catch (Exception ex) { MessageBox.Show(ex.Message); }
                                        }
                                    }
                                }

                                doccount++;

                                from = doc.GetItemValue("from")[0];

                                subject = doc.GetItemValue("subject")[0];

                                // Only ASCII letters, digits, '.', '_', ' ' and '-' are kept for
                                // the file name; for example "Re: Q3/Plan!" becomes "Re Q3Plan".
                                // An empty subject gives ".html". A name already written (an
                                // earlier message with the same cleaned subject) gets "(n)", and
                                // the row keeps the name for the preview.
                                foreach (char c in subject)
                                {
                                    if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ' || c == '-')
                                        sb.Append(c);
                                }
                                sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                String sendto = doc.GetItemValue("sendto")[0];


                                // If PostedDate cannot be read, the row shows the empty date
                                // (DateTime.MinValue), not the previous message's.
                                date = DateTime.MinValue;
                                try
                                {
                                    date = doc.GetItemValue("PostedDate")[0];
                                }
                                catch { }

                                try
                                {
                                    //HTML
                                    // A multipart Body is read from its HTML (or text) part.
                                    mime = BodyPart(doc.GetMIMEEntity("Body"));
                                    // If the Body has no MIME entity, this line throws and the
                                    // catch writes the plain text of the body item instead.
                                    string content = mime.ContentAsText.ToString();
                                    // The target is tempPath + "NSF\<folder>\<name>.html", for
                                    // example "NSF\Inbox\Re Q3Plan.html". WriteAllText does not
                                    // create folders, so that directory must already exist.
                                    System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", content);
                                }
                                catch
                                {
                                    //Rich
                                    String text = doc.GetItemValue("body")[0];
                                    System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", text);
                                }
                                // Rows with attachments get the running number and image 0; the
                                // others get an empty first column. For messages A (attachment), B
                                // (none) and C (attachment) the numbers are "1", "", "2".
                                if (hasAttachment)
                                {
                                    ListViewItem item1 = new ListViewItem(srno.ToString());
                                    item1.SubItems.Add("");
                                    item1.SubItems.Add(sendto);
                                    item1.SubItems.Add(from);
                                    item1.SubItems.Add(subject);
                                    item1.SubItems.Add(date.ToString());
                                    item1.Tag = sb.ToString();
                                    item1.ImageIndex = 0;
                                    listView1.Items.Add(item1);
                                    srno++;
                                }
                                else
                                {
                                    ListViewItem item2 = new ListViewItem();
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendto);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    listView1.Items.Add(item2);
                                }
                                // sb must be cleared here, or the next message's file name would
                                // start with this one's subject.
                                hasAttachment = false;
                                sb.Clear();

                                doc = view.GetNextDocument(doc);
                            }
                            // Turns MIME conversion back on, but only after the loop has finished
                            // normally.
                            session.ConvertMime = true;
                        }
                        else
                        {
                            //Custom View
                            NotesView View = null;
                            // If the view cannot be opened, the error is shown and doc stays
                            // null, so the loop below does not run and the list stays empty.
                            try
                            {

                                View = db.GetView(global_var.email_folder_split.Trim());
                                doc = View.GetFirstDocument();
                            }
                            catch (Exception ex) { MessageBox.Show(ex.Message); }
                            int doccount = 0;
                            while (doc != null)
                            {
                                doccount++;

                                from = doc.GetItemValue("from")[0];

                                subject = doc.GetItemValue("subject")[0];


                                foreach (char c in subject)
                                {
                                    if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ' || c == '-')
                                        sb.Append(c);
                                }
                                sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                // Same attachment extraction as in the standard-folder branch, but
                                // it runs after the subject has been read.
                                if (doc.HasEmbedded && doc.HasItem("$File"))
                                {
                                    foreach (NotesItem item in (object[])doc.Items)
                                    {
                                        if (IT_TYPE.ATTACHMENT == item.type)
                                        {
                                            String attachmentName = ((object[])(item.Values))[0].ToString();
                                            try
                                            {
                                                doc.GetAttachment(attachmentName).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(attachmentName)));
                                                hasAttachment = true;
                                            }
                                            catch (Exception ex) { MessageBox.Show(ex.Message); }
                                        }
                                    }
                                }

                                // Only the first recipient value from sendto is shown.
                                String sendto = doc.GetItemValue("sendto")[0];


                                date = DateTime.MinValue;
                                try
                                {
                                    date = doc.GetItemValue("PostedDate")[0];
                                }
                                catch { }

                                try
                                {
                                    //HTML
                                    mime = BodyPart(doc.GetMIMEEntity("Body"));
                                    string content = mime.ContentAsText.ToString();
                                    System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", content);
                                }
                                catch
                                {
                                    //Rich
                                    String text = doc.GetItemValue("body")[0];
                                    System.IO.File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", text);
                                }

                                // The view moves to the next document before the row is added.
                                // This is safe because the values the row needs are already in
                                // locals and fields.
                                doc = View.GetNextDocument(doc);

                                if (hasAttachment)
                                {
                                    ListViewItem item1 = new ListViewItem(srno.ToString());
                                    item1.SubItems.Add("");
                                    item1.SubItems.Add(sendto);
                                    item1.SubItems.Add(from);
                                    item1.SubItems.Add(subject);
                                    item1.SubItems.Add(date.ToString());
                                    item1.Tag = sb.ToString();
                                    item1.ImageIndex = 0;
                                    listView1.Items.Add(item1);
                                    srno++;
                                }
                                else
                                {
                                    ListViewItem item2 = new ListViewItem();
                                    item2.SubItems.Add("");
                                    item2.SubItems.Add(sendto);
                                    item2.SubItems.Add(from);
                                    item2.SubItems.Add(subject);
                                    item2.SubItems.Add(date.ToString());
                                    item2.Tag = sb.ToString();
                                    listView1.Items.Add(item2);
                                }
                                hasAttachment = false;
                                sb.Clear();
                            }
                            // Turns MIME conversion back on for the session after the custom view
                            // has been processed.
                            session.ConvertMime = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The entity that holds the message text: a multipart body (for example HTML with a text
        /// alternative, or a mail with attachments) keeps its text in its parts, so its text/html
        /// part is taken, else its first text part; any other entity is the text itself.
        /// </summary>
        private static NotesMIMEEntity BodyPart(NotesMIMEEntity entity)
        {
            if (entity == null || entity.ContentType != "multipart")
                return entity;
            NotesMIMEEntity text = null;
            for (NotesMIMEEntity child = entity.GetFirstChildEntity(); child != null; child = child.GetNextSibling())
            {
                NotesMIMEEntity part = BodyPart(child);
                if (part.ContentType == "text" && part.ContentSubType == "html")
                    return part;
                if (text == null && part.ContentType == "text")
                    text = part;
            }
            return text ?? entity;
        }

        /// <summary>
        /// The exports' numbering for a file name already taken: "" when path is free, else "(n)"
        /// for the first n for which path with "(n)" before its extension is free.
        /// </summary>
        internal static string Numbered(string path)
        {
            if (!File.Exists(path))
                return "";
            string ext = Path.GetExtension(path), stem = path.Substring(0, path.Length - ext.Length);
            int file_count = 1;
            while (File.Exists(stem + "(" + file_count + ")" + ext))
                ++file_count;
            return "(" + file_count + ")";
        }

        /// <summary>path, numbered with "(n)" before its extension when a file of that name is already there.</summary>
        private static string FreePath(string path)
        {
            return path.Insert(path.Length - Path.GetExtension(path).Length, Numbered(path));
        }
    }
}
