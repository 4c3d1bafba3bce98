/*
 * Loads one or more chosen database files into treeView1, with one root node per file path and,
 * below it, one checked node per view or folder showing its entry count. It also creates matching
 * folders under an NSF folder in the temp directory. For each file it opens a Notes session. If
 * opening the file in place throws, it copies the file into a client data folder under an
 * uppercased name ending in "1.nsf" and opens that copy instead. A file with a view named
 * "($Inbox)" is treated as mail, and any other file as an address book, for which listView2 is
 * laid out with contact columns. SearchAndAdd attaches folder nodes under a parent it finds by
 * key, so a parent node must be added before its children.
 */
namespace NSF_Export
{
    using System;
    using System.IO;
    using System.Runtime;
    using System.Reflection.Emit;
    using Domino;
    using System.IO.Compression;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Microsoft.CSharp;
    using NReco.PdfGenerator;
    using System.Text.RegularExpressions;
    using System.Security.Cryptography;
    using Aspose.Email.Mail;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    public partial class mainForm : Form
    {

        /// <summary>
        /// Nothing is cancelled or loaded here: every node is built when its file is added, so
        /// expanding needs no extra work.
        /// </summary>
        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Marks that a load is running; it is set back to false at the end of this handler.
            load = true;
            Frm_file_adding add = new Frm_file_adding();
            int val = 0;
            TreeNode node5,node1;
            // Base for every temp folder made below, which all go under tmpPath plus "NSF\\".
            string tmpPath = Path.GetTempPath();
            bool existsflag = false;
            

            file_browse.Title = "BelvoTo NSF Export - Open File";
            if (file_browse.ShowDialog() == DialogResult.OK)
            {
                string[] filename = file_browse.FileNames;
                foreach (string name in filename)
                {
                    foreach (TreeNode node in treeView1.Nodes)
                    {
                        if (node.Text == name)
                        {
                            MessageBox.Show("One or more file already added....", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            load = false;
                            return;
                        }
                    }
                }
                // DoEvents lets the progress form paint before the slow COM calls begin.
                add.Show();
                Application.DoEvents();

                foreach (string name in filename)
                {
                    global_var.nsf_check = "Names";
                    try
                    {
                        global_var.nsf_path = name;
                        global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.nsf_path);
                        // The root node's key and text are both the full path; the "Folders" key
                        // and every SearchAndAdd key are built by appending to this path.
                        node5 = treeView1.Nodes.Add(global_var.nsf_path, global_var.nsf_path, 3, 3);
                        node5.Checked = true;

                        NotesSession ns1 = new NotesSession();
                        // A fresh session is created and initialized for each file.
                        ns1.Initialize("");

                        NotesDbDirectory dir1;
                        NotesDatabase db1 = null;

                        dir1 = ns1.GetDbDirectory("");
                        string user = Environment.UserName;
                        try
                        {
                            // Opens the file where it lies; if that throws, the catch below opens
                            // a copy instead.
                            db1 = dir1.OpenDatabase(global_var.nsf_path, true);
                        }
                        catch
                        {
                            // The fallback places a copy where the client can open it by bare file
                            // name.
                            string path1 = "C:\\Program Files (x86)\\IBM\\Lotus\\Notes\\Data\\";
                            string path2 = "C:\\Users\\"+user+"\\AppData\\Local\\Lotus\\Notes\\Data\\";
                            // Check if the file exists before copying it. 
                             try{
                                 // An old copy is deleted first because File.Copy throws when the
                                 // target exists; any failure with the first folder moves on to
                                 // the per-user folder.
                                 if (File.Exists(path1 + global_var.nsf_name.ToUpper() + "1.nsf"))
                                     File.Delete(path1 + global_var.nsf_name.ToUpper() + "1.nsf");
                            // To copy the NSF file.

                                 File.Copy(global_var.nsf_path, (path1 + global_var.nsf_name.ToUpper() + "1.nsf"));
                             }
                             catch(Exception f)
                             { 

                                // Check if the file exists before copying it. 
                                 if (File.Exists(path2 + global_var.nsf_name.ToUpper() + "1.nsf"))
                                     File.Delete(path2 + global_var.nsf_name.ToUpper() + "1.nsf");
                                 // A failed copy to the second folder is ignored, and the open
                                 // below then decides the outcome.
                                 try{
                                // To copy the NSF file.
                                    File.Copy(global_var.nsf_path, (path2 + global_var.nsf_name.ToUpper() + "1.nsf"));
                                 }
                                 catch{}
                             }
                            // Opens by relative name, so "user" becomes "USER1.nsf". If this
                            // throws, the outer catch shows the error, skips the rest of this
                            // file and removes its root node from the tree.
                            db1 = dir1.OpenDatabase(global_var.nsf_name.ToUpper() + "1.nsf", true);

                        }
                        // Only an exact "($Inbox)" view name marks the file as mail; the loop
                        // scans every view without stopping at the first match.
                        foreach (NotesView aView in db1.Views)
                        {
                            if (aView.Name == "($Inbox)")
                            {
                                global_var.nsf_check = "Mails";
                            }
                        }
                        if (global_var.nsf_check == "Mails")
                        {
                            global_var.nsf_path = name;
                            // Parent node for ordinary folders; SearchAndAdd finds it by the key
                            // path + "Folders".
                            node1 = node5.Nodes.Add(global_var.nsf_path + "Folders", "Folders", 4, 4);
                            node1.Checked = true;

                            // Mail files show the list and preview controls and hide the contact
                            // grid.
                            listView1.Visible = true;
                            splitContainer1.Visible = true;
                            panel3.Visible = true;
                            webBrowser1.Visible = true;
                            listView2.Visible = false;
                            
                            foreach (NotesView aView in db1.Views)
                            {
                                treeView1.Enabled = false;
                                label4.Text = aView.Name;
                                add.label3.Text = global_var.nsf_name + ".nsf File Added.......";
                                // The shown name drops "$", "(" and ")", so "($Inbox)" is shown as
                                // "Inbox".
                                add.label2.Text = "Adding folders :" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", "");
                                Application.DoEvents();
                                // These Contains checks put system views directly under the root.
                                // Each node's key equals its text with the count, such as "All
                                // (42)".
                                if (aView.Name.Contains("($ToDo)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 9, 9);
                                    nodes.Checked = true;
                                }
                                else if (aView.Name.Contains("($Calendar)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 12, 12);
                                    nodes.Checked = true;
                                }
                                else if (aView.Name.Contains("($All)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 4, 4);
                                    nodes.Checked = true;
                                    //To create a Directory

                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""));

                                }

                                else if (aView.Name.Contains("($Drafts)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 6, 6);
                                    nodes.Checked = true;
                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + "2");
                                }
                                else if (aView.Name.Contains("($Sent)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 7, 7);
                                    nodes.Checked = true;
                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""));
                                }
                                else if (aView.Name.Contains("($JunkMail)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 14, 14);
                                    nodes.Checked = true;
                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + "2");
                                }
                                else if (aView.Name.Contains("($Alarms)"))
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 15, 15);
                                    nodes.Checked = true;
                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + "2");
                                }
                                // This check runs on its own, after the chain above, so a view
                                // that already got a node there is handled here again if it is a
                                // folder.
                                if (aView.IsFolder)
                                {
                                    DirectoryInfo info1 = Directory.CreateDirectory(tmpPath + "NSF");
                                    // For a nested name such as "A\\B", the backslash makes
                                    // CreateDirectory build nested folders.
                                    DirectoryInfo info = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""));

                                    // For "A\\B\\C", the loop runs for i = 0 and i = 1. It adds B
                                    // under the node keyed path + "A", then C under the node keyed
                                    // path + "A\\B". Both nodes get the entry count of the whole
                                    // view. If path + "A" has no node yet, nothing is added.
                                    if (aView.Name.Contains("\\"))
                                    {
                                        string[] words = aView.Name.Split('\\');

                                        int listCount = words.Length;
                                        for (int i = 0; i < listCount - 1; i++)
                                        {

                                            // Keys are the file path plus the folder path down to
                                            // the segment, so same-named segments in different
                                            // branches get nodes of their own.
                                            SearchAndAdd(global_var.nsf_path + string.Join("\\", words, 0, i + 1), global_var.nsf_path + string.Join("\\", words, 0, i + 2), words[i + 1], 4, 4, " (" + aView.EntryCount + ")");
                                            DirectoryInfo info2 = Directory.CreateDirectory(tmpPath + "NSF\\" + words[i]);
                                            DirectoryInfo infov = Directory.CreateDirectory(tmpPath + "NSF\\" + words[i + 1]);

                                        }
                                    }
                                    else
                                    {
                                        // Exact name matches: Inbox and Trash go directly under
                                        // the root. "(Drafts)", "(Sent)", "($Alarms)" and junk
                                        // mail get nothing in this block.
                                        if (aView.Name == "($Inbox)")
                                        {
                                            nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 5, 5);
                                            nodes.Checked = true;
                                        }

                                        else if (aView.Name == "($Trash)")
                                        {
                                            nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 8, 8);
                                            nodes.Checked = true;
                                        }
                                        else if (aView.Name == "(Drafts)")
                                        {
                                        }
                                        else if (aView.Name == "(Sent)")
                                        {
                                        }
                                        else if (aView.Name == "($Alarms)")
                                        {
                                        }
                                        else if (aView.Name.Contains("($JunkMail)"))
                                        {
                                        }
                                        else
                                        {
                                            // These four views go under Folders with their
                                            // parentheses removed, and no temp folder is made for
                                            // them.
                                            if (aView.Name.Contains("(Group Calendars)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + aView.EntryCount + ")");
                                            }
                                            else if (aView.Name.Contains("(Rules)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + aView.EntryCount + ")");
                                            }
                                            else if (aView.Name.Contains("($Inbox-Categorized1)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + aView.EntryCount + ")");
                                            }
                                            else if (aView.Name.Contains("($MAPIUseContacts)"))
                                            {
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), aView.Name.Replace("$", "").Replace("(", "").Replace(")", ""), 4, 4, " (" + aView.EntryCount + ")");
                                            }
                                            else
                                            {
                                                // Other top-level folders lose only "$" and keep any
                                                // parentheses. A folder such as "Clients" gets the
                                                // key path + "Clients", which later nested
                                                // "Clients\\..." folders use as their parent.
                                                SearchAndAdd(global_var.nsf_path + "Folders", global_var.nsf_path + aView.Name.Replace("$", ""), aView.Name.Replace("$", ""), 4, 4, " (" + aView.EntryCount + ")");
                                                DirectoryInfo info2 = Directory.CreateDirectory(tmpPath + "NSF\\" + aView.Name.Replace("$", ""));
                                            }
                                        }
                                    }

                                }

                                // A shared counter that goes up once for every view scanned in
                                // every file, whatever branch the view took.
                                global_var.read_count += 1;

                            }
                            label4.Text = "Done";
                            treeView1.Enabled = true;
                        }
                        else
                        {
                            // In address books, only the listed view names get nodes, and nested
                            // folder names are not split.
                            foreach (NotesView aView in db1.Views)
                            {
                                label4.Text = aView.Name;
                                add.label3.Text = global_var.nsf_name + ".nsf File Added.......";
                                add.label2.Text = "Adding folders :" + aView.Name.Replace("$", "").Replace("(", "").Replace(")", "");
                                Application.DoEvents();
                                // These visible names are kept as written, spelling included, and
                                // are matched exactly.
                                if (aView.Name == "My Contacts" || aView.Name == "Groups" || aView.Name == "Contacts" || aView.Name == "By Category" || aView.Name == "Birthday & Anniverseries")
                                {
                                    nodes = node5.Nodes.Add(aView.Name + " (" + aView.EntryCount + ")", aView.Name + " (" + aView.EntryCount + ")", 13, 13);
                                    nodes.Checked = true;
                                }

                                else if (aView.Name == "($CompanyList)" || aView.Name == "($ByCategory)" || aView.Name == "($PeopleGroupsByLang)" || aView.Name == "($PeopleGroupsCorpHier)" || aView.Name == "($PeopleGroupsFlat)" || aView.Name == "($PeopleGroupsHier)" || aView.Name == "($VIMPeople)" || aView.Name == "($VIMPeopleAndGroups)" || aView.Name == "($VIMPeopleByLastName)")
                                {
                                    nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 13, 13);
                                    nodes.Checked = true;
                                }
                                else if (aView.Name == "($Users)")
                                {
                                    // If adding this one node fails, only that node is skipped.
                                    try
                                    {
                                        nodes = node5.Nodes.Add(aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", aView.Name.Replace("$", "").Replace("(", "").Replace(")", "") + " (" + aView.EntryCount + ")", 13, 13);
                                        nodes.Checked = true;
                                    }
                                    catch { }
                                }

                            }
                            // Switches to the contact layout with fixed positions and sizes.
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
                            panel7.Height = 260;
                            panel7.Width = 850;
                            // Six columns: five are 139 pixels wide and one is 140, for a total of
                            // 835 within the 852-pixel width. They replace those of an earlier
                            // address book.
                            listView2.Columns.Clear();
                            listView2.Columns.Add("Name", 139, HorizontalAlignment.Center);
                            listView2.Columns.Add("Email", 139, HorizontalAlignment.Center);
                            listView2.Columns.Add("Phone", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Company", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Website", 139, HorizontalAlignment.Left);
                            listView2.Columns.Add("Category", 140, HorizontalAlignment.Left);

                            label4.Text = "Done";
                        }
                        // The tree is expanded after each file, so new nodes are visible at once.
                        treeView1.ExpandAll();
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                        label4.Text = err.Message;
                        treeView1.Nodes.RemoveByKey(name);
                        treeView1.Enabled = true;
                    }
                    // Counts each file attempted, whether it loaded or failed.
                    val++;
                }
                if (existsflag)
                {
                    MessageBox.Show("One or more file already added....", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Closed only after every chosen file has been processed.
                add.Close();
            }
            load = false;

        }


        /// <summary>
        /// Every close, including the one started by Application.Exit in button1_Click, asks first.
        /// Yes clears global_var.wait and lets the form close; No sets Cancel and keeps the form
        /// open.
        /// </summary>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to exit the software?", "NSF Export", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                global_var.wait = false;


            }
            else
            {
                e.Cancel = true;

            }
        }
        /// <summary>
        /// Shown modally, so the main form waits until the activation dialog is closed.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            frmActivate frm1 = new frmActivate();
            frm1.ShowDialog();
        }

        /// <summary>
        /// Find searches the whole tree at every depth and uses only the first match. A child is
        /// added only if that parent has no child keyed srchValue yet, so repeated calls never add
        /// a node twice. If no parent is found, nothing happens. The node text is txtValue plus
        /// cnt, and the two ints are the image and selected-image indexes.
        /// </summary>
        public void SearchAndAdd(string searchKey, string srchValue, string txtValue, int imgValue, int imageindex, string cnt)
        {
            TreeNode[] fnodes = treeView1.Nodes.Find(searchKey, true);
            if (fnodes.Length > 0)
            {
                if (!fnodes[0].Nodes.ContainsKey(srchValue))
                {
                    nodes = fnodes[0].Nodes.Add(srchValue, txtValue + cnt, imgValue, imageindex);
                    nodes.Checked = true;
                }
            }
        }

        /// <summary>
        /// Exiting raises the closing prompt in mainForm_FormClosing, so the user can still cancel.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Application.Exit();

        }
    }

}
