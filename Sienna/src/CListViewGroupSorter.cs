/*
 * Orders ListViewGroup objects by their header text using String.Compare, and negates the result
 * for Descending; Ascending and None both give ascending order.
 */
using System;
using System.Collections;
using System.Windows.Forms;

// sorts list view groups by their header
public class CListViewGroupSorter : IComparer
{
    private SortOrder m_order;

    public CListViewGroupSorter(SortOrder order)
    {
        m_order = order;
    }

    public int Compare(object x, object y)
    {
        // Both arguments must be ListViewGroup, otherwise the cast throws InvalidCastException.
        int result = String.Compare(((ListViewGroup)x).Header, ((ListViewGroup)y).Header);
        if (m_order == SortOrder.Descending)
        {
            result = -result;
        }
        return result;
    }
}
