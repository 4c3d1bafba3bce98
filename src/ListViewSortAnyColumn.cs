// The ListViewSortAnyColumn column sorter: a ListView.ListViewItemSorter that
// compares two rows by the text of one column, in ascending or descending order.
using System;
using System.Collections;
using System.Windows.Forms;

namespace ListViewSortAnyColumn
{
    public class ItemComparer : IComparer
    {
        public int Column;
        public SortOrder Order = SortOrder.Ascending;

        public ItemComparer(int colIndex)
        {
            Column = colIndex;
        }

        public int Compare(object a, object b)
        {
            ListViewItem x = (ListViewItem)a;
            ListViewItem y = (ListViewItem)b;
            // A row with fewer cells than the column counts as empty there.
            string tx = Column < x.SubItems.Count ? x.SubItems[Column].Text : "";
            string ty = Column < y.SubItems.Count ? y.SubItems[Column].Text : "";
            int result = String.Compare(tx, ty, StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Descending ? -result : result;
        }
    }
}
