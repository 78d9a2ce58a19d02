/*
 * Extends the tab control to raise per-tab mouse events, switch pages while a file is dragged over
 * a tab, and reorder pages by dragging a tab. The mouse and drag overrides share two pieces of
 * state: `_previousTabIndex`, the tab last found under the cursor, and `_mouseDownPos`, the press
 * point of a possible tab drag. Moving the mouse or dragging over the strip raises leave and enter
 * events as that index changes. A press followed by a move past the threshold starts `DoDragDrop`
 * with the pressed page, and `OnDragDrop` rebuilds the page list to move it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary
{
	public class CustomTabControl : TabControl
	{
		/// <summary> マウスがオーバーしていたタブの位置を常時取得する </summary>
		public int TargetIndex {
		    // Falls back to the selected tab when pages exist but no tab is tracked; with no pages
		    // at all it returns -1.
		    get {
		        if (TabCount != 0 && _previousTabIndex == -1) {
		            return SelectedIndex;
		        }
		        return _previousTabIndex;
		    }
		}

		/// <summary>
		/// One-shot 500 ms timer; every restart resets the countdown, so the page only switches
		/// after the cursor stays on one tab that long.
		/// </summary>
		private readonly Timer _naviTimer = new Timer(); // ファイルのドラッグ中にタブ上で待機するとページを切り替える
		/// <summary>
		/// Polls every 50 ms after a tab drag and clears the press point once the left button is no
		/// longer held.
		/// </summary>
		private readonly Timer _dragTimer = new Timer(); // マウスがリリースされるとドラッグ開始点をNULL
		private Point _mouseDownPos = Point.Empty; // ドラッグ開始点
		private int _previousTabIndex = -1; // マウスがオーバーしていたタブの位置

		#region "Initialize"
		public CustomTabControl()
		{
			_naviTimer.Enabled = false;
			_naviTimer.Interval = 500;
			_naviTimer.Tick += _naviTimer_Tick;

			_dragTimer.Interval = 50;
			_dragTimer.Tick += _dragTimer_Tick;

			AllowDrop = true;
		}

		private void _dragTimer_Tick(object sender, EventArgs e)
		{
			if (MouseButtons != MouseButtons.Left) {
				_mouseDownPos = Point.Empty;
				_dragTimer.Enabled = false; // 自身を非アクティブ
			}
		}

		private void _naviTimer_Tick(object sender, EventArgs e)
		{
			// Switches only to a real tab that is not already selected, then stops, so each wait
			// switches at most once.
			if (_previousTabIndex != SelectedIndex && _previousTabIndex != -1) {
				SelectedIndex = _previousTabIndex;
			}
			_naviTimer.Enabled = false;
		}
		#endregion

		#region Event
		#region "Add Event"
		/// <summary>
		/// マウスがタブ(ページ)上に侵入したイベント
		/// </summary>
		public event TabEventHandler TabMouseEnter {
			// Handlers are kept in the component's `Events` list, keyed by the static object
			// below; each event below follows the same pattern.
			add { Events.AddHandler(EventTabMouseEnter, value); }
			remove { Events.RemoveHandler(EventTabMouseEnter, value); }
		}
		private static readonly object EventTabMouseEnter = new object();

		/// <summary>
		/// マウスがタブ(ページ)上で移動しているときのイベント
		/// </summary>
		public event TabMouseEventHandler TabMouseMove {
			add { Events.AddHandler(EventTabMouseMove, value); }
			remove { Events.RemoveHandler(EventTabMouseMove, value); }
		}
		private static readonly object EventTabMouseMove = new object();

		/// <summary>
		/// タブ(ページ)上でマウスがホバーしたときのイベント
		/// </summary>
		public event TabEventHandler TabMouseHover {
			add { Events.AddHandler(EventTabMouseHover, value); }
			remove { Events.RemoveHandler(EventTabMouseHover, value); }
		}
		private static readonly object EventTabMouseHover = new object();
		
		/// <summary>
		/// タブ(ページ)上でマウスのボタンが押されたときのイベント
		/// </summary>
		public event TabMouseEventHandler TabMouseDown {
			add { Events.AddHandler(EventTabMouseDown, value); }
			remove { Events.RemoveHandler(EventTabMouseDown, value); }
		}
		private static readonly object EventTabMouseDown = new object();

		/// <summary>
		/// タブ(ページ)上でマウスのホイール操作が行われた時のイベント
		/// </summary>
		public event TabMouseEventHandler TabMouseWheel {
			add { Events.AddHandler(EventTabMouseWheel, value); }
			remove { Events.RemoveHandler(EventTabMouseWheel, value); }
		}
		private static readonly object EventTabMouseWheel = new object();

		/// <summary>
		/// タブ(ページ)上でマウスのボタンが離されたときのイベント
		/// </summary>
		public event TabMouseEventHandler TabMouseUp {
			add { Events.AddHandler(EventTabMouseUp, value); }
			remove { Events.RemoveHandler(EventTabMouseUp, value); }
		}
		private static readonly object EventTabMouseUp = new object();

		/// <summary>
		/// タブ(ページ)上からマウスが離脱したときのイベント
		/// </summary>
		public event TabEventHandler TabMouseLeave {
			add { Events.AddHandler(EventTabMouseLeave, value); }
			remove { Events.RemoveHandler(EventTabMouseLeave, value); }
		}
		private static readonly object EventTabMouseLeave = new object();	
		#endregion
		
		#region "On EventMethod"
		/// <summary>
		/// マウスがタブ(ページ)上に侵入したとき
		/// </summary>
		protected virtual void OnTabMouseEnter(TabEventArgs e) {
			var eh = Events[EventTabMouseEnter] as TabEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// マウスがタブ(ページ)上で移動しているとき
		/// </summary>
		protected virtual void OnTabMouseMove(TabMouseEventArgs e) {
			var eh = Events[EventTabMouseMove] as TabMouseEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// タブ(ページ)上でマウスがホバーしたとき
		/// </summary>
		protected virtual void OnTabMouseHover(TabEventArgs e) {
			var eh = Events[EventTabMouseHover] as TabEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// タブ(ページ)上でマウスのボタンが押下されたとき
		/// </summary>
		protected virtual void OnTabMouseDown(TabMouseEventArgs e) {
			var eh = Events[EventTabMouseDown] as TabMouseEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// タブ(ページ)上でマウスのホイール操作が行われた時のイベント
		/// </summary>
		protected virtual void OnTabMouseWheel(TabMouseEventArgs e) {
			var eh = Events[EventTabMouseWheel] as TabMouseEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// タブ(ページ)上でマウスのボタンが離された時
		/// </summary>
		protected virtual void OnTabMouseUp(TabMouseEventArgs e) {
			var eh = Events[EventTabMouseUp] as TabMouseEventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// タブ(ページ)上からマウスが離脱したときのイベント
		/// </summary>
		protected virtual void OnTabMouseLeave(TabEventArgs e) {
			var eh = Events[EventTabMouseLeave] as TabEventHandler;
			if (eh != null)
				eh(this, e);
		}
		#endregion
		#endregion


		#region "MouseEvent Override"
		protected override void OnMouseHover(EventArgs e)
		{
			int idx = GetCurrentTabIndex(PointToClient(MousePosition));
			if (idx != -1) {
			    // Reports the tracked `_previousTabIndex` rather than `idx`, so the index comes
			    // from the last move or enter handling.
			    OnTabMouseHover(new TabEventArgs(_previousTabIndex, TabPosition.Nowhere));
			}
			base.OnMouseHover(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			int idx = GetCurrentTabIndex(new Point(e.X, e.Y));
			if (idx != -1) {
			    OnTabMouseDown(new TabMouseEventArgs(_previousTabIndex, TabPosition.Nowhere, e));
			}
			base.OnMouseDown(e);

			// Stored after the base call so that `OnMouseMove` can measure drag distance from it
			// and `OnDragDrop` can tell the drag began here.
			_mouseDownPos = new Point(e.X, e.Y);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			int idx = GetCurrentTabIndex(new Point(e.X, e.Y));
			if (idx != -1) {
			    OnTabMouseWheel(new TabMouseEventArgs(_previousTabIndex, TabPosition.Nowhere, e));
			}
			base.OnMouseWheel(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			int idx = GetCurrentTabIndex(new Point(e.X, e.Y));
			if (idx != -1) {
			    OnTabMouseUp(new TabMouseEventArgs(_previousTabIndex, TabPosition.Nowhere, e));
			}
			// Releasing the button ends any pending tab drag and cancels page navigation.
			_mouseDownPos = Point.Empty;
			_naviTimer.Enabled = false;

			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int idx = GetCurrentTabIndex(new Point(e.X, e.Y));
			// The leave event for the old tab is raised before the enter event for the new one,
			// and the index is reset in between so the enter check below fires.
			if (_previousTabIndex != -1) {
			    if (idx != _previousTabIndex) {
			        OnTabMouseLeave(new TabEventArgs(_previousTabIndex, TabPosition.Nowhere));
			        _previousTabIndex = -1;
			    }
			}

			if (idx != -1) {
			    if (idx != _previousTabIndex) {
			        OnTabMouseEnter(new TabEventArgs(idx, TabPosition.Nowhere));
			        _previousTabIndex = idx;
			    }
			    OnTabMouseMove(new TabMouseEventArgs(idx, TabPosition.Nowhere, e));
			}

			if (_mouseDownPos != Point.Empty) {
			    // The drag starts once the cursor moves more than 8 pixels on either axis: a press
			    // at (10,10) and a move to (19,10) gives 9 and starts it. The page dragged is the
			    // one under the press point, not the current one.
			    if (Math.Abs(_mouseDownPos.X - e.X) > 8 || Math.Abs(_mouseDownPos.Y - e.Y) > 8) {
			        TabPage page = GetTabPageByTab(_mouseDownPos);
			        if (page != null) {
			            // `DoDragDrop` does not return until the drag ends, so the timer starts
			            // only after the drop or cancel.
			            DoDragDrop(page, DragDropEffects.All);
			            _dragTimer.Enabled = true;
			        }
			    }
			}
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			int idx = GetCurrentTabIndex(PointToClient(new Point(e.X, e.Y)));
			if (_previousTabIndex != -1) {
			    if (idx != _previousTabIndex)
			        OnTabMouseLeave(new TabEventArgs(_previousTabIndex, TabPosition.Nowhere));
			}

			if (idx != -1) {
			    // A file drag entering a new tab records it and restarts the navigation timer; the
			    // file itself is never accepted here.
			    if (idx != _previousTabIndex && e.Data.GetDataPresent(DataFormats.FileDrop)) {
			        _previousTabIndex = idx;
			        _naviTimer.Enabled = false;
			        _naviTimer.Enabled = true;
			        e.Effect = DragDropEffects.None;
			    } else if (e.Data.GetDataPresent(typeof(TabPage)) && _mouseDownPos != Point.Empty) {
			        // Bit 8 of `KeyState` is the Ctrl key: with Ctrl held the tab drag shows Copy,
			        // otherwise Move.
			        if ((e.KeyState & 8) > 0) {
			            e.Effect = DragDropEffects.Copy;
			        } else {
			            e.Effect = DragDropEffects.Move;
			        }
			    }
			} else {
			    // Outside every tab, nothing is tracked and no drop is allowed.
			    _previousTabIndex = -1;
			    e.Effect = DragDropEffects.None;
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			// A drag that arrives without the left button held clears the press point and returns
			// before the base handler runs.
			if (MouseButtons != MouseButtons.Left) {
			    _mouseDownPos = Point.Empty;
			    return;
			}

			if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
			    e.Effect = DragDropEffects.None;
			    // The drop point arrives in screen coordinates, so it is converted before the tab
			    // hit test; the timer starts only when the drag enters over a tab.
			    _previousTabIndex = GetCurrentTabIndex(PointToClient(new Point(e.X, e.Y)));
			    if (_previousTabIndex != -1) {
			        _naviTimer.Enabled = false;
			        _naviTimer.Enabled = true;
			    }
			} else if (e.Data.GetDataPresent(typeof(TabPage)) && _mouseDownPos != Point.Empty) {
			    if ((e.KeyState & 8) > 0) {
			        e.Effect = DragDropEffects.Copy;
			    } else {
			        e.Effect = DragDropEffects.Move;
			    }
			} else {
			    e.Effect = DragDropEffects.None;
			}
			base.OnDragEnter(e);
		}
		protected override void OnDragLeave(EventArgs e)
		{
			_naviTimer.Enabled = false;
			_previousTabIndex = -1;
			base.OnDragLeave(e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			_naviTimer.Enabled = false;
			_dragTimer.Enabled = false;

			// Only drags that began with a press on this control continue; the press point is
			// cleared so a later drop cannot reuse it.
			if (_mouseDownPos == Point.Empty)
				return;
			_mouseDownPos = Point.Empty;

			Point pos = new Point(e.X, e.Y);
			pos = PointToClient(pos);
			TabPage destinationPage = GetTabPageByTab(pos);

			if (destinationPage != null) {
			    if (e.Data.GetDataPresent(typeof(TabPage))) {
			        e.Effect = DragDropEffects.Move;
			        TabPage page = (TabPage)e.Data.GetData(typeof(TabPage));

			        // Indices come from the list before the change. With pages A,B,C,D and A
			        // dropped on C, source is 0 and destination is 2. Without A the list is B,C,D,
			        // and inserting A at 2 gives B,C,A,D.
			        int sourceIndex = FindIndex(page);
			        int destinationIndex = FindIndex(destinationPage);
			        if (sourceIndex != destinationIndex) {
			            System.Collections.ArrayList pageList = new System.Collections.ArrayList();
			            for (int i = 0; i < TabPages.Count; i++) {
			                if (i != sourceIndex)
			                    pageList.Add(TabPages[i]);
			            }
			            pageList.Insert(destinationIndex, page);
			            // The collection is cleared and refilled in the new order, and the moved
			            // page is then selected and focused.
			            TabPages.Clear();
			            TabPages.AddRange((TabPage[])pageList.ToArray(typeof(TabPage)));
			            SelectedTab = page;
			            SelectedTab.Focus();
			        }
			    }
			} else {
			    e.Effect = DragDropEffects.None;
			}

			base.OnDragDrop(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			// Initialises tracking from the cursor's current position, since no move has happened
			// yet inside the control.
			_previousTabIndex = GetCurrentTabIndex(PointToClient(MousePosition));
			if (_previousTabIndex != -1) {
			    OnTabMouseEnter(new TabEventArgs(_previousTabIndex, default(TabPosition)));
			}
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (_previousTabIndex != -1) {
			    try {
			        // Leave fires only when the cursor is really outside the tracked tab's
			        // rectangle. If `GetTabRect` throws, for example after pages were removed, the
			        // error is ignored and tracking stays unchanged.
			        if (!GetTabRect(_previousTabIndex).Contains(PointToClient(MousePosition))) {
			            OnTabMouseLeave(new TabEventArgs(_previousTabIndex, TabPosition.Nowhere));
			            _previousTabIndex = -1;
			        }
			    } catch {
			    }
			}
			base.OnMouseLeave(e);
		}
		#endregion

		/// <summary>
		/// マウスの位置のタブを返す
		/// </summary>
		/// <param name="pt">マウスの位置</param>
		/// <returns>存在しなければ-1を返す</returns>
		private int GetCurrentTabIndex(Point pt)
		{
			// Hit-tests tab headers in order and returns the first whose rectangle contains the
			// client point.
			for (int i = 0; i < TabPages.Count; i++) {
				if (GetTabRect(i).Contains(pt)) {
					return i;
				}
			}

			return -1;
		}

		private TabPage GetTabPageByTab(Point pt)
		{
			TabPage page = null;
			// Uses the same scan as `GetCurrentTabIndex` but returns the page itself, or null when
			// the point is on no tab.
			for (int i = 0; i < TabPages.Count; i++) {
				if (GetTabRect(i).Contains(pt)) {
					page = TabPages[i];
					break;
				}
			}
			return page;
		}

		/// <summary>
		/// タブの指定したPageのインデックスを返す
		/// </summary>
		/// <returns>存在しなかったら-1</returns>
		private int FindIndex(TabPage page)
		{
			for (int i = 0; i < TabPages.Count; i++) {
				// Compares by reference, so only the same page object matches.
				if (TabPages[i] == page) {
					return i;
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// Handler for tab events that carry a tab index and a `TabPosition`.
	/// </summary>
	public delegate void TabEventHandler(object sender, TabEventArgs e);

	/// <summary>
	/// Handler for tab events that also carry the underlying mouse arguments.
	/// </summary>
	public delegate void TabMouseEventHandler(object sender, TabMouseEventArgs e);

	/// <summary>
	/// タブコントロール中のマウスポジション用Enum
	/// ビット演算したitemという列挙子はアイテム上を表す
	/// そのためそれでマウスが乗っているかどうかを判別できる
	/// </summary>
	public enum TabPosition {
		Nowhere = 1,
		OnIcon = 2,
		OnLabel = 4,
		/// <summary>
		/// Equal to `OnIcon | OnLabel`, so a nonzero `position &amp; OnItem` means the cursor is
		/// over some part of the item.
		/// </summary>
		OnItem = 6, // OnIcon|OnLabel
	}
}
