/*
 * A TextBlock that, after a set number of left clicks, opens an inline editor over itself: either
 * a TextBox or ComboBox hosted in a ControlAdorner, or a ContextMenu placed just below it.
 * Pressing Enter in the editor stores its text in Value, raises the tunneling TextChanging event,
 * and ends the adorner. Escape or loss of keyboard focus ends it without storing anything. A menu
 * item click writes the item's header straight into Text. When the block sits in a ListViewItem of
 * a GridView ListView, the text editor is sized to the clicked column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace WpfLibrary.CustomControls
{
	public class EditBox : TextBlock
	{
		public enum EditControlType
		{
			TEXT_BOX,
			COMBO_BOX,
			MENU
		}

		private bool _isEditable = true;
		private ControlAdorner _adorner;
		private int _editStartClickCount = 2;
		private string _value = string.Empty;

		private DataTemplate _itemTemplate;
		private ListViewItem _parentItem;

		public static readonly RoutedEvent TextChangingEvent =
				EventManager.RegisterRoutedEvent(
					"TextChanging", RoutingStrategy.Tunnel,
					typeof(RoutedEventHandler), typeof(EditBox));

		public event RoutedEventHandler TextChanging
		{
			add { AddHandler(TextChangingEvent, value); }
			remove { RemoveHandler(TextChangingEvent, value); }
		}

		public EditBox()
		{
			this.MouseLeftButtonDown += EditTextBlock_MouseLeftButtonDown;
		}

		/// <summary>
		/// Adds up column ActualWidths from left to right and returns the first column whose right
		/// edge is at or past p.X. For example, widths 100 and 50 with p.X 120 give 1. Returns -1
		/// for a null list, a negative X, no columns, or an X beyond the last column. View must be
		/// a GridView or null for the cast.
		/// </summary>
		public int GetColumnIndex(ListView listView, Point p)
		{
			int index = -1;

			if (listView != null)
			{
				if (p.X >= 0)
				{
					GridView view = (GridView)listView.View;

					if (view != null && view.Columns.Count != 0)
					{
						double totalWidth = 0;

						for (int i = 0; i < view.Columns.Count; i++)
						{
							totalWidth += view.Columns[i].ActualWidth;

							if (p.X <= totalWidth)
							{
								index = i;
								break;
							}
						}
					}
				}
			}

			return index;
		}

		/// <summary>
		/// Returns -1 for a null list, a null view or an out-of-range index, so a -1 from
		/// GetColumnIndex passes straight through.
		/// </summary>
		public double GetColumnWidth(ListView listView, int index)
		{
			if (listView != null)
			{
				GridView view = (GridView)listView.View;

				if (view != null)
				{
					if (view.Columns.Count > index && index >= 0)
					{
						return view.Columns[index].ActualWidth;
					}
				}
			}

			return -1;
		}


		/// <summary>
		/// Gives a single placement at the block's bottom-left corner in screen coordinates, with
		/// the vertical axis as primary. The popup size, target size and offset are ignored.
		/// </summary>
		public CustomPopupPlacement[] PlacePopup(
			Size popupSize, Size targetSize, Point offset)
		{
			CustomPopupPlacement[] ttplaces =
				new CustomPopupPlacement[1];

			ttplaces[0].Point = this.PointToScreen(
								new Point(0, this.ActualHeight));

			ttplaces[0].PrimaryAxis =
				PopupPrimaryAxis.Vertical;
			return (ttplaces);
		}


		public EditControlType EditType
		{
			get
			{
				return (EditControlType)GetValue(EditTypeProperty);
			}
			set
			{
				SetValue(EditTypeProperty, value);
			}
		}

		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)GetValue(ItemsSourceProperty);
			}
			set
			{
				SetValue(ItemsSourceProperty, value);
			}
		}

		public DataTemplate ItemTemplate
		{
			get
			{
				return _itemTemplate;
			}
			set
			{
				_itemTemplate = value;
			}
		}

		public bool IsEditable
		{
			get
			{
				return _isEditable;
			}
			set
			{
				_isEditable = value;
			}
		}

		public int EditStartClickCount
		{
			get
			{
				return _editStartClickCount;
			}
			set
			{
				_editStartClickCount = value;
			}
		}

		public ListViewItem ParentItem
		{
			get
			{
				return _parentItem;
			}
		}

		public string Value
		{
			get
			{
				return _value;
			}
		}


		/// <summary>
		/// EditType and ItemsSource are dependency properties, so they accept bindings and styles.
		/// EditType is registered without metadata, so it defaults to TEXT_BOX.
		/// </summary>
		public static readonly DependencyProperty EditTypeProperty =
			DependencyProperty.Register("EditType", typeof(EditControlType), typeof(EditBox));

		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(EditBox));


		/// <summary>
		/// Returns startObject itself if it matches the type, otherwise the nearest matching visual
		/// ancestor, or null once the root has been passed.
		/// </summary>
		private DependencyObject GetDependencyObjectFromVisualTree(DependencyObject startObject, Type type)
		{
			// Walk up the visual tree to find object of type T, starting from startObject.
			DependencyObject parent = startObject;
			while (parent != null)
			{
				if (type.IsInstanceOfType(parent))
				{
					break;
				}
				else
				{
					parent = VisualTreeHelper.GetParent(parent);
				}
			}
			return parent;
		}

		private void EditTextBlock_MouseLeftButtonDown(
									object sender,
									MouseButtonEventArgs e)
		{
			// The match must be exact, so with the default of 2 the later ClickCount 3 event of a
			// triple click does not start a second edit.
			if (e.ClickCount == _editStartClickCount && _isEditable == true)
			{
				// Found again at each edit start; it stays null when the block is not inside a
				// ListViewItem.
				_parentItem = GetDependencyObjectFromVisualTree(this, typeof(ListViewItem)) as ListViewItem;
				AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

				switch (EditType)
				{
					case EditControlType.TEXT_BOX:
						{
							TextBox textBox = new TextBox();

							// The TextBox and ComboBox share these handlers: keys confirm or
							// cancel, and focus loss cancels.
							textBox.KeyDown += textBox_KeyDown;
							textBox.LostKeyboardFocus += textBox_LostKeyboardFocus;

							textBox.Margin = new Thickness(-5, -3, 0, 0);
							textBox.Text = this.Text;
							// Focus is given later, when ControlAdorner.ArrangeOverride calls
							// Focus.
							textBox.SelectAll();

							_adorner = new ControlAdorner(this, textBox);
							layer.Add(_adorner);

							// Size.Empty tells ControlAdorner to match the block's own size. It is
							// replaced only when a column is found; for example, width 120 with
							// item height 24 gives 115 x 21.
							Size size = Size.Empty;
							if (_parentItem != null)
							{
								ListView listView = GetDependencyObjectFromVisualTree(_parentItem, typeof(ListView)) as ListView;

								if (listView != null)
								{
									int index = GetColumnIndex(listView, e.GetPosition(listView));
									double width = GetColumnWidth(listView, index);

									if (index != -1 && width != -1)
									{
										size = new Size(width - 5, _parentItem.ActualHeight - 3);
									}
								}
							}

							_adorner.EditStart(size);

						}
						break;
					case EditControlType.COMBO_BOX:
						{
							ComboBox comboBox = new ComboBox();

							comboBox.ItemsSource = this.ItemsSource;

							comboBox.KeyDown += textBox_KeyDown;
							comboBox.LostKeyboardFocus += textBox_LostKeyboardFocus;

							comboBox.Text = this.Text;

							_adorner = new ControlAdorner(this, comboBox);
							layer.Add(_adorner);

							// No size is passed, so the adorner takes the block's width and
							// desired height.
							_adorner.EditStart();

						}
						break;
					case EditControlType.MENU:
						{
							ContextMenu contextMenu = new ContextMenu();

							contextMenu.ItemsSource = this.ItemsSource;

							// The EditSetter in this style wires menu_Click to each MenuItem
							// container the menu generates from ItemsSource.
							Style style = new Style();
							style.TargetType = typeof(MenuItem);

							EventSetter eventSetter = new EventSetter();

							eventSetter.Event = MenuItem.ClickEvent;
							eventSetter.Handler = new RoutedEventHandler(menu_Click);
							style.Setters.Add(eventSetter);

							contextMenu.ItemContainerStyle = style;

							contextMenu.ItemTemplate = _itemTemplate;
							// Custom placement routes positioning through PlacePopup.
							contextMenu.Placement = PlacementMode.Custom;
							contextMenu.CustomPopupPlacementCallback = new CustomPopupPlacementCallback(this.PlacePopup);
							contextMenu.IsOpen = true;
						}
						break;
				}
				// Only marked handled when an edit starts; other clicks keep routing.
				e.Handled = true;
			}
		}

		// KeyDownイベントハンドラ
		void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter || e.Key == Key.Return)
			{
				TextBox textBox = sender as TextBox;
				// The sender is the TextBox or the ComboBox created in the click handler.
				_value = textBox != null ? textBox.Text : ((ComboBox)sender).Text;
				// Value is set before raising, so TextChanging handlers read the new text from
				// Value; Text itself is left as it was.
				RaiseEvent(new RoutedEventArgs(EditBox.TextChangingEvent));

				_adorner.EditEnd();
				// Nulled so that a later LostKeyboardFocus finds nothing to end again.
				_adorner = null;
			}
			else if (e.Key == Key.Escape)
			{
				_adorner.EditEnd();
				_adorner = null;
			}
		}

		/// <summary>
		/// Focus loss cancels the edit and leaves Value unchanged.
		/// </summary>
		void textBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (_adorner != null)
			{
				_adorner.EditEnd();
				_adorner = null;
			}
		}

		void menu_Click(object sender, RoutedEventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;

			if (menuItem != null)
			{
				// Writes the header text directly into Text, without touching Value or raising
				// TextChanging.
				Text = menuItem.Header.ToString();
			}

		}
	}

	/// <summary>
	/// Hosts one Control as its only visual child over the adorned element. EditStart makes it
	/// visible and requests a new measure; EditEnd drops the control and clears the children.
	/// </summary>
	public class ControlAdorner : Adorner
	{
		Control control;
		bool _isVisible;
		VisualCollection _visualChildren;
		Size _size = Size.Empty;

		public ControlAdorner(UIElement adornedElement, Control control)
			: base(adornedElement)
		{
			this.control = control;

			_visualChildren = new VisualCollection(this);
			_visualChildren.Add(this.control);
		}

		public void EditStart()
		{
			_isVisible = true;
			InvalidateMeasure();
		}

		/// <summary>
		/// The given size becomes the result of MeasureOverride; Size.Empty falls back to the
		/// adorned block's size.
		/// </summary>
		public void EditStart(Size size)
		{
			_isVisible = true;
			_size = size;
			InvalidateMeasure();
		}

		/// <summary>
		/// With control null, measure returns 0 x 0 and arrange does nothing, so a later EditStart
		/// shows nothing.
		/// </summary>
		public void EditEnd()
		{
			_isVisible = false;
			control = null;
			_visualChildren.Clear();
		}

		protected override Size MeasureOverride(Size constraint)
		{
			if (control != null)
			{
				// The control is enabled only while visible.
				control.IsEnabled = _isVisible;

				if (_isVisible)
				{
					AdornedElement.Measure(constraint);
					control.Measure(constraint);

					if (_size.IsEmpty)
					{
						// The width is the block's ActualWidth and the height its desired height,
						// so the editor covers the text.
						return new Size(((TextBlock)AdornedElement).ActualWidth, AdornedElement.DesiredSize.Height);
					}
					else
					{
						return _size;
					}
				}
			}

			return new Size(0, 0);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			if (control != null)
			{
				if (_isVisible)
				{
					// Arranged 4 units left of the adorned element. Focus is called on each
					// arrange while visible, which gives the editor keyboard focus as soon as it
					// is laid out.
					control.Arrange(new Rect(-4, 0, finalSize.Width, finalSize.Height));
					control.Focus();
				}
				else
				{
					control.Arrange(new Rect(0, 0, 0, 0));
				}
			}

			return finalSize;
		}

		/// <summary>
		/// Both overrides read the VisualCollection, so the child count drops to 0 after EditEnd.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			return _visualChildren[index];
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return _visualChildren.Count;
			}
		}
	}

}
