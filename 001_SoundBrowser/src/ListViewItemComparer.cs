/*
 * Orders ListView items by one column's sub-item text using culture-sensitive string comparison,
 * negating the result for descending order.
 */
using System.Collections;
using System.Windows.Forms;

namespace SoundBrowser
{
	/// <summary>
	/// ListView の項目を指定した列の文字列で比較する (RenameForm の列ソート用)
	/// </summary>
	public class ListViewItemComparer : IComparer
	{
		/// <summary>
		/// Must be below every compared item's SubItems count.
		/// </summary>
		public int ColumnIndex;
		public bool SortAscending = true;

		public int Compare(object x, object y)
		{
			int c = string.Compare(((ListViewItem)x).SubItems[ColumnIndex].Text,
				((ListViewItem)y).SubItems[ColumnIndex].Text);
			return SortAscending ? c : -c;
		}
	}
}
