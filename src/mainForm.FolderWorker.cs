/*
 * Reads one mail folder of the database on the background worker and fills listView1 with one row
 * per message. For each message it writes the body to an .html file named after the filtered
 * subject, and it extracts any attachments into the working folder. The selected tree node picks
 * the view: four built-in folder names map to system views, and any other name is opened directly.
 * The fields from, subject, date, sb, tempPath and pAttachment are form-level state shared across
 * loop passes. The other handlers forward menu clicks, copy a listView2 row into labels, and on
 * activation read a registry value that changes the form's layout and title.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Domino;
using System.IO;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        /// <summary>
        /// A new session and database handle are opened on every run. ConvertMime is switched off
        /// so that Body can be read as a MIME entity, and it is switched back on after either loop.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set when the current message has an attachment and reset after each row, so image 0
            // marks only those rows.
            bool at = false;
            NotesSession nSession = new Domino.NotesSession();
            nSession.Initialize("");
            nSession.ConvertMime = false;
            Domino.NotesDbDirectory dir = null;
            Domino.NotesDatabase db = null;
            Domino.NotesDocument nDoc = null;
            Domino.NotesMIMEEntity nMime = null;
            

            dir = nSession.GetDbDirectory("");
            db = dir.OpenDatabase(global_var.nsf_path, true);
            global_var.mail_folder = global_var.email_folder_split.Trim();
            listView1.Items.Clear();
            
            // This blank row of five empty subitems is added before the selection check, so the
            // list still holds it when the method returns early.
            ListViewItem temp1 = new ListViewItem();
            temp1.SubItems.Add("");
            temp1.SubItems.Add("");
            temp1.SubItems.Add("");
            temp1.SubItems.Add("");
            temp1.SubItems.Add("");
            listView1.Items.Add(temp1);
           
            // The database root node and the "Folders" group node are not mail folders, so the
            // method stops without reading any view.
            if (treeView1.SelectedNode.Text == global_var.nsf_path || treeView1.SelectedNode.Text == "Folders")
            {
                MessageBox.Show("Select The Mail Folder");
                return;
            }
            
            // These names map to hidden system views; for example "Inbox" opens the view
            // "($Inbox)".
            if(treeView1.SelectedNode.Text == "Inbox" || treeView1.SelectedNode.Text == "Sent" || treeView1.SelectedNode.Text == "JunkMail" || treeView1.SelectedNode.Text == "Drafts")
            {  
                Domino.NotesView nView = db.GetView("($" + treeView1.SelectedNode.Text + ")");
                nDoc = nView.GetFirstDocument();
                
                while (nDoc != null)
                {
                    // Only documents with embedded objects and a $File item are scanned. Each
                    // attachment is saved under its bare file name, so "C:\docs\a.pdf" becomes
                    // "a.pdf" after a fixed prefix in tempPath, or "a(1).pdf" when that is taken.
                    if (nDoc.HasEmbedded && nDoc.HasItem("$File"))
                    { 
                        object[] objItems = nDoc.Items;
                        foreach (object nItm in objItems)
                        {
                            Domino.NotesItem nItem = (Domino.NotesItem)nItm;

                            if (Domino.IT_TYPE.ATTACHMENT == nItem.type)
                            {
                                at = true;
                                pAttachment = nItem.Values[0].ToString();
                                nDoc.GetAttachment(pAttachment).ExtractFile(FreePath(tempPath + "BelvoTo" + Path.GetFileName(pAttachment)));
                            }
                        }
                    }
                    // GetItemValue returns an array, and only its first element is used, so a
                    // message with several recipients shows just the first.
                    from = nDoc.GetItemValue("from")[0];
                    subject = nDoc.GetItemValue("subject")[0];
                    // Only letters, digits, '.', '_', ' ' and '-' are kept so the subject can
                    // serve as a file name; "Re: Q3/plan?" becomes "Re Q3plan". A name already
                    // written gets "(n)", and the row keeps the name. This relies on sb having
                    // been cleared after the previous message.
                    foreach (char c in subject) { if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ' || c == '-') { sb.Append(c); } }
                    sb.Append(Numbered(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb + ".html"));
                    string sendto = nDoc.GetItemValue("sendto")[0];

                    // If PostedDate is missing, the exception is swallowed and the row shows the
                    // empty date (DateTime.MinValue).
                    date = DateTime.MinValue;
                    try
                    {
                        date = nDoc.GetItemValue("PostedDate")[0];
                    }
                    catch { }

                    // The MIME Body entity is tried first (a multipart one through its HTML or
                    // text part). If it is absent or unreadable, the plain "body" item is
                    // written instead. Both paths write tempPath\NSF\<folder>\<filtered
                    // subject>.html, numbered above when an earlier message's subject filters
                    // to the same text.
                    try
                    {
                        nMime = BodyPart(nDoc.GetMIMEEntity("Body"));
                        string body = nMime.ContentAsText.ToString();
                        File.WriteAllText(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb.ToString() + ".html", body);
                    }
                    catch
                    {
                        string body = nDoc.GetItemValue("body")[0];
                        File.WriteAllText(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb.ToString() + ".html", body);
                    }

                    // Column order is two blank columns, then recipient, sender, the unfiltered
                    // subject, and the date.
                    ListViewItem temp = new ListViewItem("");
                    temp.SubItems.Add("");
                    temp.SubItems.Add(sendto);
                    temp.SubItems.Add(from);
                    temp.SubItems.Add(subject);
                    temp.SubItems.Add(date.ToString());
                    temp.Tag = sb.ToString();

                    if (at)
                    {
                        temp.ImageIndex = 0;
                    }

                    at = false;

                    listView1.Items.Add(temp);
                    sb.Clear();

                    nDoc = nView.GetNextDocument(nDoc); 
                }
                nSession.ConvertMime = true;
            }

            else
            {
                // Any other folder is opened by its node text. If the view cannot be opened, the
                // error is shown, nDoc stays null, the loop is skipped, and the list keeps only
                // the blank row.
                Domino.NotesView nView = null;
                try
                {
                    nView = db.GetView(treeView1.SelectedNode.Text);
                    nDoc = nView.GetFirstDocument();
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }
                
                while (nDoc != null)
                {
                    from = nDoc.GetItemValue("from")[0];
                    subject = nDoc.GetItemValue("subject")[0];
                    foreach (char c in subject) { if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == ' ' || c == '-') { sb.Append(c); } }
                    sb.Append(Numbered(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb + ".html"));
                    // Here the filtered subject is built first because it prefixes the attachment
                    // name: subject "Report" with "a.pdf" is saved as NSF\Reporta.pdf.
                    if (nDoc.HasEmbedded && nDoc.HasItem("$File"))
                    { 
                        object[] objItems = nDoc.Items;
                        foreach (object nItm in objItems)
                        {
                            Domino.NotesItem nItem = (Domino.NotesItem)nItm;

                            if (Domino.IT_TYPE.ATTACHMENT == nItem.type)
                            {
                                at = true;
                                string attachment_name = nItem.Values[0].ToString();
                                nDoc.GetAttachment(attachment_name).ExtractFile(tempPath + @"NSF\" + sb.ToString() + Path.GetFileName(attachment_name));
                            }
                        }
                    }
                    string sendto = nDoc.GetItemValue("sendto")[0];

                    date = DateTime.MinValue;
                    try
                    {
                        date = nDoc.GetItemValue("PostedDate")[0];
                    }
                    catch { }

                    try
                    {
                        nMime = BodyPart(nDoc.GetMIMEEntity("Body"));
                        string body = nMime.ContentAsText.ToString();
                        File.WriteAllText(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb.ToString() + ".html", body);
                    }
                    catch
                    {
                        string body = nDoc.GetItemValue("body")[0];
                        File.WriteAllText(tempPath + @"NSF\" + treeView1.SelectedNode.Text + "\\" + sb.ToString() + ".html", body);
                    }

                    // The next document is fetched before the row is built; this is safe because
                    // the row uses only values already copied out of the document.
                    nDoc = nView.GetNextDocument(nDoc); 

                    ListViewItem temp = new ListViewItem("");
                    temp.SubItems.Add("");
                    temp.SubItems.Add(sendto);
                    temp.SubItems.Add(from);
                    temp.SubItems.Add(subject);
                    temp.SubItems.Add(date.ToString());
                    temp.Tag = sb.ToString();

                    if(at)
                    {
                         temp.ImageIndex = 0;
                    }
                    
                    at = false;
                   
                    listView1.Items.Add(temp);
                    sb.Clear();
                }
                nSession.ConvertMime = true;
            }
        }

        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button6_Click(null, null);
        }

        /// <summary>
        /// The loop walks backwards so that RemoveAt does not shift nodes that have not been
        /// visited yet. Only checked top-level nodes are removed.
        /// </summary>
        private void closeFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNodeCollection nodes = treeView1.Nodes;
            for (int i = nodes.Count - 1; i >= 0; i--)
            {
                if (nodes[i].Checked == true)
                {
                    nodes.RemoveAt(i);
                }
            }
        }

        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bAbout_Click(null, null);
        }

        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            
        }

        private void mainForm_Activated(object sender, EventArgs e)
        {
            // The current-user key is opened on every activation. If the key exists, Data1 is
            // copied into global_var.lic. When that value differs from the fixed string, button5
            // is hidden, button1 is moved and the title texts change. A missing key leaves the
            // form unchanged.
            key = Registry.CurrentUser.OpenSubKey("BelvoTo" + @"\" + "CNE", true);
            if (key != null)
            {
                object value = key.GetValue("Data1");
                global_var.lic = value.ToString();
                if (value.ToString() != "ZGVtbw")
                {
                    button5.Visible = false;
                    button1.Location = new System.Drawing.Point(463, -3);
                    Text = "BelvoTo NSF Export";
                    label1.Text = "BelvoTo NSF Export v1.0";
                }
            }   
        }

        /// <summary>
        /// The only effect of a Yes answer is to set the shared stop flag; nothing else happens
        /// here.
        /// </summary>
        private void stpbtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to stop?", "NSF Export", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                global_var.fldr_stp = true;
            }
        }

        /// <summary>
        /// Records the node whose check state changed last, whether it was checked or unchecked.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            clck_node = e.Node;
        }

        /// <summary>
        /// Opens the purchase page in the default browser.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.belvoto.example/nsf-export/purchase.html");
        }

        private void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.belvoto.example/nsf-export/online-help.html");
        }

        /// <summary>
        /// Copies the focused row's subitems into the detail labels. Subitem 1 fills both label14
        /// and label13.
        /// </summary>
        private void listView2_MouseClick(object sender, MouseEventArgs e)
        {
            label10.Text = listView2.FocusedItem.SubItems[0].Text;
            label11.Text = listView2.FocusedItem.SubItems[3].Text;
            label14.Text = listView2.FocusedItem.SubItems[1].Text;
            label13.Text = listView2.FocusedItem.SubItems[1].Text;
            label22.Text = listView2.FocusedItem.SubItems[4].Text;
            label16.Text = listView2.FocusedItem.SubItems[2].Text;
        }
    }
}
