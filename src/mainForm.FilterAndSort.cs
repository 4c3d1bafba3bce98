/*
 * Narrows listView1 in place as text is typed into textBox2, textBox3 or textBox4, each matching
 * against its own column (sub-items 3, 4 and 5). Rows are removed rather than hidden, and nothing
 * in these handlers puts them back when the text is shortened. Each filter also writes its text to
 * the shared global_var.nsf_mail_search (the "<Filter>" placeholder counting as empty), so the most
 * recently edited box decides that value.
 * Column resizing is always cancelled. A header click installs or reuses one comparer that toggles
 * order on the same column.
 */
#pragma warning disable CS0162, CS1030
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Collections.Generic;
using AsposeEmail = Aspose.Email;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private void textBox2_TextChanged(object sender, EventArgs e)
        {
            global_var.nsf_mail_search = textBox2.Text.Replace("<Filter>", "");
            int i = 0;
            // Filtering is skipped when the box is empty or the list holds one row or none, so a
            // last remaining row is never removed even if it fails to match.
            if ((global_var.nsf_mail_search != "") && (listView1.Items.Count > 1))
            {
                // Walks from the end so that removing row i does not shift the indices still to be
                // visited.
                for (i = listView1.Items.Count - 1; i >= 0; i--)
                {
                    ListViewItem row = listView1.Items[i];
                    // Every row must have at least four cells here, or the indexer throws.
                    ListViewItem.ListViewSubItem cell = listView1.Items[i].SubItems[3];

                    // The match is a case-insensitive substring test, and rows with an empty cell
                    // are kept; "inv" keeps "Invoice" and "", but removes "Report".
                    if (cell.Text.ToLower().Contains(textBox2.Text.ToLower()) || (cell.Text == "")) { }
                    else { listView1.Items.Remove(row); }
                }
                // Focus returns to the box only when exactly one row is selected.
                if (listView1.SelectedItems.Count == 1)
                {
                    textBox2.Focus();
                }
            }
        }
        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            global_var.nsf_mail_search = textBox3.Text.Replace("<Filter>", "");
            int i = 0;
            if ((global_var.nsf_mail_search != "") && (listView1.Items.Count > 1))
            {
                for (i = listView1.Items.Count - 1; i >= 0; i--)
                {
                    ListViewItem row = listView1.Items[i];
                    // Same filter as textBox2, applied to the fifth cell.
                    ListViewItem.ListViewSubItem cell = listView1.Items[i].SubItems[4];

                    if (cell.Text.ToLower().Contains(textBox3.Text.ToLower()) || (cell.Text == "")) { }
                    else { listView1.Items.Remove(row); }
                }
                if (listView1.SelectedItems.Count == 1)
                {
                    textBox3.Focus();
                }
            }
        }
        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            global_var.nsf_mail_search = textBox4.Text.Replace("<Filter>", "");
            int i = 0;
            if ((global_var.nsf_mail_search != "") && (listView1.Items.Count > 1))
            {
                for (i = listView1.Items.Count - 1; i >= 0; i--)
                {
                    ListViewItem row = listView1.Items[i];
                    // Same filter again, applied to the sixth cell.
                    ListViewItem.ListViewSubItem cell = listView1.Items[i].SubItems[5];

                    if (cell.Text.ToLower().Contains(textBox4.Text.ToLower()) || (cell.Text == "")) { }
                    else { listView1.Items.Remove(row); }
                }
                if (listView1.SelectedItems.Count == 1)
                {
                    textBox4.Focus();
                }
            }
        }
        private void listView1_ColumnWidthChanging
          (object sender, ColumnWidthChangingEventArgs e)
        {
            // Cancelling the event and restoring the current width keeps every column at its
            // width.
            e.Cancel = true;
            e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
        }
        private void listView1_ColumnWidthChanged
          (object sender, ColumnWidthChangedEventArgs e)
        {
        }
        private void listView1_Leave(object sender, EventArgs e)
        {
        }
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Get the sorter object.
            ListViewSortAnyColumn.ItemComparer sorter;
            // "as" gives null both when no sorter is set and when the sorter is another comparer
            // type.
            sorter = listView1.ListViewItemSorter as ListViewSortAnyColumn.ItemComparer;

            // If the ListView is not already using column sorting,
            // set it up.
            if (sorter == null)
            {
                // If the constructor stores e.Column as Column, the toggle below flips this to
                // descending on the first click.
                sorter = new ListViewSortAnyColumn.ItemComparer(e.Column);
                sorter.Order = SortOrder.Ascending;
                listView1.ListViewItemSorter = sorter;
            }

            // Set the sort column and order.
            if (e.Column == sorter.Column)
            {
                // Toggle the sort order.
                if (sorter.Order == SortOrder.Ascending) sorter.Order = SortOrder.Descending; else sorter.Order = SortOrder.Ascending;
            }
            else
            {
                // Switch to a new sort column.
                sorter.Column = e.Column;
                // A newly chosen column always starts ascending.
                sorter.Order = SortOrder.Ascending;
            }
            // Sort.
            listView1.Sort();
        }
    }
}
