/*
 * Loads every Notes database file found under a chosen folder into a checked tree, and drives the
 * message preview and list filtering on the main form. The folder button searches the folder
 * recursively and refuses the whole batch if any path is already a top-level tree node. It then
 * opens each database through a new Notes session; if a direct open fails, it copies the file into
 * the local Notes data folder under an uppercase name ending in 1.nsf and opens that copy. A
 * database with an ($Inbox) view is treated as mail: its views become tree nodes and scratch
 * directories under tempPath, and the mail list and preview are shown. Any other database has its
 * contact views added as nodes, and a six-column contact grid is shown. Clicking a mail row strips
 * its column 4 text down to safe characters, and that key locates both its attachment file and its
 * HTML page in the same scratch tree.
 */
using Domino;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private void button7_Click(object sender, EventArgs e)
        {
            // The load flag is raised before the dialog opens and lowered when this handler
            // returns, so it stays set for the whole scan and tree build.
            load = true;
            Frm_file_adding obj_add = new Frm_file_adding();
            folderBrowserDialog1.Description = "NSF Export - Select Folder";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // The search is recursive, so databases in every subfolder of the chosen folder
                // are picked up, not only those at its top level.
                string[] dirs = Directory.GetFiles(folderBrowserDialog1.SelectedPath, "*.nsf", SearchOption.AllDirectories);

                // Top-level node Text holds the full file path (see the Add call below), so this
                // is an exact path comparison. A single repeat aborts the whole batch before any
                // file is opened.
                foreach (var item in dirs)
                {
                    foreach (TreeNode node in treeView1.Nodes)
                    {
                        if (node.Text == item)
                        {
                            MessageBox.Show("One or more file already added....", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            load = false;
                            return;
                        }
                    }
                }

                // The progress form is shown non-modally, and the loading runs on the UI thread.
                // DoEvents lets the form paint before the first database is opened.
                obj_add.Show();
                Application.DoEvents();

                    foreach (var item in dirs)
                    {
                    // The type is reset to "Names" for each file and only switched to "Mails" by
                    // the view scan below, so one file's type never carries into the next.
                    global_var.nsf_check = "Names";
                    try
                    {
                        global_var.nsf_path = item;
                        global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.nsf_path);

                        // Key and text are both the full path, which is what the duplicate check
                        // above compares. Image index 3 marks a database file.
                        TreeNode fileNode = treeView1.Nodes.Add(global_var.nsf_path, global_var.nsf_path, 3, 3);
                        fileNode.Checked = true;

                        // A new session is created and initialised for every file, and the
                        // database directory is taken from it.
                        NotesSession s = new NotesSession();
                        s.Initialize("");
                        NotesDbDirectory dir = null;
                        NotesDatabase db = null;
                        dir = s.GetDbDirectory("");
                        string username = Environment.UserName;
                        try
                        {
                            // The second argument asks the directory to create the database if it
                            // is absent; any failure here falls through to the copy-and-reopen
                            // path.
                            db = dir.OpenDatabase(global_var.nsf_path, true);
                        }
                        catch
                        {
                            // The fallback copies the file into a Notes data folder, first the
                            // program-wide one and then the per-user one, as the upper-cased base
                            // name plus "1.nsf". Example: C:\mail\archive.nsf becomes
                            // ARCHIVE1.nsf.
                            string nsfPath = @"C:\Program Files (x86)\IBM\Lotus\Notes\Data\";
                            string nsfPath2 = @"C:\Users\"+ username+ @"\AppData\Local\Lotus\Notes\Data\";
                            try
                            {
                                // Any earlier copy is deleted first because File.Copy without
                                // overwrite throws when the target already exists. A throw from
                                // either call sends the copy to the per-user folder instead.
                                File.Delete(nsfPath + global_var.nsf_name.ToUpper() + "1.nsf");
                                File.Copy(global_var.nsf_path, nsfPath + global_var.nsf_name.ToUpper() + "1.nsf");
                            }
                            catch (Exception )
                            {
                                File.Copy(global_var.nsf_path, nsfPath2 + global_var.nsf_name.ToUpper() + "1.nsf", true);

                            }
                            // The copy is opened by bare file name, which the local directory
                            // resolves inside its data folder. If this open throws too, the outer
                            // catch shows the error, skips the whole file and removes its node.
                            db = dir.OpenDatabase(global_var.nsf_name.ToUpper() +"1.nsf", true);

                        }


                        // Mail is detected only by a view named exactly "($Inbox)". Every other
                        // database is handled as an address book.
                        foreach (NotesView view in db.Views)
                        {
                            if (view.Name == "($Inbox)")
                            {
                                global_var.nsf_check = "Mails";
                            }
                        }

                        if (global_var.nsf_check == "Mails")               //Nsf Type - Mail
                        {
                            try
                            {
                                // The key is the file path plus "Folders". The SearchAndAdd calls
                                // below pass this same string as their first argument.
                                TreeNode foldersNode = fileNode.Nodes.Add(global_var.nsf_path + "Folders", "Folders", 4, 4);
                                foldersNode.Checked = true;

                                // Mail layout: the message list, split container, preview panel
                                // and browser are shown, and the contact grid is hidden.
                                listView1.Visible = true;
                                splitContainer1.Visible = true;
                                panel3.Visible = true;
                                webBrowser1.Visible = true;
                                listView2.Visible = false;

                                foreach (NotesView view in db.Views)
                                {
                                    // The progress labels are refreshed for every view, and
                                    // DoEvents repaints them during the loop.
                                    obj_add.label3.Text = global_var.nsf_name + ".nsf File Added.......";
                                    obj_add.label2.Text = "Adding folders :" + view.Name.Replace("$", "").Replace("(", "").Replace(")", "");
                                    Application.DoEvents();


                                    if (view.Name.Contains("($ToDo)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 9, 9);
                                        nodes.Checked = true;
                                    }
                                    else if (view.Name.Contains("($Calendar)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 12, 12);
                                        nodes.Checked = true;
                                    }
                                    else if (view.Name.Contains("($All)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 4, 4);
                                        nodes.Checked = true;
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""));
                                    }
                                    else if (view.Name.Contains("($Drafts)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 6, 6);
                                        nodes.Checked = true;
                                        // Drafts, JunkMail and Alarms each also get a scratch
                                        // directory with "2" appended to the cleaned name, All and
                                        // Sent one without it, where their messages' pages go.
                                        // Example: "($Drafts)" gives tempPath + "NSF\Drafts2".
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + 2);
                                    }
                                    else if (view.Name.Contains("($Sent)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 7, 7);
                                        nodes.Checked = true;
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""));
                                    }
                                    else if (view.Name.Contains("($JunkMail)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 14, 14);
                                        nodes.Checked = true;
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + 2);
                                    }
                                    else if (view.Name.Contains("($Alarms)"))
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 15, 15);
                                        nodes.Checked = true;
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + 2);
                                    }
                                   
                                   

                                    // Only views flagged as folders reach this block. It makes the
                                    // NSF scratch root and one directory per cleaned folder name.
                                    if (view.IsFolder)
                                    {
                                        DirectoryInfo org = Directory.CreateDirectory(tempPath + "NSF");
                                        DirectoryInfo org2 = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""));
                                        //add names and folders
                                        if (view.Name.Contains("\\"))
                                        {
                                            // A backslash marks a nested folder. Each pair of
                                            // adjacent segments is passed on with keys built from
                                            // the file path plus the folder path down to the
                                            // segment. Example:
                                            // "Work\Team\Notes" splits into three parts, and the
                                            // loop runs for i = 0 and 1, giving the pairs (Work,
                                            // Team) and (Team, Notes).
                                            string[] shortPath2 = view.Name.Split('\\');
                                            for (int i = 0, c = shortPath2.Length; i < c - 1; i++)
                                            {
                                                SearchAndAdd(global_var.nsf_path + string.Join("\\", shortPath2, 0, i + 1), global_var.nsf_path + string.Join("\\", shortPath2, 0, i + 2), shortPath2[i + 1], 4, 4, " (" + view.EntryCount + ")");
                                                nodes.Checked = true;
                                                // A scratch directory is created for every segment
                                                // by its own name, next to the others under NSF, not
                                                // nested.
                                                DirectoryInfo org3 = Directory.CreateDirectory(tempPath + "NSF\\" + shortPath2[i]);
                                                DirectoryInfo org4 = Directory.CreateDirectory(tempPath + "NSF\\" + shortPath2[i + 1]);
                                            }
                                        }
                                        else
                                        {
                                            // Inbox and Trash are added straight under the file
                                            // node with icons 5 and 8, not under the Folders node.
                                            if (view.Name == "($Inbox)")
                                            {
                                                nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 5, 5);
                                                nodes.Checked = true;
                                            }
                                            else if (view.Name == "($Trash)")
                                            {
                                                nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 8, 8);
                                                nodes.Checked = true;
                                            }
                                            else if (view.Name == "(Drafts)" || view.Name == "(Sent)" || view.Name == "($Alarms)" || view.Name.Contains("($JunkMail)"))
                                            {

                                            }
                                            else if (view.Name.Contains("(Group Calendars)"))
                                            {
                                                // Group Calendars, Rules, Inbox-Categorized1 and
                                                // MAPIUseContacts are passed with "Folders" as the
                                                // parent key, their names stripped of "$" and
                                                // parentheses, and a count suffix that starts with a
                                                // space.
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + view.EntryCount + ")");
                                            }
                                            else if (view.Name.Contains("(Rules)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + view.EntryCount + ")");
                                            }
                                            else if (view.Name.Contains("($Inbox-Categorized1)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + view.EntryCount + ")");
                                            }
                                            else if (view.Name.Contains("($MAPIUseContacts)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), view.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + view.EntryCount + ")");
                                            }
                                            else
                                            {
                                                // Any other top-level folder loses only "$", so its
                                                // parentheses stay, and the count suffix has no
                                                // leading space. Example: "Projects" with 5 entries
                                                // passes "Projects" and "(5)", and gets the scratch
                                                // directory NSF\Projects.
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + view.Name.Replace("$", ""), view.Name.Replace("$", ""), 4, 4, "(" + view.EntryCount + ")");
                                                DirectoryInfo org5 = Directory.CreateDirectory(tempPath + "NSF\\" + view.Name.Replace("$", ""));
                                            }

                                            

                                        }

                                    }
                                    // The counter is bumped once per view of every mail file and
                                    // is not reset in this handler, so it accumulates across
                                    // files.
                                    global_var.read_count = global_var.read_count + 1;
                                }

                                // Only the mail path reaches this line. If anything above throws,
                                // the catch shows the error in a message and the status label, and
                                // removes the file's partly built node.
                                label4.Text = "Done";
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                label4.Text = ex.Message;
                                fileNode.Remove();
                            }
                        }
                        else
                        {

                            //Nsf Type - Contact

                            foreach (NotesView view in db.Views)
                            {
                                obj_add.label3.Text = global_var.nsf_name + ".nsf File Added.......";
                                obj_add.label2.Text = "Adding folders :" + view.Name.Replace("$", "").Replace("(", "").Replace(")", "");
                                Application.DoEvents();

                                // These four views are matched by exact name and keep their names
                                // as they are. All contact nodes use icon 13.
                                if(view.Name == "My Contacts" || view.Name == "Groups" || view.Name == "By Category" || view.Name == "Birthday & Anniverseries")
                                {
                                    nodes = fileNode.Nodes.Add(view.Name + " (" + view.EntryCount + ")", view.Name + " (" + view.EntryCount + ")", 13, 13);
                                    nodes.Checked = true;
                                }
                                else if (view.Name == "($CompanyList)" || view.Name == "($ByCategory)" || view.Name == "($PeopleGroupsByLang)" || view.Name == "($PeopleGroupsCorpHier)" || view.Name == "($PeopleGroupsFlat)" || view.Name == "($PeopleGroupsHier)" || view.Name == "($VIMPeople)" || view.Name == "($VIMPeopleAndGroups)" || view.Name == "($VIMPeopleByLastName)")
                                {
                                    nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 13, 13);
                                    nodes.Checked = true;
                                }
                                else if (view.Name == "($Users)")
                                {
                                    try
                                    {
                                        nodes = fileNode.Nodes.Add(view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", view.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + view.EntryCount + ")", 13, 13);
                                        nodes.Checked = true;
                                    }
                                    catch
                                    {
                                        
                                    }
                                }

                            }

                            // Contact layout: the mail widgets are hidden, and the contact grid
                            // and its detail panel are shown at fixed positions and sizes.
                            listView1.Visible = false;
                            splitContainer1.Visible = false;
                            panel3.Visible = false;
                            webBrowser1.Visible = false;

                            listView2.Visible = true;
                            listView2.FullRowSelect = true;
                            listView2.GridLines = true;
                            listView2.Location = new Point(272, 89);
                            listView2.Height = 210;
                            listView2.Width = 852;
                            listView2.View = View.Details;
                            panel7.Visible = true;
                            panel7.Location = new Point(272, 295);
                            panel7.Height = 266;
                            panel7.Width = 848;

                            // Six columns replace the grid's columns on every contact file that is
                            // loaded, with widths adding up to 835 pixels across the 852-pixel grid.
                            listView2.Columns.Clear();
                            listView2.Columns.Add("Name", 139, HorizontalAlignment.Center);
                            listView2.Columns.Add("Email", 139, HorizontalAlignment.Center);
                            listView2.Columns.Add("Phone", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Company", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Website", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Category", 140, HorizontalAlignment.Left);

                            label4.Text = "Done";
                        }

                        // The tree is expanded after each file so that its new nodes show as soon
                        // as they are added.
                        treeView1.ExpandAll();

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        treeView1.Nodes.RemoveByKey(item);
                    }
                    }

                // The progress form closes only after every found file has been tried. Per-file
                // failures are shown by the catch inside the loop.
                obj_add.Close();
            }
            load = false;

        }
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void mainForm_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void mainForm_MouseHover(object sender, EventArgs e)
        {

        }

        private void menuStrip1_MouseLeave(object sender, EventArgs e)
        {
        }

        private void menuStrip1_Leave(object sender, EventArgs e)
        {

        }

        private void fileToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            // Closing either drop-down sets both headers back to white, so neither one stays black
            // after its menu shuts.
            fileToolStripMenuItem.ForeColor = Color.White;
            helpToolStripMenuItem.ForeColor = Color.White;
        }

        private void helpToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            fileToolStripMenuItem.ForeColor = Color.White;
            helpToolStripMenuItem.ForeColor = Color.White;
        }

        private void fileToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void helpToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void helpToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // While a menu is open, its header turns black. The DropDownClosed handlers above turn
            // it white again.
            helpToolStripMenuItem.ForeColor = Color.Black;
        }

        private void fileToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            fileToolStripMenuItem.ForeColor = Color.Black;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Opens the online help page in the default handler for web addresses.
            Process.Start("http://www.belvoto.example/nsf-export/online-help.html");
        }

        private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }


        private void listView1_ItemActivate(object sender, EventArgs e)
        {
        }

        private void panel3_Paint_1(object sender, PaintEventArgs e)
        {

        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clears the shared wait flag once the background work completes.
            global_var.wait = false;
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }

        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
            // The attachment name stays empty unless a file in the Attachments folder matches, so
            // the label can show "Attachments : " with nothing after it.
            string temp_Att = "";
            // The blank row the list holds after start has no columns to show.
            if (listView1.FocusedItem.SubItems.Count < 6)
                return;

            // Column 4 of the focused row is the source of the key used to find both the
            // attachment and the preview page, unless the row carries the key (below).
            string temp = listView1.FocusedItem.SubItems[4].Text;

            // The detail labels show columns 4, 2, 3 and 5 of the focused row.
            label5.Text = listView1.FocusedItem.SubItems[4].Text;
            label6.Text = listView1.FocusedItem.SubItems[2].Text;
            label7.Text = listView1.FocusedItem.SubItems[3].Text;
            label8.Text = listView1.FocusedItem.SubItems[5].Text;

   
            // Keeps only ASCII digits and letters plus '.', '_', ' ' and '-', and appends them to
            // sba. Example: "Re: Plan #2" becomes "Re Plan 2".
            foreach (var item in temp)
            {
                if ((item >= '0' && item <= '9') ||
               (item >= 'A' && item <= 'Z') || 
               (item >= 'a' && item <= 'z') || 
               (item == '.' || item == '_' || item == ' ' || item == '-') )
                {
                    sba.Append(item);
                }

            }
            // A row built from a message carries its own file name, which differs from the subject
            // key when an earlier message's subject cleaned to the same text ("Re Plan 2(1)").
            if (listView1.FocusedItem.Tag != null)
                sba.Clear().Append(listView1.FocusedItem.Tag);

            // The attachment lookup runs only when the row's first column is not blank; otherwise
            // the attachment label is hidden.
            if(listView1.FocusedItem.Text.Trim() != "")
            {
                    // Attachment files are matched when their names contain the key. The text
                    // after the first '$' in the full path is taken as the attachment name, and a
                    // later match overwrites an earlier one. Example: "Re Plan 2$report.pdf" gives
                    // "report.pdf".
                    var dirs = Directory.GetFiles(Path.GetTempPath() + "Attachments\\");
                    foreach (var item in dirs)
                    {
                        if (Path.GetFileNameWithoutExtension(item).Contains(sba.ToString()))
                        {
                            string[] str_temp = item.Split('$');
                            temp_Att = str_temp[1];
                        }
                    }
                
                    label15.Visible = true;
                    label15.Text = "Attachments : "+ temp_Att;
            }
            else
            {
                label15.Visible = false;
            }

            panel5.Visible = true;
            // The preview page lives under the NSF scratch tree, in the folder named by the
            // current mail folder value, as the key plus ".html".
            webBrowser1.Navigate(tempPath + "NSF\\" + global_var.mail_folder + "\\" + sba.ToString()+ ".html");
            webBrowser1.ScriptErrorsSuppressed = true;
            // sba is cleared after use, so the next click builds its key from empty.
            sba.Clear();

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // The search text is stored on global_var before any filtering.
            global_var.nsf_mail_search = textBox1.Text.Replace("<Filter>", "");
            // Filtering runs only when the box is not empty and the list has at least two rows, so
            // a single remaining row is never removed.
            if (global_var.nsf_mail_search != "" && listView1.Items.Count > 1)
            {
                // The loop walks backwards, so removing row i does not shift the rows still to be
                // checked.
                for (int i = listView1.Items.Count - 1; i >= 0; i--)
                {
                    ListViewItem li = listView1.Items[i];
                    ListViewItem.ListViewSubItem specificSB = listView1.Items[i].SubItems[2];
                    // A row is kept when its column 2 contains the text, ignoring case, or when
                    // that column is empty. This handler never adds removed rows back.
                    if (specificSB.Text.ToLower().Contains(textBox1.Text.ToLower()) || specificSB.Text == "")
                    {

                    }
                    else
                    {
                        listView1.Items.Remove(li);
                    }
                }
                // With exactly one row still selected, focus is returned to the search box so that
                // typing can go on.
                if(listView1.SelectedItems.Count == 1)
                {
                    textBox1.Focus();
                }
            }
        }

        private void textBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking a box that holds the "<Filter>" placeholder empties it and puts the
            // placeholder back in the other three boxes, so only one filter box is editable at a
            // time.
            if (textBox1.Text.Contains("<Filter>"))
            {
                textBox1.Text = "";
                textBox2.Text = "<Filter>";
                textBox3.Text = "<Filter>";
                textBox4.Text = "<Filter>";
            }
        }

        private void textBox2_MouseClick(object sender, MouseEventArgs e)
        {
            // Same placeholder swap as the first filter box, with this box emptied and the other
            // three reset.
            if (textBox2.Text.Contains("<Filter>"))
            {
                textBox2.Text = "";
                textBox1.Text = "<Filter>";
                textBox3.Text = "<Filter>";
                textBox4.Text = "<Filter>";
            }
        }

        private void textBox3_MouseClick(object sender, MouseEventArgs e)
        {
            // Same placeholder swap as the first filter box, with this box emptied and the other
            // three reset.
            if (textBox3.Text.Contains("<Filter>"))
            {
                textBox3.Text = "";
                textBox1.Text = "<Filter>";
                textBox2.Text = "<Filter>";
                textBox4.Text = "<Filter>";
            }
        }

        private void textBox4_MouseClick(object sender, MouseEventArgs e)
        {
            // Same placeholder swap as the first filter box, with this box emptied and the other
            // three reset.
            if (textBox4.Text.Contains("<Filter>"))
            {
                textBox4.Text = "";
                textBox1.Text = "<Filter>";
                textBox3.Text = "<Filter>";
                textBox2.Text = "<Filter>";
            }
        }
    }
}
