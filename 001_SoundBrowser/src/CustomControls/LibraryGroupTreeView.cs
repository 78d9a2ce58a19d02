/*
 * A TreeView for library groups that builds its item template in code and has two looks. In check
 * mode each group has a check box, and clicking the name toggles it; edit mode shows plain
 * selectable rows. Setting EditMode rebuilds the padding, style and template through SetView.
 * Several focus handlers track whether keyboard focus is inside the tree and mirror that onto the
 * selected LibraryGroupModel's IsActive, while selection changes move IsSelected. A right-click
 * opens one shared context menu, and check changes are raised as events for the owner to act on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using SoundBrowser.Models;
using WpfLibrary.CustomControls;

namespace SoundBrowser.CustomControls
{
    public class LibraryGroupTreeView : TreeView
    {
        /// <summary>
        /// ライブラリグループ表示フィルタ コールバック
        /// </summary>
        public delegate void LibraryGroupChangedHandler(LibraryGroupModel model);

        /// <summary>
        /// Raised with the group whose check state changed, both from a check-box click and from a
        /// left mouse-down on the name in check mode.
        /// </summary>
        public event LibraryGroupChangedHandler LibraryGroupCheckChagned;
        /// <summary>
        /// Raised from the context menu with a null model, because unchecking everything concerns
        /// no single group.
        /// </summary>
        public event LibraryGroupChangedHandler LibraryGroupUncheckAll;
        /// <summary>
        /// Group add, remove and rename, as LibraryControl.xaml handles them.
        /// </summary>
        public event LibraryGroupChangedHandler LibraryGroupAdd;
        public event LibraryGroupChangedHandler LibraryGroupRemove;
        public event LibraryGroupChangedHandler LibraryGroupRename;

        /// <summary>
        /// 選択ライブラリグループモデルの取得
        /// </summary>
        /// <returns></returns>
        public LibraryGroupModel SelectedGroup
        {
            get
            {
                // Returns null when nothing is selected, and also when the selected item is not a
                // LibraryGroupModel, because of the as cast.
                if (SelectedItem == null) return null;
                return SelectedItem as LibraryGroupModel;
            }
        }

        #region アクティブ制御
        /// <summary>
        /// Read and written by the HasFocus setter and by the three focus handlers. Each of them
        /// changes it together with the selected model's IsActive flag, so the two stay in step.
        /// </summary>
        private bool _hasFocus = false;

        public bool HasFocus
        {
            get { return _hasFocus; }
            set
            {
                // Only a real change does anything, so assigning the same value twice does not
                // repeat the IsActive update or the input method switch.
                if (_hasFocus != value)
                {
                    _hasFocus = value;
                    if (_hasFocus)
                    {
                        // The selected item is cast directly, so every item in the tree is
                        // expected to be a LibraryGroupModel; another type would throw here.
                        if (SelectedItem != null)
                        {
                            ((LibraryGroupModel)SelectedItem).IsActive = true;
                        }
                        // Turns the input method off whenever the tree becomes active, the same as
                        // the keyboard-focus handler does.
                        InputMethod.Current.ImeState = InputMethodState.Off;
                    }
                    else
                    {
                        if (SelectedItem != null)
                        {
                            ((LibraryGroupModel)SelectedItem).IsActive = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region エディットモード関連
        private bool _editMode = false;

        /// <summary>
        /// エディットモードの取得
        /// </summary>
        /// <returns></returns>
        public bool EditMode
        {
            get { return _editMode; }
            set
            {
                // The setter does not check for a change: every assignment rebuilds the whole
                // template through SetView.
                _editMode = value;

                if (_editMode)
                {   // エディット
                    // Edit mode uses a white background and check mode WhiteSmoke, matching the
                    // outer row borders that SetView builds for each mode.
                    Background = Brushes.White;
                    Focusable = false;
                }
                else
                {   // 通常
                    Background = Brushes.WhiteSmoke;
                    Focusable = false;
                }

                SetView();
            }
        }

        /// <summary>
        /// One context menu shared by the tree background and by each row in check mode; its items
        /// are added once in SetEvent.
        /// </summary>
        private ContextMenu _menu = new ContextMenu();
        private bool _useContextMenu = true;

        /// <summary>
        /// When false, both right-click handlers leave the menu closed, although the menu is still
        /// built.
        /// </summary>
        public bool UseContextMenu
        {
            get { return _useContextMenu; }
            set { _useContextMenu = value; }
        }
        #endregion

        /// <summary>
        /// SetView runs before SetEvent, so the first template is built in check mode (_editMode
        /// starts false). SetEvent then attaches the handlers and the menu items exactly once.
        /// </summary>
        public LibraryGroupTreeView()
        {
            SetView();
            SetEvent();
        }

        private void SetEvent()
        {
            // SetEvent sets the check-mode background. The EditMode setter changes it later when
            // the mode changes.
            Background = Brushes.WhiteSmoke;
            BorderThickness = new Thickness(0);

            SelectedItemChanged += LibraryGroupTreeView_SelectedItemChanged;
            MouseRightButtonUp += new MouseButtonEventHandler(LibraryGroupTreeView_MouseRightButtonUp);
            PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(LibraryGroupTreeView_PreviewGotKeyboardFocus);
            LostFocus += new RoutedEventHandler(LibraryGroupTreeView_LostFocus);
            IsKeyboardFocusWithinChanged += new DependencyPropertyChangedEventHandler(LibraryGroupTreeView_IsKeyboardFocusWithinChanged);

            // ポップアップメニュー
            MenuItem uncheck = new MenuItem();
            // The underscores in the headers mark the access keys of the menu items.
            uncheck.Header = "_Uncheck All Group";
            uncheck.Click += new RoutedEventHandler(popUncheckAll_Click);
            MenuItem edit = new MenuItem();
            edit.Header = "_Edit Group...";
            edit.Click += new RoutedEventHandler(popGroupEdit_Click);

            _menu.Items.Add(uncheck);
            _menu.Items.Add(new Separator());
            _menu.Items.Add(edit);
            // The menu is opened by setting IsOpen rather than through the ContextMenu property,
            // so PlacementTarget is what ties its position to this tree.
            _menu.PlacementTarget = this;
        }

        /// <summary>
        /// Detaches the five handlers added in SetEvent. The menu item click handlers and the
        /// owner's subscriptions to this control's events stay attached.
        /// </summary>
        public void Free()
        {
            SelectedItemChanged -= LibraryGroupTreeView_SelectedItemChanged;
            MouseRightButtonUp -= LibraryGroupTreeView_MouseRightButtonUp;
            PreviewGotKeyboardFocus -= LibraryGroupTreeView_PreviewGotKeyboardFocus;
            LostFocus -= LibraryGroupTreeView_LostFocus;
            IsKeyboardFocusWithinChanged -= LibraryGroupTreeView_IsKeyboardFocusWithinChanged;
        }

        /// <summary>
        /// 見た目の設定
        /// </summary>
        private void SetView()
        {
            // ＴｒｅｅＶｉｅｗパディング分の補正
            if (_editMode)
            {
                // The negative left padding shifts the rows 16 units left, taking back the
                // TreeView's first indent. Edit mode gets 10 units of top padding against 4 in
                // check mode.
                Padding = new Thickness(-16.0, 10.0, 0, 0);
            }
            else
            {
                Padding = new Thickness(-16.0, 4.0, 0, 0);
            }

            // ItemTemplateの作成
            Style _style = new Style();
            // The control's Style is replaced on every SetView with one that only disables
            // horizontal scrolling, so any other style set on this tree is dropped each time.
            _style.TargetType = typeof(TreeView);
            Setter _set = new Setter();
            // 横スクロールバーを非表示に
            _set.Property = ScrollViewer.HorizontalScrollBarVisibilityProperty;
            _set.Value = System.Windows.Controls.ScrollBarVisibility.Disabled;
            _style.Setters.Add(_set);
            Style = _style;

            // ｵｰﾊﾞｰ状態時に若干枠を広げる為に包む箱
            FrameworkElementFactory _noSel = new FrameworkElementFactory(typeof(Border));
            // The outer border's 2-unit padding on the left and right is cancelled by a -2 margin.
            // The row keeps its place while the inner border gets 2 units of room on each side for
            // the hover frame.
            _noSel.SetValue(Border.PaddingProperty, new Thickness(2.0, 0, 2.0, 0));
            _noSel.SetValue(Border.MarginProperty, new Thickness(-2.0, 0, -2.0, 0));
            _noSel.SetValue(Border.BorderThicknessProperty, new Thickness(1.0));
            _noSel.SetValue(Border.SnapsToDevicePixelsProperty, true);

            FrameworkElementFactory _item = new FrameworkElementFactory(typeof(Border));
            // The name "Border" is what the template triggers below use as the target of their
            // setters.
            _item.Name = "Border";
            _item.SetValue(Border.PaddingProperty, new Thickness(2.0, 0.5, 0, 0.5));
            _item.SetValue(Border.BorderThicknessProperty, new Thickness(1.0));
            _item.SetValue(Border.CornerRadiusProperty, new CornerRadius(3d));
            _item.SetValue(Border.SnapsToDevicePixelsProperty, true);
            _item.SetValue(Border.TagProperty, true);
            _noSel.AppendChild(_item);

            // In edit mode the inner border's colors bind to BackgroundBrush and BorderBrush on
            // the row's item, so the model decides how an active or selected row looks.
            if (_editMode)
            {   // エディットタイプ
                _noSel.SetValue(Border.BackgroundProperty, Brushes.White);
                _noSel.SetValue(Border.BorderBrushProperty, Brushes.White);

                // テンプレート側のアクティブ制御用
                _item.SetBinding(Border.BackgroundProperty, new Binding("BackgroundBrush"));
                _item.SetBinding(Border.BorderBrushProperty, new Binding("BorderBrush"));
            }
            else
            {   // チェックタイプ
                _noSel.SetValue(Border.BackgroundProperty, Brushes.WhiteSmoke);
                _noSel.SetValue(Border.BorderBrushProperty, Brushes.WhiteSmoke);
                // In check mode a right-click on a row opens the menu itself and marks the event
                // handled, so the tree-level handler does not open it a second time.
                _noSel.AddHandler(Border.MouseRightButtonUpEvent, new MouseButtonEventHandler(CheckButton_MouseRightButtonUp));
            }

            FrameworkElementFactory _stack = new FrameworkElementFactory(typeof(StackPanel));
            _stack.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            _item.AppendChild(_stack);

            if (!_editMode)
            {   // チェックタイプのみチェックボタンを表示
                // Only check mode adds a check box; in edit mode each row holds only the name
                // text.
                FrameworkElementFactory _chk = new FrameworkElementFactory(typeof(CheckBox));
                // IsChecked binds to the item's IsChecked and writes the toggled value back before
                // Click is raised, so CheckButton_Click reports a model that already holds the new
                // state.
                _chk.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked"));
                _chk.SetValue(CheckBox.FocusableProperty, false);       // フォーカス制御
                _chk.SetValue(CheckBox.VerticalAlignmentProperty, VerticalAlignment.Center);
                _chk.AddHandler(CheckBox.ClickEvent, new RoutedEventHandler(CheckButton_Click));
                // Tag carries the item's Model property, which CheckButton_Click casts to
                // LibraryGroupModel, so Model must return that type.
                _chk.SetBinding(CheckBox.TagProperty, new Binding("Model"));
                // The check box also gets the mouse-down handler, but that handler acts only when
                // the sender is a TextBlock, so for the box it does nothing.
                _chk.AddHandler(CheckBox.MouseDownEvent, new MouseButtonEventHandler(CheckButton_MouseDown));
                _stack.AppendChild(_chk);
            }

            FrameworkElementFactory _text = new FrameworkElementFactory(typeof(TextBlock));
            // GroupName is shown read-only; renaming is not done in this template.
            _text.SetBinding(TextBlock.TextProperty, new Binding("GroupName"));
            _text.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
            _text.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
            // Horizontal scrolling is disabled by the style, so long names are cut at a word
            // boundary with an ellipsis instead of widening the row.
            _text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
            _text.SetValue(TextBlock.MarginProperty, new Thickness(8.0, 0.0, 8.0, 0));
            _text.SetBinding(TextBlock.TagProperty, new Binding("Model"));
            // A left mouse-down on the name toggles the group in check mode, so the label behaves
            // like part of the check box.
            _text.AddHandler(TextBlock.MouseDownEvent, new MouseButtonEventHandler(CheckButton_MouseDown));
            _stack.AppendChild(_text);

            HierarchicalDataTemplate _tmpl = new HierarchicalDataTemplate();
            _tmpl.DataType = typeof(LibraryGroupModel);

            // ChildModels supplies each group's subgroups, so the same template is applied at
            // every level of the tree.
            _tmpl.ItemsSource = new Binding("ChildModels");
            _tmpl.VisualTree = _noSel;

            // Hovering in edit mode paints the named inner border with the list's hover brushes,
            // while check mode uses the selected brushes for hover.
            if (_editMode)
            {
                MultiTrigger _hov = new MultiTrigger();
                _hov.Conditions.Add(new Condition(Border.IsMouseOverProperty, true));

                _hov.Setters.Add(
                    new Setter(Border.BackgroundProperty,
                        CustomListView.Config.HoverBackgroundBrush, "Border"));
                _hov.Setters.Add(
                    new Setter(Border.BorderBrushProperty,
                        CustomListView.Config.HoverBorderBrush, "Border"));
                _tmpl.Triggers.Add(_hov);

                MultiTrigger _sel = new MultiTrigger();
                _sel.Conditions.Add(new Condition(Border.TagProperty, null));
                _sel.Setters.Add(
                    new Setter(Border.BackgroundProperty,
                        CustomListView.Config.SelectedBackgroundBrush, "Border"));
                _sel.Setters.Add(
                    new Setter(Border.BorderBrushProperty,
                        CustomListView.Config.SelectedBorderBrush, "Border"));
            }
            else
            {
                MultiTrigger _hov = new MultiTrigger();
                _hov.Conditions.Add(new Condition(Border.IsMouseOverProperty, true));

                _hov.Setters.Add(
                    new Setter(Border.BackgroundProperty,
                        CustomListView.Config.SelectedBackgroundBrush, "Border"));
                _hov.Setters.Add(
                    new Setter(Border.BorderBrushProperty,
                        CustomListView.Config.SelectedBorderBrush, "Border"));
                _tmpl.Triggers.Add(_hov);
            }

            // ItemTemplate is assigned last, after the template's visual tree and hover trigger
            // are complete.
            ItemTemplate = _tmpl;
        }

        /// <summary>
        /// コンテキストメニューを開く
        /// </summary>
        private void LibraryGroupTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_useContextMenu)
            {
                // Opening does not depend on where the click landed or on the current selection.
                _menu.IsOpen = true;
            }
        }

        private void CheckButton_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            // コンテキストメニューを開く
            if (_useContextMenu)
            {
                _menu.IsOpen = true;
            }
        }

        private void CheckButton_Click(object sender, RoutedEventArgs e)
        {
            // The sender is the check box whose Tag holds the bound model; the cast throws if that
            // Tag is not a LibraryGroupModel.
            if (LibraryGroupCheckChagned != null)
            {
                LibraryGroupCheckChagned((LibraryGroupModel)((CheckBox)sender).Tag);
            }
        }

        private void CheckButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The exact type test lets only the name text react here; the check box reports its
            // changes through its Click event instead.
            if (sender.GetType().Equals(typeof(TextBlock)))
            {
                LibraryGroupModel model = (LibraryGroupModel)((TextBlock)sender).Tag;
                // Acts only in check mode, on the left button, and when the row has a model. The
                // model is flipped here and then reported just like a check-box click.
                if (!_editMode && e.LeftButton == MouseButtonState.Pressed && (model != null))
                {   // XAMLの方でアレしたら１度クリックが効かなくなったので
                    model.IsChecked = !model.IsChecked;
                    if (LibraryGroupCheckChagned != null)
                    {
                        LibraryGroupCheckChagned((LibraryGroupModel)((TextBlock)sender).Tag);
                    }
                }
            }
        }

        /// <summary>
        /// CheckBoxの全てのチェックを外す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popUncheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (LibraryGroupUncheckAll != null)
            {
                // Subscribers get null and have to act on every group themselves.
                LibraryGroupUncheckAll(null);
            }
        }

        /// <summary>
        /// グループエディット
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popGroupEdit_Click(object sender, RoutedEventArgs e)
        {
            // The editor opens as a modal dialog owned by the application's main window, whichever
            // window holds this tree.
            GroupEditWindow _edit = new GroupEditWindow();
            _edit.ShowDialog(App.Current.MainWindow);
        }

        private void LibraryGroupTreeView_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // This runs before focus moves in. Only an entry from outside the tree, while it is
            // not already marked focused, sets the flag and activates the selected model; moves
            // between elements that are already inside are skipped.
            if (!IsKeyboardFocusWithin && (!_hasFocus))
            {
                _hasFocus = true;
                if (SelectedItem != null)
                {
                    ((LibraryGroupModel)SelectedItem).IsActive = true;
                }
                InputMethod.Current.ImeState = InputMethodState.Off;
            }
        }

        private void LibraryGroupTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Clears IsSelected on the model being left and sets it on the new one. Either side
            // may be null or not a model, and it is then skipped.
            if (e.OldValue != null)
            {
                LibraryGroupModel oldModel = e.OldValue as LibraryGroupModel;
                if (oldModel != null)
                {
                    oldModel.IsSelected = false;
                }
            }
            if (e.NewValue != null)
            {
                LibraryGroupModel newModel = e.NewValue as LibraryGroupModel;
                if (newModel != null)
                {
                    newModel.IsSelected = true;
                }
            }
        }

        private void LibraryGroupTreeView_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles up from child elements, so the active state is cleared only when
            // keyboard focus has left the whole tree, not one row.
            if (!IsKeyboardFocusWithin)
            {
                _hasFocus = false;
                if (SelectedItem != null)
                {
                    ((LibraryGroupModel)SelectedItem).IsActive = false;
                }
            }
        }
        
        private void LibraryGroupTreeView_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Clears the active state when keyboard focus leaves the tree while the main window is
            // inactive; while the main window is active, the LostFocus handler does this.
            if (!((bool)e.NewValue) && !App.Current.MainWindow.IsActive)
            {
                _hasFocus = false;
                if (SelectedItem != null)
                {
                    ((LibraryGroupModel)SelectedItem).IsActive = false;
                }
            }
        }
    }
}
