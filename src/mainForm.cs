/*
 * Main window logic for browsing loaded mailbox files and starting an export. On load it makes
 * sure a per-user registry subkey exists, deletes leftover temporary attachment folders and sets
 * up the message list columns. The export button walks treeView1 and writes each ticked folder as
 * a file-name and folder-path pair into the shared global_var.chk_folder array, counting them in
 * global_var.pos. It then opens the Eml_saving dialog modally, so these globals must be filled
 * before that call. FindRootNode climbs from any tree node to its file-level root and records the
 * ancestors it passes in nodeC and i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private TreeNode clck_node;
        /// <summary>
        /// Filled by FindRootNode with the ancestors of a node, nearest parent at index 0; there
        /// are only 20 slots, so a node more than 20 levels deep would overflow it.
        /// </summary>
        private TreeNode[] nodeC = new TreeNode[20];
        /// <summary>
        /// Number of ancestors written to nodeC by the last FindRootNode call.
        /// </summary>
        int i;
        string pAttachment;
        private string email_date; private string subject; private string from; private DateTime date;
        private TreeNode nodes;
        /// <summary>
        /// GetTempPath returns a path that already ends with a separator, so folder names can be
        /// appended directly.
        /// </summary>
        private string tempPath = System.IO.Path.GetTempPath();       
        private StringBuilder sb = new System.Text.StringBuilder();
        private StringBuilder sba = new System.Text.StringBuilder();
        /// <summary>
        /// Writable per-user registry key from mainForm_Load; it is closed there only in the branch
        /// that creates it.
        /// </summary>
        private RegistryKey key;
        TextBox searchBox = new TextBox();
        bool load = true;
        bool clck;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.PictureBox PictureBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        internal System.Windows.Forms.Button stpbtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Button bAbout;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Button button6;
        internal System.Windows.Forms.Button button5;
        internal System.Windows.Forms.Button button3;
        private System.Windows.Forms.ImageList imageList1;
        internal System.Windows.Forms.Button button7;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        internal System.Windows.Forms.OpenFileDialog file_browse;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutUsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ListView listView1;
        public System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.TextBox textBox4;
        internal System.Windows.Forms.Button button8;
        internal System.Windows.Forms.Button button11;
        internal System.Windows.Forms.Button button10;
        internal System.Windows.Forms.Button button9;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ListView listView2;
        public System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.ListView listView3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label itemtext;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent creates the designer controls, which mainForm_Load relies on when it
        /// configures them.
        /// </summary>
        public mainForm()
        {
            InitializeComponent();
        }

        
        private void mainForm_Load(object sender, EventArgs e)
        {
            // The second argument opens the key writable; OpenSubKey returns null when the subkey
            // does not exist, which is taken as the first run.
            key = Registry.CurrentUser.OpenSubKey(@"BelvoTo\CNE", true);
            if (key == null)
            {
                // First run only: create the subkey, store the initial Data1 value and mirror it
                // into global_var.lic. When the subkey already exists neither is set here and the
                // opened key stays open.
                key = Registry.CurrentUser.CreateSubKey(@"BelvoTo\CNE");
                key.SetValue("Data1", "ZGVtbw");
                global_var.lic = "ZGVtbw";
                key.Close();
            }
                     
            panel5.Visible = false;
            listView1.ShowGroups = false;
            // Placeholder page for the preview pane until a message is shown.
            webBrowser1.DocumentText = @"<html><body><center><h1><font color='#E6E6E6' size='35px'> Preview</font> </ h1 ></center></ body ></html >"; 

            
            // Each Directory.Delete with true removes the folder together with all its contents.
            // The calls are not wrapped in a try, so a file still in use makes Delete throw out of
            // the load handler. This first path gets a doubled backslash, which Windows path
            // parsing accepts.
            if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + @"\Attachments"))
            {
                System.IO.Directory.Delete(System.IO.Path.GetTempPath() + @"\Attachments", true);
            }

            if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "MSG_Attachments\\"))
            {
                System.IO.Directory.Delete(System.IO.Path.GetTempPath() + "MSG_Attachments\\", true);
            }
            if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "PST_Attachments\\"))
            {
                System.IO.Directory.Delete(System.IO.Path.GetTempPath() + "PST_Attachments\\", true);
            }
            if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "SEPA_PST_Attachments\\"))
            {
                System.IO.Directory.Delete(System.IO.Path.GetTempPath() + "SEPA_PST_Attachments\\", true);
            }
            if (System.IO.Directory.Exists(System.IO.Path.GetTempPath() + "NSF\\"))
            {
                System.IO.Directory.Delete(System.IO.Path.GetTempPath() + "NSF\\", true);
            }

            searchBox.Location = new System.Drawing.Point(10, 60);

            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.View = View.Details;

            listView1.SmallImageList = imageList1;

            // This Columns.Add overload takes key, text, width, alignment and image index, so the
            // two narrow untitled columns show images 0 and 1 from imageList1 in their headers.
            listView1.Columns.Add("", "", 35, HorizontalAlignment.Center,0);
            listView1.Columns.Add("", "", 35, HorizontalAlignment.Center,1);
            listView1.Columns.Add("To", 192, HorizontalAlignment.Left);
            listView1.Columns.Add("From", 192, HorizontalAlignment.Left);
            listView1.Columns.Add("Subject", 192, HorizontalAlignment.Left);
            listView1.Columns.Add("Date/Time", 192, HorizontalAlignment.Left);
            // Adds one blank row, so the list is never empty after load.
            listView1.Items.Add("");
            // The search box is placed on the form itself at (10, 60), not inside a panel.
            this.Controls.Add(searchBox);

            listView2.Visible = false;
            label15.Visible = false;
        }

        private void label11_Click(object sender, EventArgs e)
        {

        }    

        private void bAbout_Click(object sender, EventArgs e)
        {
            frmAbout a = new frmAbout();
            a.ShowDialog();
        }

        /// <summary>
        /// Collects every ticked folder into global_var.chk_folder before opening the export
        /// dialog. Roots are file nodes, their children are folders, and the child named "Folders"
        /// holds a nested tree up to three more levels deep.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            bool flag = false;
            string[] words = null;

            // pos counts entries across all ticked files and is reset only here, so each click
            // rebuilds the list from scratch.
            global_var.pos = 0;
            if (treeView1.Nodes != null)
            {

                foreach (TreeNode node in treeView1.Nodes)
                {
                    if (node.Checked)
                    {
                        flag = true;
                        // Overwritten for each ticked root, so after the loop it holds the text of
                        // the last ticked file.
                        global_var.NSF_PATH = node.Text;
                        foreach (TreeNode child_Node in node.Nodes)
                        {
                            if ((child_Node.Checked) && (child_Node.Text != "Folders"))
                            {
                                // Drops the count suffix: "Inbox (12)" splits at '(' into "Inbox "
                                // and "12)", and the first part trimmed gives "Inbox".
                                words = child_Node.Text.Split('(');
                                // Entry k goes in row k: the file name at column k and the folder
                                // at column k+1. With pos 0 that is [0,0] and [0,1]; with pos 1 it
                                // is [1,1] and [1,2].
                                global_var.chk_folder[global_var.pos, global_var.pos] = node.Text;
                                global_var.chk_folder[global_var.pos, global_var.pos + 1] = words[0].Trim();
                                global_var.pos++;
                            }

                            else if ((child_Node.Checked) && (child_Node.Text == "Folders"))
                            {
                                foreach (TreeNode child_Node1 in child_Node.Nodes)
                                {
                                    if (child_Node1.Checked)
                                    {
                                        // Counts characters from the end back to the last '(' and
                                        // removes them. For "Drafts (3)" (length 10) l rises to 3
                                        // when index 7 is reached, Remove(7, 3) leaves "Drafts "
                                        // and Trim gives "Drafts". Index 0 is never tested, so
                                        // text without '(' gets l equal to its length and becomes
                                        // an empty string.
                                        int l = 1;
                                        string s = child_Node1.Text;
                                        for (int nj = s.Length - 1; nj > 0; nj--)
                                        {
                                            if (s[nj].ToString().Contains('('))
                                            {
                                                break;

                                            }
                                            else
                                            {
                                                l++;
                                            }
                                        }
                                        string folder_name = s.Remove(s.Length - l, l);
                                        global_var.chk_folder[global_var.pos, global_var.pos] = node.Text;
                                        global_var.chk_folder[global_var.pos, global_var.pos + 1] = folder_name.Trim();
                                        global_var.pos++;
                                    }

                                        // This loop sits outside the Checked test above, so ticked
                                        // subfolders are gathered even when their parent is
                                        // unticked.
                                        foreach (TreeNode child_Node2 in child_Node1.Nodes)
                                        {
                                            if (child_Node2.Checked)
                                            {
                                                // Builds a path relative to the "Folders" node.
                                                // FullPath "a.nsf\Folders (0)\Projects (4)\Alpha
                                                // (2)" loses "a.nsf" and splits into "", "Folders
                                                // (0)", "Projects (4)" and "Alpha (2)". Joining the
                                                // cut and trimmed parts gives
                                                // "\\Folders\Projects\Alpha"; removing "\Folders\"
                                                // leaves "\Projects\Alpha", and Remove(0, 1) gives
                                                // "Projects\Alpha".
                                                string Folder = child_Node2.FullPath.Replace(node.Text, "");

                                                string Folder2 = "";
                                                string[] checktemp_folder = Folder.Split('\\');
                                                foreach (string strtemp_folder in checktemp_folder)
                                                {
                                                    string[] checktemp_folder1 = strtemp_folder.Split('(');
                                                    Folder2 = Folder2.Trim() + "\\" + checktemp_folder1[0].Trim();
                                                }
                                                string temp_folder = Folder2.Replace("\\Folders\\", "").Remove(0, 1);

                                                global_var.chk_folder[global_var.pos, global_var.pos] = node.Text;
                                                global_var.chk_folder[global_var.pos, global_var.pos + 1] = temp_folder;
                                                global_var.pos++;
                                            }
                                            // Third-level nodes are visited under every
                                            // second-level node, but only a ticked one is recorded
                                            // and has its children walked.
                                            foreach (TreeNode child_Node3 in child_Node2.Nodes)
                                            {
                                                if (child_Node3.Checked)
                                                {
                                                    // Same path building as for the second level, one
                                                    // segment deeper.
                                                    string Folder = child_Node3.FullPath.Replace(node.Text, "");

                                                    string Folder2 = "";
                                                    string[] checktemp_folder = Folder.Split('\\');
                                                    foreach (string strtemp_folder in checktemp_folder)
                                                    {
                                                        string[] checktemp_folder1 = strtemp_folder.Split('(');
                                                        Folder2 = Folder2.Trim() + "\\" + checktemp_folder1[0].Trim();
                                                    }
                                                    string temp_folder = Folder2.Replace("\\Folders\\", "").Remove(0, 1);

                                                    global_var.chk_folder[global_var.pos, global_var.pos] = node.Text;
                                                    global_var.chk_folder[global_var.pos, global_var.pos + 1] = temp_folder;
                                                    global_var.pos++;


                                                    // Every child of a ticked third-level node is added
                                                    // whether it is ticked or not, and nodes below this
                                                    // level are never visited.
                                                    foreach (TreeNode child_Node4 in child_Node3.Nodes)
                                                    {

                                                        string Folder_1 = child_Node4.FullPath.Replace(node.Text, "");

                                                        string Folder2_1 = "";
                                                        string[] checktemp_folder_1 = Folder_1.Split('\\');
                                                        foreach (string strtemp_folder in checktemp_folder_1)
                                                        {
                                                            string[] checktemp_folder1 = strtemp_folder.Split('(');
                                                            Folder2_1 = Folder2_1.Trim() + "\\" + checktemp_folder1[0].Trim();
                                                        }
                                                        string temp_folder_1 = Folder2_1.Replace("\\Folders\\", "").Remove(0, 1);

                                                        global_var.chk_folder[global_var.pos, global_var.pos] = node.Text;
                                                        global_var.chk_folder[global_var.pos, global_var.pos + 1] = temp_folder_1;
                                                        global_var.pos++;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            

            // flag is set only when at least one root file is ticked. A ticked file with no ticked
            // folders still passes this test, with pos left at 0.
            if (flag == false)
            {
                MessageBox.Show("Please select mail folders to export", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }    
            // Records the current number of list rows, which includes the blank row added at load.
            global_var.search_item = listView1.Items.Count;

            // ShowDialog blocks until the dialog closes, so the dialog sees chk_folder and pos
            // exactly as filled above.
            Eml_saving eml =new Eml_saving();
            eml.ShowDialog();
            // Keeps the message pump running until global_var.wait becomes false; nothing in this
            // method clears it, so the handler returns only once other code resets the flag.
            global_var.wait = true;
            while (global_var.wait)
            {
                Application.DoEvents();
            }
           
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Walks up through Parent links and returns the topmost node. For a node at depth 3 it
        /// stores the parent in nodeC[0], the grandparent in nodeC[1] and the root in nodeC[2],
        /// leaving i at 3. A root passed in is returned as is with i at 0, and older nodeC entries
        /// beyond i are left in place.
        /// </summary>
        private TreeNode FindRootNode(TreeNode treeNode)
        {
            i = 0;
            while (treeNode.Parent != null)
            {
                treeNode = treeNode.Parent;
                nodeC[i] = treeNode;

                i++;
            }
            return treeNode;
        }    
    }
}
