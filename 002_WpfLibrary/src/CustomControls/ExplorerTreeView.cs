/*
 * Shows the logical drives as the roots of a WPF TreeView whose items are DirectoryDataModel
 * objects. A hierarchical template takes each node's children from ChildDirectories and binds
 * expansion two-way to IsOpened, so opening a node is left to the model. Selection and focus
 * changes set the models' IsSelected and IsActive flags, and the template's border takes its
 * brushes from the model. A right click selects its node on press and reports that node on
 * release, so a handler can act on the node it just selected. The commands act on SelectedPath and
 * do nothing while it is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WpfLibrary.Components;
using WpfLibrary.Models;

namespace WpfLibrary.CustomControls
{
    /// <summary>
    /// Folder tree with the drives as roots. Each node is a DirectoryDataModel that loads its
    /// subfolders when first opened; the node colours come from the model (selected, selected in
    /// an inactive tree).
    /// </summary>
    public class ExplorerTreeView : TreeView
    {
        public delegate void PathSelectedHandler(object sender, string path);
        public delegate void ItemMouseRightButtonUpHandler(DirectoryDataModel model);

        /// <summary>Raised with the folder of the newly selected node.</summary>
        public event PathSelectedHandler PathSelected;
        /// <summary>Raised after a right click has selected a node.</summary>
        public event ItemMouseRightButtonUpHandler ItemMouseRightButtonUp;

        /// <summary>
        /// Bound as ItemsSource in the constructor; GetDrives clears and refills this same instance
        /// rather than replacing it.
        /// </summary>
        private DirectoryDataModelCollection _drives = new DirectoryDataModelCollection();

        /// <summary>
        /// True while the tree holds the keyboard focus, or the logical focus of its scope while a
        /// menu has the keyboard.
        /// </summary>
        public bool HasFocus
        {
            get
            {
                // When the keyboard focus is elsewhere, the element holding logical focus in the
                // tree's focus scope is checked; IsAncestorOf accepts any TreeViewItem inside the
                // tree. An element that is not a Visual fails the cast and gives false.
                if (IsKeyboardFocusWithin) return true;
                Visual focused = FocusManager.GetFocusedElement(FocusManager.GetFocusScope(this)) as Visual;
                return focused != null && (focused == this || IsAncestorOf(focused));
            }
        }

        /// <summary>
        /// The folder of the selected node, or "" with none.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                // SelectedItem is the data item rather than its container because the tree is
                // filled through ItemsSource.
                DirectoryDataModel model = SelectedItem as DirectoryDataModel;
                return model != null ? model.DirectoryName : string.Empty;
            }
        }

        public ExplorerTreeView()
        {
            // The template and container style are set before ItemsSource, so the first containers
            // generated already use them.
            SetView();
            ItemsSource = _drives;
            PreviewMouseRightButtonDown += ExplorerTreeView_PreviewMouseRightButtonDown;
            MouseRightButtonUp += ExplorerTreeView_MouseRightButtonUp;
            GetDrives();
        }

        /// <summary>
        /// Refills the roots with the drives.
        /// </summary>
        public void GetDrives()
        {
            _drives.Clear();
            // Each entry is a drive root such as "C:\", and each becomes one root model.
            foreach (string drive in Directory.GetLogicalDrives())
            {
                _drives.Add(new DirectoryDataModel(drive));
            }
        }

        public void Open()
        {
            if (SelectedPath != string.Empty) Utility.FileOpen(SelectedPath);
        }

        public void ShowInExplorer()
        {
            if (SelectedPath != string.Empty) Utility.ShowInExplorer(SelectedPath);
        }

        public void ShowProperty()
        {
            if (SelectedPath != string.Empty) Shell.ShowPropertyWindow(new List<string>() { SelectedPath });
        }

        public void CopyToClipboard()
        {
            // The folder goes on the clipboard as a one-item file-drop list, so it can be pasted
            // as a file.
            if (SelectedPath != string.Empty) Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { SelectedPath }));
        }

        public void CopyPathToClipboard()
        {
            if (SelectedPath != string.Empty) Clipboard.SetText(SelectedPath);
        }

        /// <summary>
        /// Keeps the models' selected flag in step with the tree and reports the new folder.
        /// </summary>
        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            DirectoryDataModel oldModel = e.OldValue as DirectoryDataModel;
            // The old node is cleared before the new one is set, so a single selection change
            // leaves only the new model flagged through this path.
            if (oldModel != null) oldModel.IsSelected = false;
            DirectoryDataModel newModel = e.NewValue as DirectoryDataModel;
            if (newModel != null)
            {
                // IsActive records whether the tree holds the focus at this moment. A selection
                // made in code while the focus is elsewhere shows the inactive colours until the
                // focus comes in.
                newModel.IsActive = IsKeyboardFocusWithin;
                newModel.IsSelected = true;
            }

            // The base class raises SelectedItemChanged only after the models' flags are already
            // updated.
            base.OnSelectedItemChanged(e);

            // Nodes flagged IsDummy never raise PathSelected.
            if (newModel != null && !newModel.IsDummy && PathSelected != null)
            {
                PathSelected(this, newModel.DirectoryName);
            }
        }

        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);
            DirectoryDataModel model = SelectedItem as DirectoryDataModel;
            // Only the currently selected model follows the focus. Other models keep whatever
            // IsActive value they last had.
            if (model != null) model.IsActive = (bool)e.NewValue;
        }

        /// <summary>
        /// Node look: icon and name in a border that takes the model's brushes, hover brushes
        /// from CustomListView.Config; the tree's own selection colours are turned off.
        /// </summary>
        private void SetView()
        {
            FrameworkElementFactory icon = new FrameworkElementFactory(typeof(Image));
            icon.SetBinding(Image.SourceProperty, new Binding("Icon"));
            icon.SetValue(FrameworkElement.WidthProperty, 16d);
            icon.SetValue(FrameworkElement.HeightProperty, 16d);

            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));
            text.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
            text.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 2, 0));
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(icon);
            panel.AppendChild(text);

            // The name "Border" lets the hover trigger's SourceName and its setters' TargetName
            // refer to this element.
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border), "Border");
            border.SetBinding(Border.BackgroundProperty, new Binding("BackgroundBrush"));
            border.SetBinding(Border.BorderBrushProperty, new Binding("BorderBrush"));
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(3));
            border.SetValue(Border.PaddingProperty, new Thickness(2, 0.5, 2, 0.5));
            border.SetValue(UIElement.SnapsToDevicePixelsProperty, true);
            border.AppendChild(panel);

            HierarchicalDataTemplate template = new HierarchicalDataTemplate(typeof(DirectoryDataModel));
            template.ItemsSource = new Binding("ChildDirectories");
            template.VisualTree = border;
            template.Triggers.Add(CreateHoverTrigger());
            ItemTemplate = template;

            Style itemStyle = new Style(typeof(TreeViewItem));
            // Two-way binding lets a click on the expander set IsOpened on the model, and lets the
            // model open a node from code.
            itemStyle.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsOpened") { Mode = BindingMode.TwoWay }));
            ItemContainerStyle = itemStyle;

            // These system brush keys are overridden in the tree's own resources, which turns off
            // the built-in TreeViewItem selection highlight. The model-bound border brushes are
            // then the only selection cue.
            Resources[SystemColors.HighlightBrushKey] = Brushes.Transparent;
            Resources[SystemColors.HighlightTextBrushKey] = Brushes.Black;
            Resources[SystemColors.InactiveSelectionHighlightBrushKey] = Brushes.Transparent;
            Resources[SystemColors.InactiveSelectionHighlightTextBrushKey] = Brushes.Black;
            Resources[SystemColors.ControlBrushKey] = Brushes.Transparent;
        }

        private static Trigger CreateHoverTrigger()
        {
            Trigger hover = new Trigger() { Property = UIElement.IsMouseOverProperty, Value = true, SourceName = "Border" };
            // The brushes are read from CustomListView.Config when the trigger is built. Assigning
            // new brushes to Config afterwards does not reach trees that already exist.
            hover.Setters.Add(new Setter(Border.BackgroundProperty, CustomListView.Config.HoverBackgroundBrush, "Border"));
            hover.Setters.Add(new Setter(Border.BorderBrushProperty, CustomListView.Config.HoverBorderBrush, "Border"));
            return hover;
        }

        /// <summary>
        /// A right click selects its node first, as in Explorer.
        /// </summary>
        private void ExplorerTreeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked visual to its TreeViewItem. A click on empty space gives
            // null and changes nothing.
            TreeViewItem item = Utility.GetParentDependencyObject(e.OriginalSource as DependencyObject, typeof(TreeViewItem)) as TreeViewItem;
            if (item != null)
            {
                // Focus is taken before the item is selected, so OnSelectedItemChanged sees
                // IsKeyboardFocusWithin as true and marks the node active.
                item.Focus();
                item.IsSelected = true;
            }
        }

        private void ExplorerTreeView_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = Utility.GetParentDependencyObject(e.OriginalSource as DependencyObject, typeof(TreeViewItem)) as TreeViewItem;
            // A container's DataContext is its model, so the node under the pointer is found
            // without reading SelectedItem.
            DirectoryDataModel model = item != null ? item.DataContext as DirectoryDataModel : null;
            if (model != null && ItemMouseRightButtonUp != null)
            {
                ItemMouseRightButtonUp(model);
                // The event is marked handled only when a subscriber took it; otherwise it keeps
                // bubbling.
                e.Handled = true;
            }
        }
    }
}
