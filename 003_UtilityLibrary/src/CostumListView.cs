/*
 * A ListView that paints double-buffered and raises one SelectChanged notification in three cases:
 * after a left mouse release, after releasing the up, down, page-up or page-down key, and after
 * SelectAll marks every item selected.
 */
namespace UtilityLibrary
{
	using System.Windows.Forms;

	public class CostumListView : ListView
	{
		public event SelectChangedHandler SelectChanged;
		public delegate void SelectChangedHandler(object sender);

		public CostumListView()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			this.MouseUp += CostumListView_MouseUp;
			this.KeyUp += CostumListView_KeyUp;
		}

		private void CostumListView_KeyUp(object sender, KeyEventArgs e)
		{
			//
			// カーソルキー
			//
			if ((e.KeyCode == Keys.Up | 
				 e.KeyCode == Keys.Down | 
				 e.KeyCode == Keys.PageDown | 
				 e.KeyCode == Keys.PageUp) &&
				SelectChanged != null)
			{
				SelectChanged(this);
			}
		}

		private void CostumListView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && SelectChanged != null)
			{
				SelectChanged(this);
			}
		}

		public void SelectAll()
		{
			// BeginUpdate and EndUpdate suspend redrawing, so selecting many items repaints once
			// instead of once per item.
			this.BeginUpdate();
			foreach (ListViewItem item in this.Items)
			{
				item.Selected = true;
			}
			this.EndUpdate();

			if (SelectChanged != null)
			{
				SelectChanged(this);
			}
		}
	}
}
