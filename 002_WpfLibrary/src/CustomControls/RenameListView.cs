/*
 * Shows a list of files for batch renaming. A target FileListView's items are wrapped in
 * RenameModel objects, shown through column templates built in code, and each one gets a proposed
 * NewName. A SetMode call stores the rename settings in instance fields and calls Update, which
 * clears every preview and rebuilds it for the selected rows only; each selection change runs
 * Update again. SetNewName moves each pending preview into CurrentName and marks the row edited,
 * while Reset and ResetAll bring back the original display name. The static RenameConfig holds one
 * column layout for every instance, and the sorting, Shift-key search, clipboard, drag and
 * context-menu handlers all work on the same model collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WpfLibrary.Components;
using WpfLibrary.Converters;
using WpfLibrary.Models;
using Clipboard = System.Windows.Clipboard;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DragDrop = System.Windows.DragDrop;
using DragDropEffects = System.Windows.DragDropEffects;
using DragEventArgs = System.Windows.DragEventArgs;
using Image = System.Windows.Controls.Image;
using IValueConverter = System.Windows.Data.IValueConverter;
using IDataObject = System.Windows.IDataObject;
using IInputElement = System.Windows.IInputElement;
using ListViewItem = System.Windows.Controls.ListViewItem;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using SizeConverter = WpfLibrary.Converters.SizeConverter;

namespace WpfLibrary.CustomControls
{
    /// <summary>
    /// Extends CustomListView with a private RenameModelCollection as its ItemsSource. Every
    /// operation below works either on that collection or on SelectedItems, and both hold the same
    /// RenameModel instances.
    /// </summary>
    public class RenameListView : CustomListView
    {
        /// <summary>
        /// Signature of FileDoubleClicked. filename carries the item's Filename path, or an empty
        /// string when FocusedFile finds no row.
        /// </summary>
        public delegate void FileDoubleClickedHandler(object sender, string filename);

        /// <summary>
        /// Sort orders used by Sort(ref...). The first seven are ascending and the Descending
        /// members mirror them. In every order, directories are placed before files.
        /// </summary>
        public enum RenameSortKey : int
        {
            IsEdited,
            Filename,
            CurrentName,
            NewName,
            Size,
            Type,
            Date,

            IsEditedDescending,
            FilenameDescending,
            CurrentNameDescending,
            NewNameDescending,
            SizeDescending,
            TypeDescending,
            DateDescending,
        }

        /// <summary>
        /// Rename operations chosen through the SetMode methods. Update has cases only for the ADD_
        /// members and REMOVE_STRING; any other value leaves every NewName empty after Update's
        /// reset loop.
        /// </summary>
        public enum RenameStyle : int
        {
            ADD_ORIGINAL_STRING,
            ADD_ORIGINAL_NUMBER,
            ADD_ORIGINAL_ALPHABET,
            ADD_STRING_NUMBER,
            ADD_STRING_ALPHABET,
            REMOVE_STRING,
            REPLACE_STRING,
            REPLACE_EXTENTION,
            TRANSFORM_UPPERCASE,
            TRANSFORM_LOWERCASE,
            TRANSFORM_CAPITALIZE,
            TRANSFORM_ONEBYTE,
            TRANSFORM_TWOBYTE,
            TRANSFORM_DIGIT,
            MANUAL
        }

        /// <summary>
        /// Where CombineString and RemoveString apply their text. CombineString treats NONE like
        /// END and appends. RemoveString uses NONE to delete every occurrence of a given string.
        /// </summary>
        public enum RenamePositionType : int
        {
            NONE,
            START,
            END,
            INDEX
        }

        /// <summary>
        /// Column layout shared by the whole process, because every RenameListView constructor
        /// assigns this same ColumnDatas. The static fields hold header texts, widths and
        /// visibility. The change handlers copy reported changes back into those fields, so a later
        /// UpdateColumnDatas rebuilds the columns with the updated values.
        /// </summary>
        public static class RenameConfig
        {
            /// <summary>
            /// After UpdateColumnDatas it holds seven columns in this order: edited marker, current
            /// name, new name, size, type, date and filename.
            /// </summary>
            public static CustomListView.ColumnDataCollection ColumnDatas;

            /// <summary>
            /// The change handlers and RenameListView_ColumnHeaderClicked identify columns by these
            /// texts, so any change to them must happen before UpdateColumnDatas builds the
            /// columns. UpdateColumnDatas gives the edited-marker column string.Empty, not
            /// IsEditedHeaderText.
            /// </summary>
            public static string IsEditedHeaderText;
            public static string CurrentNameHeaderText;
            public static string NewNameHeaderText;
            public static string SizeHeaderText;
            public static string TypeHeaderText;
            public static string DateHeaderText;
            public static string FilenameHeaderText;

            /// <summary>
            /// Starting widths. HeaderWidthChanged overwrites them whenever ColumnDatas reports a
            /// new width for the matching header.
            /// </summary>
            public static double CurrentNameHeaderWidth;
            public static double NewNameHeaderWidth;
            public static double SizeHeaderWidth;
            public static double TypeHeaderWidth;
            public static double DateHeaderWidth;
            public static double FilenameHeaderWidth;

            /// <summary>
            /// Only these four columns are built with EnableHidden true; the edited marker and both
            /// name columns are always visible. Filename starts hidden and the other three start
            /// shown.
            /// </summary>
            public static bool SizeHeaderVisible;
            public static bool TypeHeaderVisible;
            public static bool DateHeaderVisible;
            public static bool FilenameHeaderVisible;

            /// <summary>
            /// Defaults are assigned before the handlers are attached and before UpdateColumnDatas
            /// runs, because UpdateColumnDatas reads every text, width and visibility field.
            /// </summary>
            static RenameConfig()
            {
                ColumnDatas = new CustomListView.ColumnDataCollection();

                IsEditedHeaderText = "Edited";

                CurrentNameHeaderText = "Current Name";
                NewNameHeaderText = "New Name";
                SizeHeaderText = "Size";
                TypeHeaderText = "Type";
                DateHeaderText = "Date Modified";
                FilenameHeaderText = "Filename";

                CurrentNameHeaderWidth = 120;
                NewNameHeaderWidth = 120;
                SizeHeaderWidth = 120;
                TypeHeaderWidth = 120;
                DateHeaderWidth = 120;
                FilenameHeaderWidth = 120;

                SizeHeaderVisible = true;
                TypeHeaderVisible = true;
                DateHeaderVisible = true;
                FilenameHeaderVisible = false;

                // Attached before the first UpdateColumnDatas so that any change reported
                // afterwards flows back into the static fields.
                ColumnDatas.HeaderWidthChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeaderWidthChanged);
                ColumnDatas.HeadeVisibleChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeadeVisibleChanged);

                UpdateColumnDatas();
            }

            /// <summary>
            /// Finds the changed column by its header text. A null data sets all four hideable
            /// flags to true, including Filename, which starts hidden. Headers that match none of
            /// the four, such as the name columns, are ignored.
            /// </summary>
            static void ColumnDatas_HeadeVisibleChanged(CustomListView sender, CustomListView.ColumnData data)
            {
                if (data == null)
                {
                    SizeHeaderVisible = true;
                    TypeHeaderVisible = true;
                    DateHeaderVisible = true;
                    FilenameHeaderVisible = true;
                }
                else if (data.HeaderText == SizeHeaderText)
                {
                    SizeHeaderVisible = data.IsVisible;
                }
                else if (data.HeaderText == TypeHeaderText)
                {
                    TypeHeaderVisible = data.IsVisible;
                }
                else if (data.HeaderText == DateHeaderText)
                {
                    DateHeaderVisible = data.IsVisible;
                }
                else if (data.HeaderText == FilenameHeaderText)
                {
                    FilenameHeaderVisible = data.IsVisible;
                }
            }

            /// <summary>
            /// Uses the same header-text match for widths. The untitled edited column matches
            /// nothing, so its width of 30 is not stored. data is dereferenced directly here, so a
            /// non-null value is required, unlike in the visibility handler.
            /// </summary>
            static void ColumnDatas_HeaderWidthChanged(CustomListView sender, CustomListView.ColumnData data)
            {
                if (data.HeaderText == CurrentNameHeaderText)
                {
                    CurrentNameHeaderWidth = data.HeaderWidth;
                }
                else if (data.HeaderText == NewNameHeaderText)
                {
                    NewNameHeaderWidth = data.HeaderWidth;
                }
                else if (data.HeaderText == SizeHeaderText)
                {
                    SizeHeaderWidth = data.HeaderWidth;
                }
                else if (data.HeaderText == TypeHeaderText)
                {
                    TypeHeaderWidth = data.HeaderWidth;
                }
                else if (data.HeaderText == DateHeaderText)
                {
                    DateHeaderWidth = data.HeaderWidth;
                }
                else if (data.HeaderText == FilenameHeaderText)
                {
                    FilenameHeaderWidth = data.HeaderWidth;
                }
            }

            /// <summary>
            /// Rebuilds the column list from the static fields. Clear comes first so that repeated
            /// calls do not duplicate columns, and the Add order fixes the on-screen order. Every
            /// call creates a fresh template for each column.
            /// </summary>
            public static void UpdateColumnDatas()
            {
                ColumnDatas.Clear();

                // Edited marker column: empty header, fixed width of 30, and EnableHidden false.
                // RenameListView_ColumnHeaderClicked recognizes this column by its empty text.
                CustomListView.ColumnData vIsEditedData = new CustomListView.ColumnData();
                vIsEditedData.HeaderText = string.Empty;
                vIsEditedData.HeaderWidth = 30;
                vIsEditedData.EnableHidden = false;
                vIsEditedData.IsVisible = true;
                vIsEditedData.Template = GetIsEditedNameTemplete();
                ColumnDatas.Add(vIsEditedData);

                CustomListView.ColumnData vCurrentNameData = new CustomListView.ColumnData();
                vCurrentNameData.HeaderText = CurrentNameHeaderText;
                vCurrentNameData.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
                vCurrentNameData.HeaderWidth = CurrentNameHeaderWidth;
                vCurrentNameData.EnableHidden = false;
                vCurrentNameData.IsVisible = true;
                vCurrentNameData.Template = GetCurrentNameTemplete();
                ColumnDatas.Add(vCurrentNameData);

                CustomListView.ColumnData vNewNameData = new CustomListView.ColumnData();
                vNewNameData.HeaderText = NewNameHeaderText;
                vNewNameData.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
                vNewNameData.HeaderWidth = NewNameHeaderWidth;
                vNewNameData.EnableHidden = false;
                vNewNameData.IsVisible = true;
                vNewNameData.Template = GetNewNameTemplete();
                ColumnDatas.Add(vNewNameData);

                // The Size header is right-aligned to match the right-aligned text that
                // GetSizeTemplete produces.
                CustomListView.ColumnData vSizeColumnData = new CustomListView.ColumnData();
                vSizeColumnData.HeaderText = SizeHeaderText;
                vSizeColumnData.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
                vSizeColumnData.HeaderWidth = SizeHeaderWidth;
                vSizeColumnData.EnableHidden = true;
                vSizeColumnData.IsVisible = SizeHeaderVisible;
                vSizeColumnData.Template = GetSizeTemplete();
                ColumnDatas.Add(vSizeColumnData);

                CustomListView.ColumnData vTypeColumnData = new CustomListView.ColumnData();
                vTypeColumnData.HeaderText = TypeHeaderText;
                vTypeColumnData.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
                vTypeColumnData.HeaderWidth = TypeHeaderWidth;
                vTypeColumnData.EnableHidden = true;
                vTypeColumnData.IsVisible = TypeHeaderVisible;
                vTypeColumnData.Template = GetTypeTemplete();
                ColumnDatas.Add(vTypeColumnData);

                CustomListView.ColumnData vDateModifiedData = new CustomListView.ColumnData();
                vDateModifiedData.HeaderText = DateHeaderText;
                vDateModifiedData.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
                vDateModifiedData.HeaderWidth = DateHeaderWidth;
                vDateModifiedData.EnableHidden = true;
                vDateModifiedData.IsVisible = DateHeaderVisible;
                vDateModifiedData.Template = GetDateTemplete();
                ColumnDatas.Add(vDateModifiedData);

                CustomListView.ColumnData vFilenameData = new CustomListView.ColumnData();
                vFilenameData.HeaderText = FilenameHeaderText;
                vFilenameData.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
                vFilenameData.HeaderWidth = FilenameHeaderWidth;
                vFilenameData.EnableHidden = true;
                vFilenameData.IsVisible = FilenameHeaderVisible;
                vFilenameData.Template = GetFilenameTemplete();
                ColumnDatas.Add(vFilenameData);
            }

            /// <summary>
            /// Builds the cell in code with FrameworkElementFactory. The text comes from IsEdited
            /// through IsEditedConverter. The foreground binds to the path Model, which
            /// RenameModel.IsEdited announces again so the color refreshes when a row changes
            /// state. DataType is FileDataModel, the base class of RenameModel.
            /// </summary>
            static DataTemplate GetIsEditedNameTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                Binding _binding = new Binding("IsEdited");
                _binding.Converter = new IsEditedConverter();
                _factory.SetBinding(TextBlock.TextProperty, _binding);

                _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _factory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                _factory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// A horizontal StackPanel holding a 16x16 icon from IconConverter followed by
            /// CurrentName. The text updates whenever ApplyNewName or ResetName raises a
            /// CurrentName change.
            /// </summary>
            static DataTemplate GetCurrentNameTemplete()
            {
                FrameworkElementFactory _iconFactory = new FrameworkElementFactory(typeof(Image));

                Binding _binding = new Binding("Model");
                _binding.Converter = new IconConverter();
                _iconFactory.SetBinding(Image.SourceProperty, _binding);

                _iconFactory.SetValue(Image.WidthProperty, 16d);
                _iconFactory.SetValue(Image.HeightProperty, 16d);

                FrameworkElementFactory _textFactory = new FrameworkElementFactory(typeof(TextBlock));

                _textFactory.SetBinding(TextBlock.TextProperty, new Binding("CurrentName"));

                _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _textFactory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _textFactory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                _textFactory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(StackPanel));
                _factory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

                _factory.AppendChild(_iconFactory);
                _factory.AppendChild(_textFactory);

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// NewName uses a fixed black brush instead of RenameColorConverter, so the preview
            /// column keeps one color whatever the edited state. An empty NewName, meaning no
            /// pending change, shows a blank cell.
            /// </summary>
            static DataTemplate GetNewNameTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                _factory.SetBinding(TextBlock.TextProperty, new Binding("NewName"));
                _factory.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                _factory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// SizeConverter formats FileSize as text. Stretch combined with right text alignment
            /// puts the value flush against the cell's right edge.
            /// </summary>
            static DataTemplate GetSizeTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                Binding _binding = new Binding("FileSize");
                _binding.Converter = new SizeConverter();
                _factory.SetBinding(TextBlock.TextProperty, _binding);

                _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _factory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                _factory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                _factory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// Shows TypeName exactly as the model supplies it, with no converter.
            /// </summary>
            static DataTemplate GetTypeTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                _factory.SetBinding(TextBlock.TextProperty, new Binding("TypeName"));

                Binding _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _factory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// DateConverter formats FileDate as text; the color follows the same Model binding as
            /// the other columns.
            /// </summary>
            static DataTemplate GetDateTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                Binding _binding = new Binding("FileDate");
                _binding.Converter = new DateConverter();
                _factory.SetBinding(TextBlock.TextProperty, _binding);

                _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _factory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }

            /// <summary>
            /// Shows DisplayName, which stays fixed while CurrentName changes. DisplayName is also
            /// the value ResetName restores.
            /// </summary>
            static DataTemplate GetFilenameTemplete()
            {
                FrameworkElementFactory _factory = new FrameworkElementFactory(typeof(TextBlock));

                _factory.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));

                Binding _binding = new Binding("Model");
                _binding.Converter = new RenameColorConverter();
                _factory.SetBinding(TextBlock.ForegroundProperty, _binding);

                _factory.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
                _factory.SetValue(TextBlock.MarginProperty, new Thickness(2, 0, 0, 0));

                return new DataTemplate() { VisualTree = _factory, DataType = typeof(FileDataModel) };
            }


        }

        /// <summary>
        /// Wraps a FileDataModel with rename state. CurrentName starts as DisplayName, NewName
        /// holds the pending preview, and IsEdited marks rows whose CurrentName was changed by
        /// ApplyNewName. Each setter raises PropertyChanged only when its stored value actually
        /// changes.
        /// </summary>
        public class RenameModel : FileDataModel
        {
            private string _currentName = string.Empty;
            private string _newName = string.Empty;
            private bool _isEdited = false;

            public string CurrentName
            {
                get { return _currentName; }
                set
                {
                    if (_currentName != value)
                    {
                        _currentName = value;
                        OnPropertyChanged("CurrentName");
                    }
                }
            }

            /// <summary>
            /// A value equal to CurrentName is stored as an empty string, so an operation that
            /// produces no change leaves no preview. Example: with CurrentName "a.txt", setting
            /// NewName to "a.txt" stores "". The comparison with _newName comes first, so assigning
            /// that value again while _newName is empty still enters the branch and raises NewName
            /// again.
            /// </summary>
            public string NewName
            {
                get { return _newName; }
                set
                {
                    if (_newName != value)
                    {
                        if (_currentName == value)
                        {
                            _newName = string.Empty;
                        }
                        else
                        {
                            _newName = value;
                        }

                        OnPropertyChanged("NewName");
                    }
                }
            }

            /// <summary>
            /// Raises a change for Model as well as for IsEdited. This refreshes every template
            /// binding on the Model path, such as the RenameColorConverter foregrounds, so the row
            /// color follows the edited state.
            /// </summary>
            public bool IsEdited
            {
                get { return _isEdited; }
                set
                {
                    if (_isEdited != value)
                    {
                        _isEdited = value;

                        OnPropertyChanged("IsEdited");

                        OnPropertyChanged("Model");
                    }
                }
            }

            /// <summary>
            /// Copies through base(model) and then sets CurrentName from DisplayName. NewName
            /// starts empty and IsEdited starts false.
            /// </summary>
            public RenameModel(FileDataModel model)
                : base(model)
            {
                CurrentName = DisplayName;
            }

            /// <summary>
            /// Changes only the model properties; this method makes no file system call. A blank or
            /// whitespace-only NewName is skipped. Example: CurrentName "a.txt" with NewName
            /// "b.txt" ends as CurrentName "b.txt", NewName "" and IsEdited true.
            /// </summary>
            public void ApplyNewName()
            {
                if (NewName.Trim() != string.Empty)
                {
                    if (NewName != CurrentName)
                    {
                        // CurrentName is assigned before NewName is cleared. The clearing still
                        // stores "", because "" differs from the new CurrentName.
                        CurrentName = _newName;

                        NewName = string.Empty;

                        IsEdited = true;
                    }
                }
            }

            /// <summary>
            /// Throws away both the preview and any applied change, returning to DisplayName with
            /// IsEdited false. The IsEdited change also refreshes the row color through the Model
            /// notification.
            /// </summary>
            public void ResetName()
            {
                CurrentName = DisplayName;

                NewName = string.Empty;

                IsEdited = false;
            }
        }

        /// <summary>
        /// An ObservableCollection, so the ListView bound to it sees every Add, Remove and Clear.
        /// </summary>
        public class RenameModelCollection : ObservableCollection<RenameModel> { }

        /// <summary>
        /// Raised with a full path when an item is double-clicked, and when Space, D5 or NumPad5 is
        /// pressed.
        /// </summary>
        public event FileDoubleClickedHandler FileDoubleClicked;

        /// <summary>
        /// Raised when a right-button release reports no items, after the list has taken focus. The
        /// event args passed are null.
        /// </summary>
        public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

        /// <summary>
        /// The first entry of SelectedItems, which follows selection order rather than display
        /// order. Returns null when nothing is selected or when that entry is not a RenameModel.
        /// </summary>
        public RenameModel SelectedModel
        {
            get
            {
                if (SelectedItems.Count != 0)
                {
                    return SelectedItems[0] as RenameModel;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns a new collection on every call, filled with the selected RenameModel items.
        /// Other item types are skipped, and an empty selection gives an empty collection.
        /// </summary>
        public RenameModelCollection SelectedModels
        {
            get
            {
                RenameModelCollection _selected = new RenameModelCollection();

                foreach (object item in SelectedItems)
                {
                    RenameModel model = item as RenameModel;

                    if (model != null)
                    {
                        _selected.Add(model);
                    }
                }

                return _selected;
            }
        }

        /// <summary>
        /// Prefers the Filename of the keyboard-focused row. Without a focused row it falls back to
        /// SelectedModel, and it returns an empty string when neither gives a RenameModel.
        /// </summary>
        public string FocusedFile
        {
            get
            {
                if (FocusedItem != null)
                {
                    RenameModel model = FocusedItem.Content as RenameModel;

                    if (model != null)
                    {
                        return model.Filename;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    if (SelectedModel != null)
                    {
                        return SelectedModel.Filename;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Filename of SelectedModel, or an empty string when there is no selection.
        /// </summary>
        public string SelectedFile
        {
            get
            {
                if (SelectedModel != null)
                {
                    return SelectedModel.Filename;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Full paths of the selected RenameModel items, in SelectedItems order. A new list is
        /// built on each call.
        /// </summary>
        public List<string> SelectedFiles
        {
            get
            {
                List<string> _files = new List<string>();

                foreach (object item in SelectedItems)
                {
                    RenameModel model = item as RenameModel;

                    if (model != null)
                    {
                        _files.Add(model.Filename);
                    }
                }

                return _files;
            }
        }

        /// <summary>
        /// Backing store and ItemsSource. Sort refills this same instance instead of replacing it,
        /// so the ItemsSource set in the constructor stays valid.
        /// </summary>
        RenameModelCollection _models = new RenameModelCollection();

        /// <summary>
        /// Shares RenameConfig.ColumnDatas, so every RenameListView shows the same column layout
        /// and reports into the same static fields.
        /// </summary>
        public RenameListView()
        {
            ColumnDatas = RenameConfig.ColumnDatas;
            ItemsSource = _models;

            // Hooks the CustomListView events for header clicks, double-clicks, drag start and
            // right-button release.
            base.ColumnHeaderClicked += RenameListView_ColumnHeaderClicked;
            base.ListViewItemDoubleClicked += RenameListView_ListViewItemDoubleClicked;
            base.ListViewItemDragStarting += RenameListView_ListViewItemDragStarting;
            base.ListViewItemRightMouseUp += RenameListView_ListViewItemRightMouseUp;

            DragEnter += RenameListView_DragEnter;
            PreviewKeyDown += RenameListView_PreviewKeyDown;
            SelectionChanged += RenameListView_SelectionChanged;

            // Adds a setter to the existing ItemContainerStyle rather than replacing the style.
            // Each row gets a tooltip bound to its Filename, and the style's other setters are
            // kept.
            Setter tipSetter = new Setter();
            tipSetter.Property = ToolTipProperty;
            tipSetter.Value = new Binding("Filename");
            ItemContainerStyle.Setters.Add(tipSetter);
        }

        /// <summary>
        /// Characters typed with Shift so far, used for the incremental search. Any keystroke made
        /// without Shift as the only modifier clears it.
        /// </summary>
        string _incrementalWord = string.Empty;

        /// <summary>
        /// The FileListView last passed to SetRenameTarget.
        /// </summary>
        FileListView _target = null;

        /// <summary>
        /// Replaces the list contents with new RenameModel wrappers: every item of target when
        /// nothing is selected there, otherwise only its selected models. Earlier rename state is
        /// lost because _models is cleared first. A null or empty target leaves the list empty and
        /// disables the control.
        /// </summary>
        public void SetRenameTarget(FileListView target)
        {
            _target = target;

            _models.Clear();

            if (_target != null && _target.Items.Count != 0)
            {
                if (_target.SelectedItems.Count == 0)
                {
                    foreach (FileDataModel model in _target.Items)
                    {
                        _models.Add(new RenameModel(model));
                    }
                }
                else
                {
                    // Uses the target's SelectedModels here. The other branch casts each entry of
                    // target.Items to FileDataModel inside its foreach.
                    FileDataModelCollection _models_temp = _target.SelectedModels;

                    foreach (FileDataModel model in _models_temp)
                    {
                        _models.Add(new RenameModel(model));
                    }
                }
            }
            else
            {
                IsEnabled = false;
            }
        }

        /// <summary>
        /// Rename settings written by the SetMode methods and read by Update, CombineString and
        /// RemoveString. With these defaults Update puts an empty string at the start of each name.
        /// The result equals CurrentName, so every NewName stays empty.
        /// </summary>
        RenameStyle _renameMode = RenameStyle.ADD_ORIGINAL_STRING;
        RenamePositionType _positionType = RenamePositionType.START;
        int _positionIndex = 0;
        /// <summary>
        /// Number of characters to remove; only RemoveString reads it.
        /// </summary>
        int _charCount = 0;
        string _renameText = string.Empty;
        int _numberStart = 0;
        /// <summary>
        /// Minimum width of the counter, and the zero-pad format string built from it.
        /// </summary>
        int _numberDigit = 1;
        string _numberFormat = string.Empty;
        /// <summary>
        /// First character for the alphabet modes. Each following selected row gets the next char
        /// code.
        /// </summary>
        char _alphabetStart = 'a';

        /// <summary>
        /// Gives each selected row its CurrentName with text added at the chosen position. Example:
        /// START with "new_" turns "a.txt" into "new_a.txt".
        /// </summary>
        public void SetModeAddOriginalString(RenamePositionType positionType, int positionIndex, string text)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.ADD_ORIGINAL_STRING;
            _positionIndex = positionIndex;
            _renameText = text;

            Update();
        }

        /// <summary>
        /// Adds a zero-padded counter to each selected CurrentName. A negative start becomes 0 and
        /// a digit below 1 becomes 1. Example: start 7 with digit 3 gives the format "000", so the
        /// first row gets "007" and the next "008". A wider number such as 1234 prints in full.
        /// </summary>
        public void SetModeAddOriginalNumber(RenamePositionType positionType, int positionIndex, int start, int digit)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.ADD_ORIGINAL_NUMBER;
            _positionIndex = positionIndex;
            _numberStart = start;

            if (_numberStart < 0)
            {
                _numberStart = 0;
            }

            _numberDigit = digit;

            if (_numberDigit < 1)
            {
                _numberDigit = 1;
            }

            // PadLeft on the empty string builds a run of '0' characters, one per digit, which
            // then serves as a custom numeric format string.
            _numberFormat = string.Empty.PadLeft(_numberDigit, '0');

            Update();
        }

        /// <summary>
        /// Works like the number mode but adds one character per row. It starts at start and
        /// increases the char code, so 'a' gives 'a', 'b', 'c' in SelectedItems order.
        /// </summary>
        public void SetModeAddOriginalAlphabet(RenamePositionType positionType, int positionIndex, char start)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.ADD_ORIGINAL_ALPHABET;
            _positionIndex = positionIndex;
            _alphabetStart = start;

            if (_alphabetStart < 0)
            {
                _alphabetStart = 'a';
            }

            Update();
        }

        /// <summary>
        /// Builds each name from _renameText plus the counter and ignores the current name. This
        /// method does not set _renameText; it uses whatever an earlier SetModeAddOriginalString or
        /// SetModeRemoveString stored, empty by default. Example: "img_", END, start 1, digit 2
        /// gives "img_01", "img_02".
        /// </summary>
        public void SetModeAddStringNumber(RenamePositionType positionType, int positionIndex, int start, int digit)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.ADD_STRING_NUMBER;
            _positionIndex = positionIndex;
            _numberStart = start;

            if (_numberStart < 0)
            {
                _numberStart = 0;
            }

            _numberDigit = digit;

            if (_numberDigit < 1)
            {
                _numberDigit = 1;
            }

            _numberFormat = string.Empty.PadLeft(_numberDigit, '0');

            Update();
        }

        /// <summary>
        /// Alphabet form of the mode above. It also reuses the stored _renameText, so "v" with END
        /// and 'a' gives "va", "vb".
        /// </summary>
        public void SetModeAddStringAlphabet(RenamePositionType positionType, int positionIndex, char start)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.ADD_STRING_ALPHABET;
            _positionIndex = positionIndex;
            _alphabetStart = start;

            if (_alphabetStart < 0)
            {
                _alphabetStart = 'a';
            }

            Update();
        }

        /// <summary>
        /// charCount drives the START, INDEX and END positions. text is used only with NONE, where
        /// every occurrence of it is removed.
        /// </summary>
        public void SetModeRemoveString(RenamePositionType positionType, int positionIndex, int charCount, string text)
        {
            _positionType = positionType;
            _renameMode = RenameStyle.REMOVE_STRING;
            _positionIndex = positionIndex;
            _charCount = charCount;
            _renameText = text;

            Update();
        }

        /// <summary>
        /// Inserts addText into originalText according to _positionType. END and NONE both fall to
        /// the default branch and append.
        /// </summary>
        string CombineString(string originalText, string addText)
        {
            switch (_positionType)
            {
                case RenamePositionType.START:
                    {
                        return addText + originalText;
                    }
                case RenamePositionType.INDEX:
                    {
                        // INDEX is clamped to the range 0..length, so an index past the end
                        // appends. Example: index 10 on "abc" inserts at 3.
                        int _index = _positionIndex;

                        if (_index < 0)
                        {
                            _index = 0;
                        }
                        else if (_index > originalText.Length)
                        {
                            _index = originalText.Length;
                        }

                        return originalText.Insert(_index, addText);
                    }
                default:
                    {
                        return originalText + addText;
                    }
            }
        }

        /// <summary>
        /// Returns the shortened name, or an empty string when the request does not fit. The
        /// NewName setter stores that empty string, so such rows show no preview.
        /// </summary>
        string RemoveString(string originalText, string removeText)
        {
            switch (_positionType)
            {
                case RenamePositionType.NONE:
                    {
                        // Removes every occurrence: "a-b-c" with "-" gives "abc". An empty text,
                        // or a text that does not occur, returns an empty string.
                        if (removeText != string.Empty && originalText.Contains(removeText) == true)
                        {
                            return originalText.Replace(removeText, string.Empty);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case RenamePositionType.START:
                    {
                        // Needs at least _charCount characters: "abcdef" with 2 gives "cdef".
                        // Removing every character also yields "".
                        if (originalText.Length >= _charCount)
                        {
                            return originalText.Remove(0, _charCount);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case RenamePositionType.INDEX:
                    {
                        // The index is clamped as in CombineString, and the span from index to
                        // index+count must fit inside the name. Example: "abcdef" with index 2 and
                        // count 3 gives "abf".
                        int _index = _positionIndex;

                        if (_index < 0)
                        {
                            _index = 0;
                        }
                        else if (_index > originalText.Length)
                        {
                            _index = originalText.Length;
                        }

                        if (originalText.Length >= _charCount + _index)
                        {
                            return originalText.Remove(_index, _charCount);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                case RenamePositionType.END:
                    {
                        // The result must keep at least one character: "abcdef" with 2 gives
                        // "abcd", while a count of 6 returns an empty string.
                        if (originalText.Length - _charCount > 0)
                        {
                            return originalText.Substring(0, originalText.Length - _charCount);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Rebuilds all previews. Clearing every model first removes the preview from rows that
        /// left the selection; then only SelectedItems get a NewName. Every call runs the loop in
        /// the current SelectedItems order and starts the counters again.
        /// </summary>
        void Update()
        {
            foreach (RenameModel model in _models)
            {
                model.NewName = string.Empty;
            }

            // With no selection, every preview stays empty.
            if (SelectedItems.Count != 0)
            {
                // Local copies, so the fields keep their start values for the next call.
                int _number = _numberStart;
                char _alphabet = _alphabetStart;

                // The foreach casts each selected item to RenameModel.
                foreach (RenameModel model in SelectedItems)
                {
                    switch (_renameMode)
                    {
                        case RenameStyle.ADD_ORIGINAL_STRING:
                            {
                                model.NewName = CombineString(model.CurrentName, _renameText);

                                break;
                            }
                        case RenameStyle.ADD_ORIGINAL_NUMBER:
                            {
                                model.NewName = CombineString(model.CurrentName, _number.ToString(_numberFormat));

                                _number++;

                                break;
                            }
                        case RenameStyle.ADD_ORIGINAL_ALPHABET:
                            {
                                model.NewName = CombineString(model.CurrentName, _alphabet.ToString());

                                _alphabet++;

                                break;
                            }
                        case RenameStyle.ADD_STRING_NUMBER:
                            {
                                model.NewName = CombineString(_renameText, _number.ToString(_numberFormat));

                                _number++;

                                break;
                            }
                        case RenameStyle.ADD_STRING_ALPHABET:
                            {
                                model.NewName = CombineString(_renameText, _alphabet.ToString());

                                _alphabet++;

                                break;
                            }
                        case RenameStyle.REMOVE_STRING:
                            {
                                model.NewName = RemoveString(model.CurrentName, _renameText);

                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Applies previews on every model. Update fills NewName only for selected rows and
        /// ApplyNewName skips blank previews, so only rows with a pending preview change.
        /// </summary>
        public void SetNewName()
        {
            foreach (RenameModel model in _models)
            {
                model.ApplyNewName();
            }
        }

        /// <summary>
        /// Restores DisplayName on the selected rows only; ResetAll does the same for every row.
        /// </summary>
        public void Reset()
        {
            foreach (RenameModel model in SelectedItems)
            {
                model.ResetName();
            }
        }

        public void ResetAll()
        {
            foreach (RenameModel model in _models)
            {
                model.ResetName();
            }
        }

        /// <summary>
        /// Puts the selected full paths on the clipboard as a FileDrop string array. Nothing
        /// happens when the selection is empty.
        /// </summary>
        public void CopyToClipboard()
        {
            // This local hides the field _models and holds only the selection.
            RenameModelCollection _models = SelectedModels;

            if (_models.Count != 0)
            {
                string[] _filenames = new string[_models.Count];

                for (int i = 0; i < _models.Count; i++)
                {
                    _filenames[i] = _models[i].Filename;
                }

                IDataObject _data = new DataObject(DataFormats.FileDrop, _filenames);
                Clipboard.SetDataObject(_data);
            }
        }

        /// <summary>
        /// Writes one path per line; AppendLine adds a line break after every path, including the
        /// last.
        /// </summary>
        public void CopyPathToClipboard()
        {
            RenameModelCollection _models = SelectedModels;

            if (_models.Count != 0)
            {
                StringBuilder _sb = new StringBuilder();
                for (int i = 0; i < _models.Count; i++)
                {
                    _sb.AppendLine(_models[i].Filename);
                }

                Clipboard.SetText(_sb.ToString());
            }
        }

        /// <summary>
        /// Removes the selected rows from the list only; this method makes no file system call.
        /// When every row is selected, the collection is cleared in one step.
        /// </summary>
        public void Delete()
        {
            if (SelectedItems.Count != 0)
            {
                if (SelectedItems.Count == _models.Count)
                {
                    _models.Clear();

                    return;
                }

                // Picks the row to select afterwards: the focused row's position before removal,
                // otherwise SelectedIndex. After the removals, that position holds whichever row
                // moved up into it.
                int _index = SelectedIndex;

                if (FocusedItem != null)
                {
                    _index = _models.IndexOf((FocusedItem.Content as RenameModel));
                }

                // Walks backward because each Remove also drops the item from SelectedItems. Index
                // i-1 therefore stays valid after each removal.
                for (int i = SelectedItems.Count - 1; i >= 0; i--)
                {
                    _models.Remove((SelectedItems[i] as RenameModel));
                }

                SelectedIndex = _index;

                // When a row is selected at the kept position it is handed to SetSelectItem.
                // Otherwise, if the list is empty, the list itself takes focus.
                if (SelectedItem != null)
                {
                    SetSelectItem(SelectedItem);
                }
                else
                {
                    if (_models.Count == 0)
                    {
                        Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Selects every row that is neither selected now nor a directory, passing them to
        /// SetSelectItems as a List&lt;object&gt;. Directories are always left out of the inverted
        /// selection.
        /// </summary>
        public void InvertSelection()
        {
            IEnumerable<RenameModel> invert_models = Items.Cast<RenameModel>().Where(x => SelectedItems.Contains(x) == false && x.IsDirectory == false);

            List<object> invert_items = new List<object>();
            foreach (var item in invert_models)
            {
                invert_items.Add(item);
            }

            SetSelectItems(invert_items, null);
        }

        /// <summary>
        /// Starts as Filename, so assigning Filename to SortKey before any other key does nothing.
        /// </summary>
        RenameSortKey _sortKey = RenameSortKey.Filename;

        /// <summary>
        /// Only a changed key triggers any work. The selection is backed up before Sort clears and
        /// refills _models, which removes every item from the view, and it is restored afterwards.
        /// </summary>
        public RenameSortKey SortKey
        {
            get { return _sortKey; }
            set
            {
                if (_sortKey != value)
                {
                    BackupSelectedItems();

                    _sortKey = value;

                    Sort();

                    RestoreSelectedItems();
                }
            }
        }

        /// <summary>
        /// Copies into a temporary collection, sorts that copy, then clears and refills _models.
        /// The same ItemsSource instance then shows the new order.
        /// </summary>
        void Sort()
        {
            RenameModelCollection _sorted_models = new RenameModelCollection();
            RenameModel _model;

            foreach (RenameModel model in _models)
            {
                _model = model;

                _sorted_models.Add(_model);
            }

            // Passed by ref because Sort(ref...) replaces the reference with the newly built
            // collection.
            Sort(ref _sorted_models, _sortKey);

            _models.Clear();

            foreach (RenameModel model in _sorted_models)
            {
                _model = model;

                _models.Add(_model);
            }
        }

        /// <summary>
        /// Builds a new collection with directories (Directory attribute set) first and files
        /// after, each group ordered by the key, then assigns it back through ref. LINQ orderby is
        /// stable, so rows with equal keys keep their current relative order.
        /// </summary>
        void Sort(ref RenameModelCollection models, RenameSortKey sortKey)
        {
            RenameModelCollection _temp_models = new RenameModelCollection();
            IEnumerable<RenameModel> _dirs_temp_models;
            IEnumerable<RenameModel> _files_temp_models;
            RenameModel _model;

            switch (sortKey)
            {
                case RenameSortKey.IsEdited:
                    {
                        // false sorts before true, so unedited rows come first within each group.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.IsEdited select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.IsEdited select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.IsEditedDescending:
                    {
                        // Edited rows come first within the directory group and again within the
                        // file group.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.IsEdited descending select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.IsEdited descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.CurrentName:
                    {
                        // Orders by the name currently shown, which after ApplyNewName can differ
                        // from DisplayName.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.CurrentNameDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName descending select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.NewName:
                    {
                        // Empty previews sort before any text, so rows without a pending change
                        // come first in ascending order.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.NewName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.NewName select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.NewNameDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.NewName descending select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.NewName descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.Size:
                    {
                        // Directories are ordered by CurrentName ascending for both Size and
                        // SizeDescending. Only files are ordered by FileSize.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileSize select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.SizeDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileSize descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.Type:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;
                        // Files are ordered by lowercased extension, so ".TXT" and ".txt" tie, and
                        // a file with no extension gets "" and sorts first. Directories again use
                        // CurrentName ascending in both directions.
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby Path.GetExtension(x.Filename).ToLower() select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.TypeDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.CurrentName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby Path.GetExtension(x.Filename).ToLower() descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.Date:
                    {
                        // Unlike Size and Type, directories here follow the same date order as
                        // files.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileDate select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileDate select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.DateDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileDate descending select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.FileDate descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.Filename:
                    {
                        // Orders by DisplayName, the original name, not by CurrentName.
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.DisplayName select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.DisplayName select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
                case RenameSortKey.FilenameDescending:
                    {
                        _dirs_temp_models = from x in models where ((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.DisplayName descending select x;
                        _files_temp_models = from x in models where !((x.Attributes & FileAttributes.Directory) == FileAttributes.Directory) orderby x.DisplayName descending select x;

                        foreach (RenameModel model in _dirs_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }
                        foreach (RenameModel model in _files_temp_models)
                        {
                            _model = model as RenameModel;

                            _temp_models.Add(_model);
                        }

                        models = _temp_models;
                        break;
                    }
            }
        }

        /// <summary>
        /// With Shift as the only modifier, any key other than Shift, paging, Home/End and Up/Down
        /// is added to the search word by its Key name, and the event is marked handled. Example:
        /// Shift+A then Shift+B builds "AB", which matches "abc.txt" without regard to case.
        /// Shift+1 adds "D1", the Key name of that key.
        /// </summary>
        void RenameListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Shift
                && e.Key != Key.LeftShift && e.Key != Key.RightShift
                && e.Key != Key.PageUp && e.Key != Key.PageDown
                && e.Key != Key.Home && e.Key != Key.End
                && e.Key != Key.Up && e.Key != Key.Down)
            {
                e.Handled = true;

                if (_incrementalWord != string.Empty) _incrementalWord += e.Key.ToString();
                else _incrementalWord = e.Key.ToString();

                // A selection of -1 or 0 both start the search at row 1 when it exists, so row 0
                // is checked last. At the last row the index stays put, and that row is checked
                // first.
                int _index = SelectedIndex;
                if (_index < 0) _index = 0;
                if (_index < _models.Count - 1) _index++;

                // The search starts one row past the selection and wraps around. Prefix matches
                // are tried before substring matches, and the first hit is selected.
                for (int i = _index; i < _models.Count; i++)
                {
                    if (_models[i].CurrentName.ToLower().StartsWith(_incrementalWord.ToLower()))
                    {
                        SetSelectItem(_models[i]);

                        return;
                    }
                }
                for (int i = 0; i < _index; i++)
                {
                    if (_models[i].CurrentName.ToLower().StartsWith(_incrementalWord.ToLower()))
                    {
                        SetSelectItem(_models[i]);

                        return;
                    }
                }

                // Substring matches are tried only when no name starts with the word, in the same
                // wrapped order.
                for (int i = _index; i < _models.Count; i++)
                {
                    if (_models[i].CurrentName.ToLower().Contains(_incrementalWord.ToLower()))
                    {
                        SetSelectItem(_models[i]);

                        return;
                    }
                }
                for (int i = 0; i < _index; i++)
                {
                    if (_models[i].CurrentName.ToLower().Contains(_incrementalWord.ToLower()))
                    {
                        SetSelectItem(_models[i]);

                        return;
                    }
                }
            }
            else
            {
                // Any other keystroke ends the current search word.
                _incrementalWord = string.Empty;
            }

            // Reached for non-Shift keys and also for Shift keys that found no match, so Shift+X
            // with no match still reaches SetMultiSelectItem.
            switch (e.Key)
            {
                case Key.X:
                    SetMultiSelectItem();
                    break;
                case Key.Space:
                case Key.D5:
                case Key.NumPad5:
                    // Space, D5 and NumPad5 act like a double-click on FocusedFile, which can be
                    // an empty string.
                    if (FileDoubleClicked != null) FileDoubleClicked(this, FocusedFile);
                    break;
            }
        }

        /// <summary>
        /// Maps the clicked column to a sort key by header text; the empty header identifies the
        /// edited column. The texts must equal those the column was built with, and a header that
        /// matches none of them leaves the order unchanged.
        /// </summary>
        void RenameListView_ColumnHeaderClicked(object sender, ColumnData data, bool ascending)
        {
            if (data.HeaderText == string.Empty)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.IsEdited;
                }
                else
                {
                    SortKey = RenameSortKey.IsEditedDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.CurrentNameHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.CurrentName;
                }
                else
                {
                    SortKey = RenameSortKey.CurrentNameDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.NewNameHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.NewName;
                }
                else
                {
                    SortKey = RenameSortKey.NewNameDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.SizeHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.Size;
                }
                else
                {
                    SortKey = RenameSortKey.SizeDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.TypeHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.Type;
                }
                else
                {
                    SortKey = RenameSortKey.TypeDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.DateHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.Date;
                }
                else
                {
                    SortKey = RenameSortKey.DateDescending;
                }
            }
            else if (data.HeaderText == RenameConfig.FilenameHeaderText)
            {
                if (ascending)
                {
                    SortKey = RenameSortKey.Filename;
                }
                else
                {
                    SortKey = RenameSortKey.FilenameDescending;
                }
            }
        }

        /// <summary>
        /// Reports no allowed effect when a drag enters the list.
        /// </summary>
        void RenameListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Forwards the row's full path on double-click. Items that are not RenameModel are
        /// ignored.
        /// </summary>
        void RenameListView_ListViewItemDoubleClicked(object sender, ListViewItem item, MouseButtonEventArgs e)
        {
            RenameModel model = item.Content as RenameModel;

            if (model != null)
            {
                if (FileDoubleClicked != null)
                {
                    FileDoubleClicked(this, model.Filename);
                }
            }
        }

        /// <summary>
        /// Packs the dragged rows' paths as FileDrop data and starts a drag that allows copy or
        /// move. items is cast to RenameModel one element at a time. DoDragDrop returns only when
        /// the drag ends.
        /// </summary>
        void RenameListView_ListViewItemDragStarting(object sender, IList items)
        {
            IEnumerable<string> filenames = from x in items.Cast<RenameModel>() select x.Filename;

            List<string> filepaths = new List<string>();

            foreach (string path in filenames)
            {
                filepaths.Add(path);
            }

            DataObject data = new System.Windows.DataObject(DataFormats.FileDrop, filepaths.ToArray());

            DragDropEffects e = DragDrop.DoDragDrop(this, data, DragDropEffects.Copy | DragDropEffects.Move);
        }

        /// <summary>
        /// A non-null items list opens the shell context menu for SelectedItems, not for items, at
        /// the pointer. Mouse.GetPosition is relative to this control, so PointToScreen converts it
        /// to screen pixels. The int casts drop the fraction, so 310.6 becomes 310.
        /// </summary>
        void RenameListView_ListViewItemRightMouseUp(object sender, IList items)
        {
            if (items != null)
            {
                Point pt = PointToScreen(Mouse.GetPosition(this));
                System.Drawing.Point p = new System.Drawing.Point((int)pt.X, (int)pt.Y);

                ShellContextMenu menu = new ShellContextMenu();
                menu.ShowContextMenu(SelectedItems, p);
            }
            else
            {
                // Without items, and only when a handler is attached, the list takes focus and
                // then raises MouseRightButtonUpWithNoSelection with null arguments.
                if (MouseRightButtonUpWithNoSelection != null)
                {
                    Focus();

                    MouseRightButtonUpWithNoSelection(this, null);
                }
            }
        }

        /// <summary>
        /// Rebuilds the previews for the new selection, so selecting different rows moves the
        /// preview and starts the counters again.
        /// </summary>
        void RenameListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Update();
        }
    }
}
