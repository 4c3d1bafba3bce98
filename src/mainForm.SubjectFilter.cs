/*
 * Reloads the selected Notes mail folder into the message list when the filter box loses focus
 * while empty, and swaps the colour and image of the orange buttons on mouse hover. The reload
 * opens a Domino session and database, then walks the folder's view one document at a time. For
 * each document it extracts attachments to the temp folder, writes the body as an HTML file named
 * from the cleaned subject, and adds a list row. Form-level fields such as tempPath, sb, from,
 * subject and date are shared across all iterations. The global_var values for the database path
 * and folder must already be set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Domino;
using System.Runtime.InteropServices;
using NReco.PdfGenerator;
using System.Security.Cryptography;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// Hover darkens the button from (255,128,0) to (229,108,0) and shows the alternate image;
        /// the matching Leave handler puts both back, so each pair must name the same two
        /// resources.
        /// </summary>
        private void button2_MouseHover(object sender, EventArgs e)
        {
            button2.BackColor = Color.FromArgb(229, 108, 0);
            button2.Image = Properties.Resources.buy_online1;
        }

        private void button2_MouseLeave(object sender, EventArgs e)
        {
            button2.BackColor = Color.FromArgb(255, 128, 0);
            button2.Image = Properties.Resources.buy_online;
        }

        private void bAbout_MouseHover(object sender, EventArgs e)
        {
            bAbout.BackColor = Color.FromArgb(229, 108, 0);
            bAbout.Image = Properties.Resources.about1;
        }

        private void bAbout_MouseLeave(object sender, EventArgs e)
        {
            bAbout.BackColor = Color.FromArgb(255, 128, 0);
            bAbout.Image = Properties.Resources.about;
        }

        private void button5_MouseHover(object sender, EventArgs e)
        {
            button5.BackColor = Color.FromArgb(229, 108, 0);
            button5.Image = Properties.Resources.activate_now1;
        }

        private void button5_MouseLeave(object sender, EventArgs e)
        {
            button5.BackColor = Color.FromArgb(255, 128, 0);
            button5.Image = Properties.Resources.activate_now;
        }

        private void button1_MouseHover(object sender, EventArgs e)
        {
            button1.BackColor = Color.FromArgb(229, 108, 0);
            button1.Image = Properties.Resources.exit1;
        }

        private void button1_MouseLeave(object sender, EventArgs e)
        {
            button1.BackColor = Color.FromArgb(255, 128, 0);
            button1.Image = Properties.Resources.exit;
        }
        /// <summary>
        /// Runs when the filter box loses focus: it only resets the placeholder, and it reloads the
        /// folder only when the list does not hold exactly one item and the box was left empty.
        /// </summary>
        private void textBox3_Leave(object sender, EventArgs e)
        {
            // With exactly one item listed, the placeholder is restored and no reload happens,
            // even if the box is empty.
            if (listView1.Items.Count == 1)
            {
                textBox3.Text = "<Filter>";
            }
            else
            {
                if (textBox3.Text.Length == 0)
                {
                    // The placeholder goes back in before the reload, so the box never stays blank
                    // after this handler.
                    textBox3.Text = "<Filter>";

                    // i numbers only the rows whose message has an attachment, starting at 1. flag
                    // records whether one of the current document's was extracted.
                    int i = 1;
                    bool flag = false;

                    NotesSession session;
                    NotesDbDirectory dbDir = null;
                    NotesDatabase db = null;

                    session = new NotesSession();
                    session.Initialize("");
                    // With ConvertMime off, MIME message bodies stay available through
                    // GetMIMEEntity further down. It is set back to true after each folder branch
                    // finishes.
                    session.ConvertMime = false;

                    dbDir = session.GetDbDirectory("");

                    db = dbDir.OpenDatabase(global_var.nsf_file_path, true);

                    // mail_folder is set before the list is cleared and before the check below, so
                    // it holds the selection even when that selection is rejected.
                    global_var.mail_folder = global_var.email_folder_split.Trim();

                    listView1.Items.Clear();

                    // The database root node and the "Folders" node are not mail folders. The list
                    // has already been cleared, so it stays empty after the prompt.
                    if (global_var.email_folder_split.Trim() == global_var.nsf_path || global_var.email_folder_split.Trim() == "Folders")
                    {
                        MessageBox.Show("Select The Mail Folder");
                    }
                    else
                    {
                        // These four built-in folders live in hidden views named with a "($...)"
                        // wrapper. For example, "Inbox" is opened as "($Inbox)". Every other name
                        // is opened as it stands in the else branch.
                        if (global_var.email_folder_split.Trim() == "Inbox" || global_var.email_folder_split.Trim() == "Sent" || global_var.email_folder_split.Trim() == "JunkMail" || global_var.email_folder_split.Trim() == "Drafts")
                        {
                            NotesView view = db.GetView("($" + global_var.email_folder_split.Trim() + ")");

                            NotesDocument doc = view.GetFirstDocument();
                            int total = 0;
                            while (doc != null)
                            {
                                // Only documents with embedded objects and a $File item are
                                // scanned for attachments. Every attachment extracted sets flag,
                                // so the row is numbered only if an extraction below succeeds.
                                if (doc.HasEmbedded && (doc.HasItem("$File")))
                                {
                                    foreach (NotesItem item in (object[])doc.Items)
                                    {
                                        if (IT_TYPE.ATTACHMENT == item.type)
                                        {
                                            // The first value of an attachment item is the
                                            // attachment's name. It is kept in the pAttachment
                                            // field and reused to build the output path.
                                            pAttachment = ((object[])item.Values)[0].ToString();
                                            try
                                            {
                                                // Each attachment is written to tempPath behind a
                                                // fixed prefix, using only its file name, numbered
                                                // "(n)" when that name is already there. An
                                                // extraction error is shown, and the listing goes on.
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
                                total++;
                                from = doc.GetItemValue("from")[0];

                                subject = doc.GetItemValue("subject")[0];
                                // Only ASCII letters, digits, '.', '_', ' ' and '-' are kept for
                                // the file name. For example, "Re: Q3/Plan!" becomes "Re Q3Plan".
                                // A name already written gets "(n)", and the row keeps the name.
                                // sb must be empty at this point, which the Clear at the end of
                                // each iteration ensures.
                                foreach (char c in subject)
                                {
                                    if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || (c == '.' || c == '_' || c == ' ' || c == '-'))
                                        sb.Append(c);
                                }
                                sb.Append(Numbered(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                string sendto = doc.GetItemValue("sendto")[0];
                                // If PostedDate cannot be read, the row shows the empty date
                                // (DateTime.MinValue), not the previous message's.
                                date = DateTime.MinValue;
                                try
                                {
                                    date = doc.GetItemValue("PostedDate")[0];
                                }
                                catch
                                {

                                }
                                try
                                {
                                    // The MIME Body is tried first (a multipart one through its HTML
                                    // or text part). If it is missing or cannot be read, the catch
                                    // writes the first value of the body item instead. Both paths
                                    // write tempPath\NSF\<folder>\<clean subject>.html, and that
                                    // folder must already exist because File.WriteAllText does not
                                    // create directories.
                                    NotesMIMEEntity mime = BodyPart(doc.GetMIMEEntity("Body"));
                                    string body = mime.ContentAsText.ToString();
                                    File.WriteAllText(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }
                                catch
                                {
                                    string body = doc.GetItemValue("body")[0];
                                    File.WriteAllText(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }

                                // Row columns are number, an empty column, recipient, sender,
                                // subject and date. Image 0 marks an attachment. For example,
                                // messages with, without and with attachments get the labels "1",
                                // blank and "2".
                                if (flag)
                                {

                                    ListViewItem itm = new ListViewItem(i.ToString());

                                    itm.SubItems.Add("");

                                    itm.SubItems.Add(sendto);

                                    itm.SubItems.Add(from);

                                    itm.SubItems.Add(subject);

                                    itm.SubItems.Add(date.ToString());
                                    itm.Tag = sb.ToString();

                                    itm.ImageIndex = 0;

                                    listView1.Items.Add(itm);

                                    i++;
                                }
                                else
                                {
                                    ListViewItem itm = new ListViewItem();

                                    itm.SubItems.Add("");

                                    itm.SubItems.Add(sendto);

                                    itm.SubItems.Add(from);

                                    itm.SubItems.Add(subject);

                                    itm.SubItems.Add(date.ToString());
                                    itm.Tag = sb.ToString();

                                    listView1.Items.Add(itm);
                                }
                                // flag and the shared StringBuilder are reset here, so the next
                                // document starts with no attachment mark and an empty file name.
                                flag = false;
                                sb.Clear();
                                doc = view.GetNextDocument(doc);
                            }

                            // Restores the session's default MIME conversion once the folder has
                            // been read.
                            session.ConvertMime = true;

                        }
                        else
                        {
                            // User folders are opened by their own view name. If GetView or
                            // GetFirstDocument throws, the error is shown, doc stays null, the
                            // loop is skipped and the list stays empty.
                            NotesView view = null;
                            NotesDocument doc = null;
                            try
                            {

                                view = db.GetView(global_var.email_folder_split.Trim());


                                doc = view.GetFirstDocument();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                            int total = 0;
                            while (doc != null)
                            {
                                // The steps below match the built-in branch, except that the
                                // subject is read and cleaned before the attachments are scanned,
                                // and the attachment name is held in a local variable.
                                total++;
                                from = doc.GetItemValue("from")[0];

                                subject = doc.GetItemValue("subject")[0];
                                foreach (char c in subject)
                                {
                                    if (c >= '0' && c <= '9' || c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || (c == '.' || c == '_' || c == ' ' || c == '-'))
                                        sb.Append(c);
                                }
                                sb.Append(Numbered(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                                if (doc.HasEmbedded && (doc.HasItem("$File")))
                                {
                                    foreach (NotesItem item in (object[])doc.Items)
                                    {
                                        if (IT_TYPE.ATTACHMENT == item.type)
                                        {
                                            string attachment = ((object[])item.Values)[0].ToString();
                                            try
                                            {
                                                doc.GetAttachment(attachment).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(attachment)));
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

                                try
                                {
                                    NotesMIMEEntity mime = BodyPart(doc.GetMIMEEntity("Body"));
                                    string body = mime.ContentAsText.ToString();
                                    File.WriteAllText(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }
                                catch
                                {
                                    string body = doc.GetItemValue("body")[0];
                                    File.WriteAllText(tempPath + "NSF" + "\\" + global_var.email_folder_split.Trim() + "\\" + sb.ToString() + ".html", body);
                                }

                                // The next document is fetched before the row is added. This is
                                // safe because everything the row needs has already been copied
                                // into locals and fields.
                                doc = view.GetNextDocument(doc);

                                if (flag)
                                {

                                    ListViewItem itm = new ListViewItem(i.ToString());

                                    itm.SubItems.Add("");

                                    itm.SubItems.Add(sendto);

                                    itm.SubItems.Add(from);

                                    itm.SubItems.Add(subject);

                                    itm.SubItems.Add(date.ToString());
                                    itm.Tag = sb.ToString();

                                    itm.ImageIndex = 0;

                                    listView1.Items.Add(itm);

                                    i++;
                                }
                                else
                                {
                                    ListViewItem itm = new ListViewItem();

                                    itm.SubItems.Add("");

                                    itm.SubItems.Add(sendto);

                                    itm.SubItems.Add(from);

                                    itm.SubItems.Add(subject);

                                    itm.SubItems.Add(date.ToString());
                                    itm.Tag = sb.ToString();

                                    listView1.Items.Add(itm);
                                }
                                // The per-document reset works the same way as in the built-in
                                // branch, so flag and sb never carry over from one message to the
                                // next.
                                flag = false;
                                sb.Clear();

                            }

                            // ConvertMime is restored here as well, so the session leaves the
                            // method with conversion on, whichever branch ran.
                            session.ConvertMime = true;
                        }
                    }

                }
            }
        }
    }
}
