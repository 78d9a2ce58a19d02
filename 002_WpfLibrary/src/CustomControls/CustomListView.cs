using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WpfLibrary.Components;

namespace WpfLibrary.CustomControls
{
    /// <summary>
    /// Details list view whose GridView columns are built from ColumnDatas. It raises item-level
    /// mouse, drag and drop events, keeps the focused row and the selection helpers; sorting is
    /// left to the subclasses through ColumnHeaderClicked.
    /// </summary>
    public class CustomListView : ListView
    {
        #region デリゲート
        public delegate void ColumnDataHandler(object sender, ColumnData data, bool ascending);
        public delegate void ListViewItemHandler(object sender, ListViewItem item, MouseButtonEventArgs e);
        public delegate void ListViewItemsHandler(object sender, IList items);
        public delegate void DragEnterHandler(object sender, ListViewItem item, DragEventArgs e, ref bool allowDrop);
        public delegate void DropEventHandler(object sender, ListViewItem item, DragEventArgs e);
        public delegate void FileDropHandler(object sender, List<string> files, ListViewItem item, DragDropEffects effects);
        public delegate void ListItemLoadedHandler(object sender, ListViewItem item);
        #endregion

        #region 構造体および列挙体
        /// <summary>
        /// Status a subclass puts in a row's Tag; Disable rows (separators) take no input.
        /// </summary>
        public enum ListItemStatus
        {
            Normal,
            Disable
        }

        /// <summary>
        /// Row colours shared by the lists and the trees (Explorer-like).
        /// </summary>
        public static class Config
        {
            public static Brush BackgroundBrush = Brushes.Transparent;
            public static Brush BorderBrush = Brushes.Transparent;
            public static Brush SelectedBackgroundBrush = CreateBrush(0xCC, 0xE8, 0xFF);
            public static Brush SelectedBorderBrush = CreateBrush(0x99, 0xD1, 0xFF);
            public static Brush DeactiveSelectedBackgroundBrush = CreateBrush(0xD9, 0xD9, 0xD9);
            public static Brush DeactiveSelectedBorderBrush = CreateBrush(0xD9, 0xD9, 0xD9);
            public static Brush HoverBackgroundBrush = CreateBrush(0xE5, 0xF3, 0xFF);
            public static Brush HoverBorderBrush = CreateBrush(0xE5, 0xF3, 0xFF);

            private static Brush CreateBrush(byte r, byte g, byte b)
            {
                SolidColorBrush brush = new SolidColorBrush(Color.FromRgb(r, g, b));
                brush.Freeze();
                return brush;
            }
        }

        /// <summary>
        /// One column. The header text is its identity for sorting and for the persisted settings.
        /// </summary>
        public class ColumnData
        {
            public string HeaderText { get; set; } = string.Empty;
            public double HeaderWidth { get; set; }
            public HorizontalAlignment HeaderAlignment { get; set; } = HorizontalAlignment.Left;
            public bool IsVisible { get; set; } = true;
            /// <summary>The user may hide the column from the header menu.</summary>
            public bool EnableHidden { get; set; }
            /// <summary>The column is neither sorted nor resized by the user.</summary>
            public bool IsStatic { get; set; }
            public DataTemplate Template { get; set; }
        }

        /// <summary>
        /// Columns shared by every list that uses them; a width or visibility change made in one
        /// list is announced here, so the others and the persisted settings follow it.
        /// </summary>
        public class ColumnDataCollection : ObservableCollection<ColumnData>
        {
            public delegate void ColumnDataChangedHandler(CustomListView sender, ColumnData data);
            public event ColumnDataChangedHandler HeaderWidthChanged;
            /// <summary>A null data means every column was made visible.</summary>
            public event ColumnDataChangedHandler HeadeVisibleChanged;

            internal void InvokeHeaderWidthChanged(CustomListView sender, ColumnData data)
            {
                if (HeaderWidthChanged != null) HeaderWidthChanged(sender, data);
            }

            internal void InvokeHeadeVisibleChanged(CustomListView sender, ColumnData data)
            {
                if (HeadeVisibleChanged != null) HeadeVisibleChanged(sender, data);
            }
        }
        #endregion

        #region イベント
        public event ColumnDataHandler ColumnHeaderClicked;
        public event ListViewItemHandler ListViewItemClicked;
        public event ListViewItemHandler ListViewItemDoubleClicked;
        /// <summary>Raised with the selection, or with null when the click hit no row.</summary>
        public event ListViewItemsHandler ListViewItemRightMouseUp;
        /// <summary>Raised with the selection once a row drag passes the drag distance.</summary>
        public event ListViewItemsHandler ListViewItemDragStarting;
        public event DragEnterHandler ListViewItemDragEnter;
        public event DropEventHandler ListViewItemDrop;
        /// <summary>Raised for every drop that carries files, from this list or from outside.</summary>
        public event FileDropHandler FileDrop;
        public event ListItemLoadedHandler ListItemLoaded;
        public event ListViewItemsHandler SelectStatusChanged;
        /// <summary>Raised when the keyboard focus enters the list.</summary>
        public event EventHandler Enter;
        #endregion

        #region クラス内フィールド
        private ColumnDataCollection _columnDatas;
        private Dictionary<GridViewColumn, ColumnData> _columns = new Dictionary<GridViewColumn, ColumnData>();
        private string _sortHeaderText = null;
        private bool _sortAscending = true;
        private ListViewItem _focusedItem = null;
        private List<object> _backupItems = new List<object>();
        private object _backupFocused = null;
        private bool _multiSelectMode = false;
        private Point _dragStartPoint;
        private ListViewItem _dragItem = null;
        private ListViewItem _pendingSelectItem = null;
        private ListViewItem _dropTargetItem = null;
        #endregion

        #region 公開プロパティ
        public ColumnDataCollection ColumnDatas
        {
            get { return _columnDatas; }
            set
            {
                if (_columnDatas != null)
                {
                    DetachColumnDatas();
                }
                _columnDatas = value;
                if (_columnDatas != null)
                {
                    _columnDatas.CollectionChanged += ColumnDatas_CollectionChanged;
                    _columnDatas.HeaderWidthChanged += ColumnDatas_HeaderWidthChanged;
                    _columnDatas.HeadeVisibleChanged += ColumnDatas_HeadeVisibleChanged;
                }
                UpdateColumns();
            }
        }

        /// <summary>
        /// The row that has, or last had, the keyboard focus; null once it left the list.
        /// </summary>
        public ListViewItem FocusedItem
        {
            get
            {
                if (_focusedItem != null && ItemContainerGenerator.ItemFromContainer(_focusedItem) != DependencyProperty.UnsetValue)
                {
                    return _focusedItem;
                }
                return null;
            }
        }

        /// <summary>
        /// True while the list holds the keyboard focus, or the logical focus of its scope while a
        /// menu has the keyboard.
        /// </summary>
        public bool HasFocus
        {
            get
            {
                if (IsKeyboardFocusWithin) return true;
                Visual focused = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as Visual;
                return focused != null && (focused == this || IsAncestorOf(focused));
            }
        }

        /// <summary>
        /// False stops header clicks from sorting (while a list loads).
        /// </summary>
        public bool AllowSort { get; set; } = true;
        #endregion

        #region コンストラクタ
        public CustomListView()
        {
            SelectionMode = SelectionMode.Extended;
            AllowDrop = true;

            GridView view = new GridView();
            view.AllowsColumnReorder = false;
            Style headerStyle = new Style(typeof(GridViewColumnHeader));
            headerStyle.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));
            view.ColumnHeaderContainerStyle = headerStyle;
            View = view;

            ItemContainerStyle = CreateItemContainerStyle();

            AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeader_Click));
            AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(ColumnHeader_DragCompleted));
            PreviewMouseLeftButtonDown += CustomListView_PreviewMouseLeftButtonDown;
            PreviewMouseLeftButtonUp += CustomListView_PreviewMouseLeftButtonUp;
            PreviewMouseMove += CustomListView_PreviewMouseMove;
            MouseRightButtonUp += CustomListView_MouseRightButtonUp;
            DragOver += CustomListView_DragOver;
            DragLeave += CustomListView_DragLeave;
            Drop += CustomListView_Drop;
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// Selects only the given item, scrolls it into view and makes it the focused row.
        /// </summary>
        public void SetSelectItem(object model)
        {
            if (model == null || !Items.Contains(model)) return;
            SetSelectedItems(new object[] { model });
            FocusItem(model);
        }

        /// <summary>
        /// Selects the given items; the focus goes to focusItem, or to the first of them.
        /// </summary>
        public void SetSelectItems(IList items, object focusItem)
        {
            SetSelectedItems(items);
            if (focusItem == null && items.Count != 0) focusItem = items[0];
            if (focusItem != null) FocusItem(focusItem);
        }

        /// <summary>
        /// The X key: the first press enters multi-select mode, where Up and Down move the focus
        /// without touching the selection; later presses toggle the focused row. Esc or a click
        /// ends the mode.
        /// </summary>
        public void SetMultiSelectItem()
        {
            if (_multiSelectMode && FocusedItem != null)
            {
                FocusedItem.IsSelected = !FocusedItem.IsSelected;
            }
            _multiSelectMode = true;
        }

        /// <summary>
        /// Remembers the selection and focused row, to be put back by RestoreSelectedItems after
        /// ItemsSource is rebuilt with the same model objects.
        /// </summary>
        public void BackupSelectedItems()
        {
            _backupItems = SelectedItems.Cast<object>().ToList();
            _backupFocused = FocusedItem != null ? ItemContainerGenerator.ItemFromContainer(FocusedItem) : null;
        }

        public void RestoreSelectedItems()
        {
            List<object> items = _backupItems.Where(x => Items.Contains(x)).ToList();
            object focused = (_backupFocused != null && Items.Contains(_backupFocused)) ? _backupFocused : null;
            SetSelectItems(items, focused);
            _backupItems = new List<object>();
            _backupFocused = null;
        }

        public void ScrollToTop()
        {
            if (Items.Count != 0) ScrollIntoView(Items[0]);
        }

        public void SelectFirst()
        {
            if (Items.Count != 0) SetSelectItem(Items[0]);
        }

        /// <summary>
        /// Detaches from the shared column collection so a closed list is not kept alive by it.
        /// </summary>
        public void FreeCustomListView()
        {
            DetachColumnDatas();
            _columnDatas = null;
            _columns.Clear();
            _focusedItem = null;
            _dragItem = null;
            _pendingSelectItem = null;
            _dropTargetItem = null;
            _backupItems = new List<object>();
            _backupFocused = null;
        }
        #endregion

        #region オーバーライド
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectStatusChanged != null) SelectStatusChanged(this, SelectedItems);
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            ListViewItem item = e.NewFocus as ListViewItem;
            if (item != null && ItemsControlFromItemContainer(item) == this)
            {
                _focusedItem = item;
            }
            else if (e.NewFocus == this)
            {
                // The list itself passes the focus on to its row, so the keys go on from there.
                ListViewItem row = FocusedItem ?? (SelectedItem != null ? ItemContainerGenerator.ContainerFromItem(SelectedItem) as ListViewItem : null);
                if (row != null) row.Focus();
            }
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            if ((bool)e.NewValue && Enter != null) Enter(this, EventArgs.Empty);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (_multiSelectMode)
            {
                if ((e.Key == Key.Up || e.Key == Key.Down) && Keyboard.Modifiers == ModifierKeys.None)
                {
                    int index = FocusedItem != null ? ItemContainerGenerator.IndexFromContainer(FocusedItem) : -1;
                    index = Math.Max(0, Math.Min(Items.Count - 1, index + (e.Key == Key.Up ? -1 : 1)));
                    if (index >= 0) FocusItem(Items[index]);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    // Leaving the mode keeps only the focused row, as the WinForms list does.
                    _multiSelectMode = false;
                    if (FocusedItem != null) SetSelectItem(ItemContainerGenerator.ItemFromContainer(FocusedItem));
                }
            }
            base.OnPreviewKeyDown(e);
        }
        #endregion

        #region 非公開メソッド
        private Style CreateItemContainerStyle()
        {
            FrameworkElementFactory presenter = new FrameworkElementFactory(typeof(GridViewRowPresenter));
            presenter.SetValue(GridViewRowPresenter.ColumnsProperty, new TemplateBindingExtension(GridView.ColumnCollectionProperty));
            presenter.SetValue(GridViewRowPresenter.ContentProperty, new TemplateBindingExtension(ContentControl.ContentProperty));
            presenter.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            presenter.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 1, 0, 1));

            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(2));
            border.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            border.AppendChild(presenter);

            Style style = new Style(typeof(ListViewItem));
            style.Setters.Add(new Setter(Control.TemplateProperty, new ControlTemplate(typeof(ListViewItem)) { VisualTree = border }));
            style.Setters.Add(new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));
            style.Setters.Add(new Setter(Control.BackgroundProperty, Config.BackgroundBrush));
            style.Setters.Add(new Setter(Control.BorderBrushProperty, Config.BorderBrush));
            style.Setters.Add(new EventSetter(FrameworkElement.LoadedEvent, new RoutedEventHandler(ListViewItem_Loaded)));

            // Later triggers win: hover, then selection, then selection in an inactive list.
            Trigger hover = new Trigger { Property = UIElement.IsMouseOverProperty, Value = true };
            hover.Setters.Add(new Setter(Control.BackgroundProperty, Config.HoverBackgroundBrush));
            hover.Setters.Add(new Setter(Control.BorderBrushProperty, Config.HoverBorderBrush));
            style.Triggers.Add(hover);

            Trigger selected = new Trigger { Property = ListBoxItem.IsSelectedProperty, Value = true };
            selected.Setters.Add(new Setter(Control.BackgroundProperty, Config.SelectedBackgroundBrush));
            selected.Setters.Add(new Setter(Control.BorderBrushProperty, Config.SelectedBorderBrush));
            style.Triggers.Add(selected);

            MultiTrigger inactive = new MultiTrigger();
            inactive.Conditions.Add(new Condition(ListBoxItem.IsSelectedProperty, true));
            inactive.Conditions.Add(new Condition(Selector.IsSelectionActiveProperty, false));
            inactive.Setters.Add(new Setter(Control.BackgroundProperty, Config.DeactiveSelectedBackgroundBrush));
            inactive.Setters.Add(new Setter(Control.BorderBrushProperty, Config.DeactiveSelectedBorderBrush));
            style.Triggers.Add(inactive);

            return style;
        }

        /// <summary>
        /// Rebuilds the GridView columns from the visible ColumnDatas, with the header menu that
        /// hides and shows the optional columns.
        /// </summary>
        private void UpdateColumns()
        {
            GridView view = (GridView)View;
            view.Columns.Clear();
            _columns.Clear();
            if (_columnDatas == null) return;

            ContextMenu menu = null;
            foreach (ColumnData data in _columnDatas)
            {
                if (data.IsVisible)
                {
                    GridViewColumn column = new GridViewColumn();
                    column.Header = new TextBlock { Text = data.HeaderText, HorizontalAlignment = data.HeaderAlignment, Margin = new Thickness(4, 0, 4, 0) };
                    column.Width = data.HeaderWidth;
                    column.CellTemplate = data.Template;
                    view.Columns.Add(column);
                    _columns[column] = data;
                }
                if (data.EnableHidden)
                {
                    if (menu == null) menu = new ContextMenu();
                    MenuItem item = new MenuItem { Header = data.HeaderText, IsCheckable = true, IsChecked = data.IsVisible, Tag = data };
                    item.Click += ColumnMenu_Click;
                    menu.Items.Add(item);
                }
            }
            if (menu != null)
            {
                menu.Items.Add(new Separator());
                MenuItem showAll = new MenuItem { Header = "Show All" };
                showAll.Click += ColumnMenu_Click;
                menu.Items.Add(showAll);
            }
            view.ColumnHeaderContextMenu = menu;
        }

        private void DetachColumnDatas()
        {
            if (_columnDatas == null) return;
            _columnDatas.CollectionChanged -= ColumnDatas_CollectionChanged;
            _columnDatas.HeaderWidthChanged -= ColumnDatas_HeaderWidthChanged;
            _columnDatas.HeadeVisibleChanged -= ColumnDatas_HeadeVisibleChanged;
        }

        /// <summary>
        /// Scrolls the item into view and makes its row the focused one; the keyboard focus moves
        /// with it only while the list has it, so a call from elsewhere takes no focus.
        /// </summary>
        private void FocusItem(object model)
        {
            ScrollIntoView(model);
            ListViewItem item = ItemContainerGenerator.ContainerFromItem(model) as ListViewItem;
            if (item == null)
            {
                UpdateLayout();
                item = ItemContainerGenerator.ContainerFromItem(model) as ListViewItem;
            }
            if (item != null)
            {
                _focusedItem = item;
                if (IsKeyboardFocusWithin) item.Focus();
            }
        }

        private ListViewItem GetItem(object originalSource)
        {
            DependencyObject obj = originalSource as DependencyObject;
            if (obj == null || Utility.GetParentDependencyObject(obj, typeof(GridViewColumnHeader)) != null) return null;
            ListViewItem item = Utility.GetParentDependencyObject(obj, typeof(ListViewItem)) as ListViewItem;
            return (item != null && ItemsControlFromItemContainer(item) == this) ? item : null;
        }

        private void SetDropTarget(ListViewItem item, bool allowDrop)
        {
            if (_dropTargetItem != null)
            {
                _dropTargetItem.ClearValue(Control.BackgroundProperty);
                _dropTargetItem.ClearValue(Control.BorderBrushProperty);
            }
            _dropTargetItem = item;
            if (item != null && allowDrop)
            {
                item.Background = Config.HoverBackgroundBrush;
                item.BorderBrush = Config.SelectedBorderBrush;
            }
        }
        #endregion

        #region イベントハンドラ
        private void ColumnDatas_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateColumns();
        }

        private void ColumnDatas_HeadeVisibleChanged(CustomListView sender, ColumnData data)
        {
            UpdateColumns();
        }

        private void ColumnDatas_HeaderWidthChanged(CustomListView sender, ColumnData data)
        {
            if (sender == this) return;
            foreach (KeyValuePair<GridViewColumn, ColumnData> pair in _columns)
            {
                if (pair.Value == data) pair.Key.Width = data.HeaderWidth;
            }
        }

        private void ColumnMenu_Click(object sender, RoutedEventArgs e)
        {
            ColumnData data = ((MenuItem)sender).Tag as ColumnData;
            if (data != null)
            {
                data.IsVisible = !data.IsVisible;
            }
            else
            {
                foreach (ColumnData d in _columnDatas) d.IsVisible = true;
            }
            _columnDatas.InvokeHeadeVisibleChanged(this, data);
        }

        /// <summary>
        /// A click on the same header again flips the order; another header starts ascending.
        /// </summary>
        private void ColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
            ColumnData data;
            if (header == null || header.Column == null || !_columns.TryGetValue(header.Column, out data)) return;
            if (!AllowSort || data.IsStatic) return;

            _sortAscending = (_sortHeaderText == data.HeaderText) ? !_sortAscending : true;
            _sortHeaderText = data.HeaderText;
            if (ColumnHeaderClicked != null) ColumnHeaderClicked(this, data, _sortAscending);
        }

        /// <summary>
        /// After a header resize, the new widths go into ColumnDatas and are announced.
        /// </summary>
        private void ColumnHeader_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            foreach (KeyValuePair<GridViewColumn, ColumnData> pair in _columns)
            {
                if (!pair.Value.IsStatic && pair.Value.HeaderWidth != pair.Key.ActualWidth)
                {
                    pair.Value.HeaderWidth = pair.Key.ActualWidth;
                    _columnDatas.InvokeHeaderWidthChanged(this, pair.Value);
                }
            }
        }

        private void ListViewItem_Loaded(object sender, RoutedEventArgs e)
        {
            ListViewItem item = (ListViewItem)sender;
            if (ListItemLoaded != null) ListItemLoaded(this, item);
            if (item.Tag is ListItemStatus && (ListItemStatus)item.Tag == ListItemStatus.Disable)
            {
                item.IsEnabled = false;
                item.Focusable = false;
            }
        }

        private void CustomListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _multiSelectMode = false;
            _dragItem = null;
            _pendingSelectItem = null;
            ListViewItem item = GetItem(e.OriginalSource);
            if (item == null) return;

            _dragItem = item;
            _dragStartPoint = e.GetPosition(this);
            if (e.ClickCount == 1 && ListViewItemClicked != null) ListViewItemClicked(this, item, e);
            if (e.ClickCount == 2 && ListViewItemDoubleClicked != null) ListViewItemDoubleClicked(this, item, e);

            // A plain press on a row of a multiple selection keeps the selection, so it can be
            // dragged; the release selects the row alone if no drag started.
            if (e.ClickCount == 1 && item.IsSelected && SelectedItems.Count > 1 && Keyboard.Modifiers == ModifierKeys.None)
            {
                _pendingSelectItem = item;
                item.Focus();
                e.Handled = true;
            }
        }

        private void CustomListView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_pendingSelectItem != null)
            {
                SetSelectItem(ItemContainerGenerator.ItemFromContainer(_pendingSelectItem));
            }
            _pendingSelectItem = null;
            _dragItem = null;
        }

        private void CustomListView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragItem == null || e.LeftButton != MouseButtonState.Pressed) return;
            Vector move = e.GetPosition(this) - _dragStartPoint;
            if (Math.Abs(move.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(move.Y) < SystemParameters.MinimumVerticalDragDistance) return;

            _dragItem = null;
            _pendingSelectItem = null;
            if (ListViewItemDragStarting != null && SelectedItems.Count != 0)
            {
                ListViewItemDragStarting(this, new ArrayList(SelectedItems));
            }
        }

        private void CustomListView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (source == null || Utility.GetParentDependencyObject(source, typeof(GridViewColumnHeader)) != null ||
                Utility.GetParentDependencyObject(source, typeof(ScrollBar)) != null) return;

            ListViewItem item = GetItem(e.OriginalSource);
            if (ListViewItemRightMouseUp != null) ListViewItemRightMouseUp(this, item != null ? SelectedItems : null);
        }

        /// <summary>
        /// Asks the subclass once per row entered whether the row takes the drop, and marks the
        /// row if it does. The drag effect itself is left to the DragEnter handlers.
        /// </summary>
        private void CustomListView_DragOver(object sender, DragEventArgs e)
        {
            ListViewItem item = GetItem(e.OriginalSource);
            if (item == _dropTargetItem) return;
            bool allowDrop = false;
            if (item != null && ListViewItemDragEnter != null) ListViewItemDragEnter(this, item, e, ref allowDrop);
            SetDropTarget(item, allowDrop);
        }

        private void CustomListView_DragLeave(object sender, DragEventArgs e)
        {
            SetDropTarget(null, false);
        }

        private void CustomListView_Drop(object sender, DragEventArgs e)
        {
            SetDropTarget(null, false);
            ListViewItem item = GetItem(e.OriginalSource);
            if (ListViewItemDrop != null) ListViewItemDrop(this, item, e);
            if (FileDrop != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files != null) FileDrop(this, files.ToList(), item, e.Effects);
            }
        }
        #endregion
    }
}
