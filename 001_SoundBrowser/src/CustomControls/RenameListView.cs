/*
 * Shows files taken from a FileListView as RenameModel rows and previews a new name for each
 * selected row, then commits or resets those names. Each SetMode method stores its parameters in
 * the shared rename fields and calls Update. Update clears every preview and rebuilds it for the
 * current selection. SelectionChanged also calls Update, so the preview follows the selection.
 * SetNewName moves each preview into CurrentName. The static RenameConfig holds one column layout
 * that every instance shares, and keeps its widths and visibility in step through collection
 * events. Sorting rebuilds the backing collection with directories ahead of files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using WpfLibrary.Behaviors;
using WpfLibrary.CustomControls;
using WpfLibrary.Models;
using WpfLibrary.Converters;
using System.Windows.Documents;


namespace SoundBrowser.CustomControls
{
	public class RenameListView : CustomListView
	{
		/// <summary>
		/// Selects the rule Update uses to build each preview name; each SetMode method stores one
		/// of these values before recomputing.
		/// </summary>
		public enum RenameStyle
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
		/// Ascending and descending keys for Sort; column header clicks pick a key, and assigning
		/// SortKey reorders the list at once.
		/// </summary>
		public enum RenameSortKey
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
		/// One row of the rename list: the file data it was built from, the name it has now, a
		/// pending preview name, and whether a new name was committed.
		/// </summary>
		public class RenameModel : FileDataModel
		{
			private string _currentName = string.Empty;
			/// <summary>
			/// Starts as DisplayName and changes only through ApplyNewName or ResetName; Update
			/// reads it as the original text for every rename rule except the ADD_STRING ones.
			/// </summary>
			public string CurrentName
			{
				get
				{
					return _currentName;
				}
				set
				{
					if (_currentName != value) {
						_currentName = value;
						OnPropertyChanged("CurrentName");
					}
				}
			}

			private string _newName = string.Empty;
			/// <summary>
			/// A value equal to CurrentName is stored as empty, so an unchanged preview shows as
			/// blank and ApplyNewName skips it. For example, with CurrentName "kick.wav", assigning
			/// "kick.wav" leaves NewName as "".
			/// </summary>
			public string NewName
			{
				get
				{
					return _newName;
				}
				set
				{
					if (_newName != value) {
						if (_currentName == value) {
							_newName = string.Empty;
						}
						else {
							_newName = value;
						}
						OnPropertyChanged("NewName");
					}
				}
			}

			private bool _isEdited = false;
			public bool IsEdited
			{
				get
				{
					return _isEdited;
				}
				set
				{
					if (_isEdited != value) {
						_isEdited = value;
						OnPropertyChanged("IsEdited");
						// Also raises a change for "Model", so the foreground bindings that use
						// RenameColorConverter on that path are evaluated again when the edited
						// state flips.
						OnPropertyChanged("Model");
					}
				}
			}

			/// <summary>
			/// The base constructor fills the file data from the given model; CurrentName then
			/// starts from its DisplayName, so a fresh row has no preview and is not marked edited.
			/// </summary>
			public RenameModel(FileDataModel model)
				: base(model)
			{
				CurrentName = DisplayName;
			}

			public void ApplyNewName()
			{
				// A preview that is empty or only whitespace is ignored, so rows that Update left
				// blank keep their name and their edited flag.
				if (NewName.Trim() != string.Empty && NewName != CurrentName) {
					// CurrentName is set before NewName is cleared; clearing afterwards stores ""
					// because the new CurrentName differs from an empty string.
					CurrentName = _newName;
					NewName = string.Empty;
					IsEdited = true;
				}
			}

			/// <summary>
			/// Puts the row back to its first state: the name taken from DisplayName, no preview,
			/// and not edited.
			/// </summary>
			public void ResetName()
			{
				CurrentName = DisplayName;
				NewName = string.Empty;
				IsEdited = false;
			}
		}

		/// <summary>
		/// Holds RenameModel rows with change notifications, so a view bound to it updates as rows
		/// are added, removed or cleared.
		/// </summary>
		public class RenameModelCollection : ObservableCollection<RenameModel>
		{

		}

		/// <summary>
		/// Static column settings shared by every RenameListView, because each instance assigns
		/// this same ColumnDatas collection in its constructor.
		/// </summary>
		public static class RenameConfig
		{
			/// <summary>
			/// Built once by the static constructor and rebuilt by UpdateColumnDatas; the event
			/// handlers below copy user changes back into the static fields.
			/// </summary>
			public static ColumnDataCollection ColumnDatas = new ColumnDataCollection();

			/// <summary>
			/// The header texts also act as keys. The width and visibility handlers and
			/// RenameListView_ColumnHeaderClicked match columns by comparing these strings, so they
			/// must stay different from each other and from the empty header of the edited column.
			/// </summary>
			public static string IsEditedHeaderText = "Edited";
			public static string CurrentNameHeaderText = "Current Name";
			public static string NewNameHeaderText = "New Name";
			public static string SizeHeaderText = "Size";
			public static string TypeHeaderText = "Type";
			public static string DateHeaderText = "Date Modified";
			public static string FilenameHeaderText = "Filename";

			/// <summary>
			/// These widths are read when UpdateColumnDatas rebuilds the columns, and updated when
			/// the user resizes a column.
			/// </summary>
			public static double CurrentNameHeaderWidth = 120;
			public static double NewNameHeaderWidth = 120;
			public static double SizeHeaderWidth = 120;
			public static double TypeHeaderWidth = 120;
			public static double DateHeaderWidth = 120;
			public static double FilenameHeaderWidth = 120;

			/// <summary>
			/// Only these four columns can be hidden; their values feed IsVisible when the columns
			/// are rebuilt.
			/// </summary>
			public static bool SizeHeaderVisible = true;
			public static bool TypeHeaderVisible = true;
			public static bool DateHeaderVisible = true;
			public static bool FilenameHeaderVisible = false;

			/// <summary>
			/// Subscribes to the events before building the columns, so later user changes are
			/// recorded in the static fields.
			/// </summary>
			static RenameConfig()
			{
				ColumnDatas.HeaderWidthChanged += new ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeaderWidthChanged);
				ColumnDatas.HeadeVisibleChanged += new ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeadeVisibleChanged);

				UpdateColumnDatas();
			}

			private static void ColumnDatas_HeadeVisibleChanged(CustomListView sender, ColumnData data)
			{
				// A null column stands for all columns, and each of the four hideable columns is
				// marked visible.
				if (data == null) {
					SizeHeaderVisible = true;
					TypeHeaderVisible = true;
					DateHeaderVisible = true;
					FilenameHeaderVisible = true;
				}
				else {
					if (data.HeaderText == SizeHeaderText) {
						SizeHeaderVisible = data.IsVisible;
					}
					else if (data.HeaderText == TypeHeaderText) {
						TypeHeaderVisible = data.IsVisible;
					}
					else if (data.HeaderText == DateHeaderText) {
						DateHeaderVisible = data.IsVisible;
					}
					else if (data.HeaderText == FilenameHeaderText) {
						FilenameHeaderVisible = data.IsVisible;
					}
				}
			}

			/// <summary>
			/// The edited-state column has an empty header and matches no branch, so its width is
			/// not stored and it comes back at 30 on each rebuild.
			/// </summary>
			private static void ColumnDatas_HeaderWidthChanged(CustomListView sender, ColumnData data)
			{
				if (data.HeaderText == CurrentNameHeaderText) {
					CurrentNameHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == NewNameHeaderText) {
					NewNameHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == SizeHeaderText) {
					SizeHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == TypeHeaderText) {
					TypeHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == DateHeaderText) {
					DateHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == FilenameHeaderText) {
					FilenameHeaderWidth = data.HeaderWidth;
				}
			}

			/// <summary>
			/// Clears and rebuilds the seven columns in a fixed order: edited mark, current name,
			/// new name, size, type, date and filename. The first three have EnableHidden false and
			/// are always visible.
			/// </summary>
			public static void UpdateColumnDatas()
			{
				ColumnDatas.Clear();

				ColumnData data = new ColumnData();

				// The empty header text marks this column for RenameListView_ColumnHeaderClicked,
				// which maps it to the IsEdited sort keys.
				data.HeaderText = string.Empty;
				data.HeaderWidth = 30;
				data.EnableHidden = false;
				data.IsVisible = true;
				data.Template = GetIsEditedNameTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = CurrentNameHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Left;
				data.HeaderWidth = CurrentNameHeaderWidth;
				data.EnableHidden = false;
				data.IsVisible = true;
				data.Template = GetCurrentNameTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = NewNameHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Left;
				data.HeaderWidth = NewNameHeaderWidth;
				data.EnableHidden = false;
				data.IsVisible = true;
				data.Template = GetNewNameTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = SizeHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Right;
				data.HeaderWidth = SizeHeaderWidth;
				data.EnableHidden = true;
				data.IsVisible = SizeHeaderVisible;
				data.Template = GetSizeTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = TypeHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Left;
				data.HeaderWidth = TypeHeaderWidth;
				data.EnableHidden = true;
				data.IsVisible = TypeHeaderVisible;
				data.Template = GetTypeTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = DateHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Left;
				data.HeaderWidth = DateHeaderWidth;
				data.EnableHidden = true;
				data.IsVisible = DateHeaderVisible;
				data.Template = GetDateTemplete();
				ColumnDatas.Add(data);

				data = new ColumnData();
				data.HeaderText = FilenameHeaderText;
				data.HeaderAlignment = HorizontalAlignment.Left;
				data.HeaderWidth = FilenameHeaderWidth;
				data.EnableHidden = true;
				data.IsVisible = FilenameHeaderVisible;
				data.Template = GetFilenameTemplete();
				ColumnDatas.Add(data);
			}

			/// <summary>
			/// Each template method builds its cell in code with FrameworkElementFactory and binds
			/// it to the row's properties. Most cells take their text colour from
			/// RenameColorConverter applied to the row's Model.
			/// </summary>
			private static DataTemplate GetIsEditedNameTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				// RenameIsEditedConverter turns the boolean IsEdited into the cell text.
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("IsEdited"), Converter = new SoundBrowser.Converters.RenameIsEditedConverter() });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				text.SetValue(MarginProperty, new Thickness(2, 0, 0, 0));

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			/// <summary>
			/// Puts a 16 by 16 icon, produced by IconConverter from the row's Model, to the left of
			/// the current name.
			/// </summary>
			private static DataTemplate GetCurrentNameTemplete()
			{
				var image = new FrameworkElementFactory(typeof(Image));
				image.SetBinding(Image.SourceProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new WpfLibrary.Converters.IconConverter() });
				image.SetValue(WidthProperty, (double)16);
				image.SetValue(HeightProperty, (double)16);

				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("CurrentName") });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				text.SetValue(MarginProperty, new Thickness(2, 0, 0, 0));

				var sp = new FrameworkElementFactory(typeof(StackPanel));
				sp.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
				sp.AppendChild(image);
				sp.AppendChild(text);

				var template = new DataTemplate();
				template.VisualTree = sp;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			private static DataTemplate GetNewNameTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("NewName") });
				// The preview column uses plain black text instead of the Model-based colour used
				// by the other columns.
				text.SetValue(TextBlock.ForegroundProperty, System.Windows.Media.Brushes.Black);
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				text.SetValue(MarginProperty, new Thickness(2, 0, 0, 0));

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			/// <summary>
			/// Stretches the block across the cell and right-aligns the text, so sizes line up
			/// under the right-aligned Size header.
			/// </summary>
			private static DataTemplate GetSizeTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("FileSize"), Converter = new WpfLibrary.Converters.SizeConverter() });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				text.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
				text.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			private static DataTemplate GetTypeTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("TypeName") });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			private static DataTemplate GetDateTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("FileDate"), Converter = new DateConverter() });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			/// <summary>
			/// Shows DisplayName, the name the row was loaded with, so it stays fixed while
			/// CurrentName changes through commits.
			/// </summary>
			private static DataTemplate GetFilenameTemplete()
			{
				var text = new FrameworkElementFactory(typeof(TextBlock));
				text.SetBinding(TextBlock.TextProperty, new Binding() { Path = new PropertyPath("DisplayName") });
				text.SetBinding(TextBlock.ForegroundProperty, new Binding() { Path = new PropertyPath("Model"), Converter = new SoundBrowser.Converters.RenameColorConverter() });
				text.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				text.SetValue(MarginProperty, new Thickness(2, 0, 0, 0));

				var template = new DataTemplate();
				template.VisualTree = text;
				template.DataType = typeof(FileDataModel);

				return template;
			}
		}

		/// <summary>
		/// Where text is added or removed. CombineString treats NONE as END. RemoveString uses NONE
		/// to remove every occurrence of a given text.
		/// </summary>
		public enum RenamePositionType
		{
			NONE,
			START,
			END,
			INDEX,
		}

		/// <summary>
		/// Raised with a file path on double-click, and with the focused file when Space, 5 or
		/// NumPad5 is pressed.
		/// </summary>
		public delegate void FileDoubleClickedHandler(object sender, string filename);
		public event FileDoubleClickedHandler FileDoubleClicked;

		/// <summary>
		/// Raised with a null argument when a right-click ends without any row under it.
		/// </summary>
		public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

		/// <summary>
		/// The single backing collection for ItemsSource. Sort and SetRenameTarget refill this
		/// instance instead of replacing it.
		/// </summary>
		private RenameListView.RenameModelCollection _models = new RenameListView.RenameModelCollection();
		private FileListView _target = null;
		/// <summary>
		/// new RenameStyle() is the enum's zero value, ADD_ORIGINAL_STRING, until a SetMode method
		/// runs.
		/// </summary>
		private RenameStyle _renameMode = new RenameStyle();


		/// <summary>
		/// Text typed with Shift held for incremental search; any key pressed without Shift alone
		/// as the modifier clears it.
		/// </summary>
		private string _incrementalWord = string.Empty;

		private RenamePositionType _positionType = RenamePositionType.START;
		private int _positionIndex = 0;

		private string _renameText = string.Empty;
		private int _charCount = 0;

		/// <summary>
		/// Start value and width for the number rules; _numberFormat is a string of zeros as long
		/// as _numberDigit, e.g. width 3 gives "000".
		/// </summary>
		private int _numberStart = 0;
		private int _numberDigit = 1;
		private string _numberFormat = string.Empty;

		/// <summary>
		/// The first letter for the alphabet rules; each further selected row gets the next
		/// character code.
		/// </summary>
		private char _alphabetStart = 'a';

		private RenameSortKey _sortKey = RenameSortKey.Filename;
		/// <summary>
		/// Changing the key sorts at once. Sort detaches and refills ItemsSource, so the selection
		/// is saved before it and restored after it.
		/// </summary>
		public RenameSortKey SortKey
		{
			get
			{
				return _sortKey;
			}
			set
			{
				if (_sortKey != value) {
					BackupSelectedItems();
					_sortKey = value;
					Sort();
					RestoreSelectedItems();
				}
			}
		}

		/// <summary>
		/// The first entry in SelectedItems, or null when nothing is selected; entries that are not
		/// RenameModel give null too.
		/// </summary>
		public RenameModel SelectedModel
		{
			get
			{
				if (SelectedItems.Count != 0) {
					return SelectedItems[0] as RenameModel;
				}
				return null;
			}
		}

		/// <summary>
		/// Builds a new collection on each read, so changing it does not change the selection.
		/// </summary>
		public RenameModelCollection SelectedModels
		{
			get
			{
				var result = new RenameModelCollection();
				foreach (var item in SelectedItems) {
					var model = item as RenameModel;
					if (model != null) {
						result.Add(model);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Prefers the focused row over the selection. A focused item whose content is not a
		/// RenameModel gives an empty string and does not fall back to the selection.
		/// </summary>
		public string FocusedFile
		{
			get
			{
				if (FocusedItem != null) {
					var model = FocusedItem.Content as RenameModel;
					if (model != null) {
						return model.Filename;
					}
					return string.Empty;
				}
				else if (SelectedModel != null){
					return SelectedModel.Filename;
				}
				return string.Empty;
			}
		}

		public string SelectedFile
		{
			get
			{
				if (SelectedModel != null) {
					return SelectedModel.Filename;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Paths of all selected rows in SelectedItems order, as a new list on each read.
		/// </summary>
		public List<string> SelectedFiles
		{
			get
			{
				var result = new List<string>();
				foreach (var item in SelectedItems) {
					var model = item as RenameModel;
					if (model != null) {
						result.Add(model.Filename);
					}
				}
				return result;
			}
		}

		public RenameListView()
		{
			// Every instance shares RenameConfig's static column collection, so column widths and
			// visibility are common to all rename lists.
			ColumnDatas = RenameConfig.ColumnDatas;
			ItemsSource = _models;

			ColumnHeaderClicked += new ColumnDataHandler(RenameListView_ColumnHeaderClicked);
			ListViewItemDoubleClicked += new ListViewItemHandler(RenameListView_ListViewItemDoubleClicked);
			ListViewItemDragStarting += new ListViewItemsHandler(RenameListView_ListViewItemDragStarting);
			ListViewItemRightMouseUp += new ListViewItemsHandler(RenameListView_ListViewItemRightMouseUp);

			DragEnter += new DragEventHandler(RenameListView_DragEnter);
			PreviewKeyDown += new KeyEventHandler(RenameListView_PreviewKeyDown);
			SelectionChanged += new SelectionChangedEventHandler(RenameListView_SelectionChanged);

			// Adds a style setter that binds each row container's tooltip to the row's Filename.
			var setter = new Setter();
			setter.Property = ToolTipProperty;
			setter.Value = new Binding("Filename");
			ItemContainerStyle.Setters.Add(setter);
		}

		/// <summary>
		/// Rows are built from the target's selected items, or from all its items when nothing is
		/// selected. A null or empty target disables the control. The list is always cleared first.
		/// </summary>
		public void SetRenameTarget(FileListView target)
		{
			_target = target;

			// Detaching ItemsSource while the collection is cleared and refilled keeps the view
			// from reacting to each single change; it is attached again at the end.
			ItemsSource = null;

			_models.Clear();
			if (_target != null && _target.Items.Count != 0) {
				if (_target.SelectedItems.Count == 0) {
					foreach (var item in _target.Items) {
						// Each item is cast to FileDataModel, so the target must hold only that
						// type or the cast throws.
						_models.Add(new RenameModel((FileDataModel)item));
					}
				}
				else {
					foreach (var item in _target.SelectedItems) {
						_models.Add(new RenameModel((FileDataModel)item));
					}
				}
			}
			else {
				IsEnabled = false;
			}

			ItemsSource = _models;
		}

		/// <summary>
		/// Each SetMode method stores the rule and its parameters in the shared fields, then calls
		/// Update to rebuild the previews for the current selection.
		/// </summary>
		public void SetModeAddOriginalString(RenamePositionType positionType, int positionIndex, string text)
		{
			_positionType = positionType;
			_renameMode = RenameStyle.ADD_ORIGINAL_STRING;
			_positionIndex = positionIndex;
			_renameText = text;
			Update();
		}

		public void SetModeAddOriginalNumber(RenamePositionType positionType, int positionIndex, int start, int digit)
		{
			_positionType = positionType;
			_renameMode = RenameStyle.ADD_ORIGINAL_NUMBER;
			_positionIndex = positionIndex;
			_numberStart = start;
			// A negative start is raised to 0 and a width below 1 is raised to 1. For example,
			// start 9 and width 2 give the format "00", so the selected rows get "09", "10", "11".
			if (_numberStart < 0) {
				_numberStart = 0;
			}
			_numberDigit = digit;
			if (_numberDigit < 1) {
				_numberDigit = 1;
			}
			_numberFormat = string.Empty.PadLeft(_numberDigit, '0');
			Update();
		}

		public void SetModeAddOriginalAlphabet(RenamePositionType positionType, int positionIndex, char start)
		{
			_positionType = positionType;
			_renameMode = RenameStyle.ADD_ORIGINAL_ALPHABET;
			_positionIndex = positionIndex;
			_alphabetStart = start;
			if (_alphabetStart < 0) {
				_alphabetStart = 'a';
			}
			Update();
		}

		public void SetModeAddStringNumber(RenamePositionType positionType, int positionIndex, int start, int digit)
		{
			_positionType = positionType;
			_renameMode = RenameStyle.ADD_STRING_NUMBER;
			_positionIndex = positionIndex;
			_numberStart = start;
			if (_numberStart < 0) {
				_numberStart = 0;
			}
			_numberDigit = digit;
			if (_numberDigit < 1) {
				_numberDigit = 1;
			}
			_numberFormat = string.Empty.PadLeft(_numberDigit, '0');
			Update();
		}

		public void SetModeAddStringAlphabet(RenamePositionType positionType, int positionIndex, char start)
		{
			_positionType = positionType;
			_renameMode = RenameStyle.ADD_STRING_ALPHABET;
			_positionIndex = positionIndex;
			_alphabetStart = start;
			if (_alphabetStart < 0) {
				_alphabetStart = 'a';
			}
			Update();
		}

		/// <summary>
		/// charCount is used by the START, END and INDEX positions; text is used only by NONE,
		/// which removes every occurrence.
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
		/// Places addText at the chosen position. INDEX is clamped into 0 to the length of the
		/// original. For example, "drum.wav" at index 4 with "_01" gives "drum_01.wav", and index
		/// 99 appends.
		/// </summary>
		private string CombineString(string originalText, string addText)
		{
			switch (_positionType) {
				case RenamePositionType.START:
					{
						return addText + originalText;
					}
				case RenamePositionType.END:
					{
						return originalText + addText;
					}
				case RenamePositionType.INDEX:
					{
						var index = _positionIndex;
						if (index < 0) {
							index = 0;
						}
						else if (index > originalText.Length) {
							index = originalText.Length;
						}
						return originalText.Insert(index, addText);
					}
				// NONE and any other value append, the same as END.
				default:
					{
						return originalText + addText;
					}
			}
		}

		/// <summary>
		/// Returns the name with text removed, or an empty string when nothing applies; Update
		/// assigns the result as NewName, so an empty result means no change is proposed.
		/// </summary>
		private string RemoveString(string originalText, string removeText)
		{
			switch (_positionType) {
				case RenamePositionType.NONE:
					{
						// Removes all occurrences, e.g. "snare_old_old" without "_old" becomes
						// "snare". A text that is empty or absent gives "".
						if (!string.IsNullOrEmpty(removeText) && originalText.Contains(removeText)) {
							return originalText.Replace(removeText, string.Empty);
						}
						return string.Empty;
					}
				case RenamePositionType.START:
					{
						// Cuts the first _charCount characters, e.g. "kick01" with 2 gives "ck01";
						// removing the whole name gives "" and so no preview.
						if (originalText.Length >= _charCount) {
							return originalText.Remove(0, _charCount);
						}
						else {
							return string.Empty;
						}
					}
				case RenamePositionType.END:
					{
						// Needs at least one character left: "kick01" with 2 gives "kick", but
						// with 6 or more it gives "".
						if (originalText.Length - _charCount > 0) {
							return originalText.Substring(0, originalText.Length - _charCount);
						}
						else {
							return string.Empty;
						}
					}
				// The index is clamped as in CombineString, and the cut must fit inside the name.
				// For example, "kick01" at index 1 with 2 gives "kk01", while index 5 with 2 goes
				// past the end and gives "".
				case RenamePositionType.INDEX:
					{
						var index = _positionIndex;
						if (index < 0) {
							index = 0;
						}
						else if (index > originalText.Length) {
							index = originalText.Length;
						}
						if (originalText.Length >= _charCount + index) {
							return originalText.Remove(index, _charCount);
						}
						else {
							return string.Empty;
						}
					}
			}
			return string.Empty;
		}

		/// <summary>
		/// Rebuilds every preview from the stored rule. Rows outside the selection lose any old
		/// preview. Counters restart from their start value on each call, so numbering follows the
		/// current SelectedItems order.
		/// </summary>
		private void Update()
		{
			foreach (var m in _models) {
				m.NewName = string.Empty;
			}
			// With nothing selected every preview stays empty, so SetNewName then commits nothing.
			if (SelectedItems.Count != 0) {
				var new_number = _numberStart;
				var new_alphabet = _alphabetStart;

				// Each selected item is cast to RenameModel, which holds because ItemsSource is
				// always _models.
				foreach (RenameModel m in SelectedItems) {
					switch (_renameMode) {
						case RenameStyle.ADD_ORIGINAL_STRING:
							{
								m.NewName = CombineString(m.CurrentName, _renameText);
								break;
							}
						case RenameStyle.ADD_ORIGINAL_NUMBER:
							{
								// Number and letter counters move on once per selected row. For
								// example, start 1 with width 2 on three rows appends "01", "02"
								// and "03".
								m.NewName = CombineString(m.CurrentName, new_number.ToString(_numberFormat));
								new_number++;
								break;
							}
						case RenameStyle.ADD_ORIGINAL_ALPHABET:
							{
								m.NewName = CombineString(m.CurrentName, new_alphabet.ToString());
								new_alphabet++;
								break;
							}
						case RenameStyle.ADD_STRING_NUMBER:
							{
								// The ADD_STRING rules ignore the current name and build the name
								// only from _renameText plus the counter, e.g. "hit_" with END
								// gives "hit_01", "hit_02".
								m.NewName = CombineString(_renameText, new_number.ToString(_numberFormat));
								new_number++;
								break;
							}
						case RenameStyle.ADD_STRING_ALPHABET:
							{
								m.NewName = CombineString(_renameText, new_alphabet.ToString());
								new_alphabet++;
								break;
							}
						case RenameStyle.REMOVE_STRING:
							{
								m.NewName = RemoveString(m.CurrentName, _renameText);
								break;
							}
					}
				}
			}
		}

		/// <summary>
		/// Commits every row that has a usable preview; ApplyNewName leaves rows without one
		/// unchanged.
		/// </summary>
		public void SetNewName()
		{
			foreach (RenameModel m in _models) {
				m.ApplyNewName();
			}
		}

		/// <summary>
		/// Resets only the selected rows back to DisplayName and clears their edited flag.
		/// </summary>
		public void Reset()
		{
			foreach (RenameModel m in SelectedItems) {
				m.ResetName();
			}
		}

		public void ResetAll()
		{
			foreach (RenameModel m in _models) {
				m.ResetName();
			}
		}

		/// <summary>
		/// Puts the selected paths on the clipboard in the FileDrop format, the format used when
		/// files are copied in the shell, instead of as text.
		/// </summary>
		public void CopyToClipboard()
		{
			var sstr = SelectedModels;
			if (sstr.Count != 0) {
				var data = new string[sstr.Count];
				for (int i = 0; i < sstr.Count; i++) {
					data[i] = sstr[i].Filename;
				}
				var doj = new System.Windows.DataObject(System.Windows.DataFormats.FileDrop, data);
				System.Windows.Clipboard.SetDataObject(doj);
			}
		}

		/// <summary>
		/// Puts the selected paths on the clipboard as text, one per line, each line ending with a
		/// line break.
		/// </summary>
		public void CopyPathToClipboard()
		{
			var sstr = SelectedModels;
			if (sstr.Count != 0) {
				var builder = new StringBuilder();
				for (int i = 0; i < sstr.Count; i++) {
					builder.AppendLine(sstr[i].Filename);
				}
				System.Windows.Clipboard.SetText(builder.ToString());
			}
		}

		/// <summary>
		/// Removes the selected rows from this list only. When every row is selected the collection
		/// is cleared at once.
		/// </summary>
		public void Delete()
		{
			if (SelectedItems.Count != 0) {
				if (SelectedItems.Count == _models.Count) {
					_models.Clear();
				}
				else {
					// Remembers the position of the focused row, or of the selection, before
					// removal so a neighbouring row can be selected afterwards.
					int focus = SelectedIndex;
					if (FocusedItem != null) {
						focus = _models.IndexOf((RenameModel)FocusedItem.Content);
					}

					// Walks backwards because each removal from _models also drops the item from
					// SelectedItems, which would shift the entries not yet visited.
					for (int i = SelectedItems.Count - 1; i >= 0; i--) {
						_models.Remove((RenameModel)SelectedItems[i]);
					}
					SelectedItems.Clear();

					// Selecting the old position picks the row that moved into it. If something
					// gets selected it is selected again through SetSelectItem, and an emptied
					// list passes focus to the control.
					SelectedIndex = focus;
					if (SelectedItem != null) {
						SetSelectItem(SelectedItem);
					}
					else if (_models.Count == 0) {
						Focus();
					}
				}
			}
		}

		public void InvertSelection()
		{
			// Selects every row that is not selected now, leaving directories out, so directories
			// are never part of the inverted selection.
			var invert = Items.Cast<RenameModel>().Where(x => !SelectedItems.Contains(x) && !x.IsDirectory);
			var list = new List<object>();
			foreach (object m in invert) {
				list.Add(m);
			}
			SetSelectItems(list, null);
		}

		/// <summary>
		/// Sorts a copy and then refills _models in place with ItemsSource detached, so the bound
		/// collection instance never changes.
		/// </summary>
		private void Sort()
		{
			RenameModelCollection models = new RenameListView.RenameModelCollection();
			foreach (RenameModel m in _models) {
				models.Add(m);
			}

			Sort(ref models, _sortKey);

			ItemsSource = null;
			_models.Clear();
			foreach (RenameModel m in models) {
				_models.Add(m);
			}
			ItemsSource = _models;
		}

		/// <summary>
		/// Every key puts directories before files. OrderBy is stable, so rows with equal keys keep
		/// their earlier order. The sorted result replaces the caller's collection through the ref
		/// argument.
		/// </summary>
		private void Sort(ref RenameModelCollection models, RenameSortKey sortKey)
		{
			var result = new RenameModelCollection();

			switch (sortKey) {

				// false sorts before true, so in ascending order unedited rows come first.
				case RenameSortKey.IsEdited:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.IsEdited);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.IsEdited);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.IsEditedDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderByDescending(x => x.IsEdited);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.IsEdited);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.CurrentName:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.CurrentName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.CurrentName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.CurrentNameDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderByDescending(x => x.CurrentName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.CurrentName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.NewName:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.NewName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.NewName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.NewNameDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderByDescending(x => x.NewName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.NewName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				// For Size and Type, directories are always ordered by CurrentName ascending, even
				// for the descending keys; only files follow the chosen key.
				case RenameSortKey.Size:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.CurrentName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.FileSize);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.SizeDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.CurrentName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.FileSize);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.Type:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.CurrentName);
						// Compares lowercased extensions, so ".WAV" and ".wav" sort together.
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => System.IO.Path.GetExtension(x.Filename).ToLower());
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.TypeDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.CurrentName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => System.IO.Path.GetExtension(x.Filename).ToLower());
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.Date:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.FileDate);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.FileDate);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.DateDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderByDescending(x => x.FileDate);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.FileDate);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				// Filename sorts by DisplayName, the loaded name, while CurrentName sorts by the
				// name after any commits.
				case RenameSortKey.Filename:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderBy(x => x.DisplayName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderBy(x => x.DisplayName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
				case RenameSortKey.FilenameDescending:
					{
						var dirs = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) == FileAttributes.Directory).OrderByDescending(x => x.DisplayName);
						var files = models.Cast<RenameModel>().Where(x => (x.Attributes & FileAttributes.Directory) != FileAttributes.Directory).OrderByDescending(x => x.DisplayName);
						foreach (var m in dirs) {
							result.Add(m);
						}
						foreach (var m in files) {
							result.Add(m);
						}
						models = result;
					}
					break;
			}
		}

		/// <summary>
		/// With only Shift held, typed keys build an incremental search over CurrentName and the
		/// key is marked handled. Other keys clear the search word and fall through to the
		/// shortcuts below.
		/// </summary>
		private void RenameListView_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Shift on its own and the navigation keys are left out, so Shift plus arrows, Home,
			// End or paging still extends the selection.
			if (Keyboard.Modifiers == ModifierKeys.Shift
				&& e.Key != Key.LeftShift && e.Key != Key.RightShift
				&& e.Key != Key.Prior
				&& e.Key != Key.Next
				&& e.Key != Key.Home
				&& e.Key != Key.End
				&& e.Key != Key.Up
				&& e.Key != Key.Down
				) {
				e.Handled = true;
				if (_incrementalWord != string.Empty && _incrementalWord[_incrementalWord.Length - 1].ToString() != e.Key.ToString()) {
					_incrementalWord += e.Key.ToString();
				}
				else {
					_incrementalWord = e.Key.ToString();
				}

				// The search begins one row after the selection, or at row 1 when nothing is
				// selected, and then wraps round to the top. When the last row is selected it
				// starts on that row.
				int sIndex = SelectedIndex;

				if (sIndex < 0) {
					sIndex = 0;
				}
				if (sIndex < _models.Count - 1) {
					sIndex++;
				}

				// Looks for a case-insensitive prefix match first, in both passes, and returns as
				// soon as one row is selected.
				for (int i = sIndex; i < _models.Count; i++) {
					if (_models[i].CurrentName.ToLower().StartsWith(_incrementalWord.ToLower())) {
						SetSelectItem(_models[i]);
						return;
					}
				}
				for (int i = 0; i < sIndex; i++) {
					if (_models[i].CurrentName.ToLower().StartsWith(_incrementalWord.ToLower())) {
						SetSelectItem(_models[i]);
						return;
					}
				}

				// Only when no name starts with the word does the search accept names that contain
				// it anywhere. With no match at all the key falls through to the shortcuts below.
				for (int i = sIndex; i < _models.Count; i++) {
					if (_models[i].CurrentName.ToLower().Contains(_incrementalWord.ToLower())) {
						SetSelectItem(_models[i]);
						return;
					}
				}
				for (int i = 0; i < sIndex; i++) {
					if (_models[i].CurrentName.ToLower().Contains(_incrementalWord.ToLower())) {
						SetSelectItem(_models[i]);
						return;
					}
				}
			}
			else {
				_incrementalWord = string.Empty;
			}

			// X calls SetMultiSelectItem. Space, 5 and NumPad5 raise FileDoubleClicked for the
			// focused file, the same as a double-click.
			switch (e.Key) {
				case Key.X:
					{
						SetMultiSelectItem();
					}
					break;
				case Key.Space:
				case Key.D5:
				case Key.NumPad5:
					{
						if (FileDoubleClicked != null) {
							FileDoubleClicked(this, FocusedFile);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Maps the clicked column to a sort key by its header text. The empty header is the
		/// edited-state column, and a header that matches nothing leaves the order as it is.
		/// </summary>
		private void RenameListView_ColumnHeaderClicked(object sender, ColumnData data, bool ascending)
		{
			if (data.HeaderText == string.Empty) {
				if (ascending) {
					SortKey = RenameSortKey.IsEdited;
				}
				else {
					SortKey = RenameSortKey.IsEditedDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.CurrentNameHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.CurrentName;
				}
				else {
					SortKey = RenameSortKey.CurrentNameDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.NewNameHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.NewName;
				}
				else {
					SortKey = RenameSortKey.NewNameDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.SizeHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.Size;
				}
				else {
					SortKey = RenameSortKey.SizeDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.TypeHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.Type;
				}
				else {
					SortKey = RenameSortKey.TypeDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.DateHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.Date;
				}
				else {
					SortKey = RenameSortKey.DateDescending;
				}
			}
			else if (data.HeaderText == RenameConfig.FilenameHeaderText) {
				if (ascending) {
					SortKey = RenameSortKey.Filename;
				}
				else {
					SortKey = RenameSortKey.FilenameDescending;
				}
			}
		}

		/// <summary>
		/// Reports no allowed effect when a drag enters, so files dragged over this list are not
		/// accepted as drops.
		/// </summary>
		private void RenameListView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effects = DragDropEffects.None;
		}

		private void RenameListView_ListViewItemDoubleClicked(object sender, System.Windows.Controls.ListViewItem item, MouseButtonEventArgs e)
		{
			var inst = item.Content as RenameModel;
			if (inst != null) {
				if (FileDoubleClicked != null) {
					FileDoubleClicked(this, inst.Filename);
				}
			}
		}

		/// <summary>
		/// Drags the rows given by the base control as a FileDrop of their paths, allowing copy or
		/// move. DoDragDrop returns only when the drag operation ends.
		/// </summary>
		private void RenameListView_ListViewItemDragStarting(object sender, System.Collections.IList items)
		{
			var result = items.Cast<RenameModel>().Select(x => x.Filename);
			var files = new List<string>();
			foreach (string m in result) {
				files.Add(m);
			}

			var dataObject = new DataObject(DataFormats.FileDrop, files.ToArray());
			DragDrop.DoDragDrop(this, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
		}

		/// <summary>
		/// A non-null list opens the shell context menu at the cursor in screen coordinates,
		/// truncated to whole pixels. The menu is built from SelectedItems and not from the
		/// argument. A null list means no row was hit.
		/// </summary>
		private void RenameListView_ListViewItemRightMouseUp(object sender, System.Collections.IList items)
		{
			if (items != null) {
				var location = PointToScreen(Mouse.GetPosition(this));
				var pos = new System.Drawing.Point((int)location.X, (int)location.Y);
				var sc = new WpfLibrary.Components.ShellContextMenu();
				sc.ShowContextMenu(SelectedItems, pos);
			}
			else if (MouseRightButtonUpWithNoSelection != null) {
				Focus();
				MouseRightButtonUpWithNoSelection(this, null);
			}
		}

		/// <summary>
		/// Recomputes the previews so they always match the current selection.
		/// </summary>
		private void RenameListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			Update();
		}
	}
}
