using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Aspose.Email;
using NReco.PdfGenerator;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeView1.Nodes.Clear();
            listView1.Items.Clear();
            // Navigating to about:blank empties the shown message body while keeping the browser
            // control.
            webBrowser1.Navigate("about:blank");
            panel5.Visible = false;
            label5.Text = "";
            label15.Text = "";
            label6.Text = "";
            label7.Text = "";
            label8.Text = "";
        }

        private void treeView1_Validating(object sender, CancelEventArgs e)
        {
        }

        private void listView3_MouseClick(object sender, MouseEventArgs e)
        {
            // FocusedItem must not be null, and each row needs at least five subitems (indices 0
            // to 4), or this handler throws.
            label10.Text = listView3.FocusedItem.SubItems[0].Text;
            label11.Text = "Start Time : " + listView3.FocusedItem.SubItems[2].Text;
            label14.Text = "End Time : " + listView3.FocusedItem.SubItems[3].Text;
            label12.Text = listView3.FocusedItem.SubItems[0].Text;
            string loc = listView3.FocusedItem.SubItems[1].Text;
            // An empty location column shows the placeholder text instead of a blank label.
            if (loc == "")
            {
                label16.Text = "No Location Available";
            }
            else
            {
                label16.Text = listView3.FocusedItem.SubItems[1].Text;
            }
            label19.Text = listView3.FocusedItem.SubItems[4].Text;
            // To-do rows use a shifted column layout: column 1 is the start, 2 is the due date and
            // 3 goes to label16. These values overwrite the calendar values set above.
            if (global_var.todo)
            {
                label11.Text = "start by : " + listView3.FocusedItem.SubItems[1].Text;
                label14.Text = "due by : " + listView3.FocusedItem.SubItems[2].Text;
                label16.Text = listView3.FocusedItem.SubItems[3].Text;
                label19.Text = listView3.FocusedItem.SubItems[4].Text;
            }
        }

        //Graphical appearance of the selected node
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Node == null) return;

            // The highlight is drawn by hand only when the node is selected and the tree has lost
            // focus, so the selection stays visible after focus moves. All other cases use default
            // drawing.
            if (((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected) &&
                (!e.Node.TreeView.Focused))
            {
                Font nodeFont = e.Node.NodeFont;
                // NodeFont is null unless a font was set on the node itself, so the tree's font is
                // used instead.
                if (nodeFont == null) nodeFont = e.Node.TreeView.Font;

                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, SystemColors.HighlightText, TextFormatFlags.Default);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        //Draw
        private void panel4_Paint(object sender, PaintEventArgs e)
        {

        }

        //check all form properties
        private void CheckChildren(TreeNode rootNode, bool isChecked)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                // Recursion is depth-first, so a node's descendants are set before the node. The
                // root passed in keeps its own state.
                CheckChildren(node, isChecked);
                node.Checked = isChecked;
            }
        }

        //select and unselect form properties
        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a click that changed a tick applies the rules; clck_node is cleared below.
            if (clck_node == null) return;
            TreeNode root = FindRootNode(clck_node);
            // Nodes are matched by text, so any node whose text equals its root's text is treated
            // as the root.
            if (root.Text == clck_node.Text && root.Checked)
            {
                CheckChildren(root, true);
            }
            else if (root.Text == clck_node.Text && !root.Checked)
            {
                CheckChildren(root, false);
            }
            else if (clck_node.Checked)
            {
                // Ticking a folder ticks its ancestors (the first i entries of nodeC) with
                // non-blank text. A failure on one node is swallowed so the rest are still
                // processed. An unticked folder stays unticked.
                foreach (TreeNode n in nodeC.Take(i))
                {
                    try
                    {
                        if (n.Text.Trim() != "")
                            n.Checked = true;
                    }
                    catch { }
                }
                clck_node.Checked = true;
            }
            clck_node = null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on explicit disposal, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
