// Stand-in for AvalonDock 1.x (see DockingManager.cs): the dockable contents, the panes that hold
// them and the floating window a content moves to.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace AvalonDock
{
	public enum DockableContentState
	{
		Docked,
		FloatingWindow,
		DockableWindow,
		Hidden,
	}

	/// <summary>
	/// A titled content. It remembers the pane it was docked in, so Show puts it back there after a
	/// Hide or a float.
	/// </summary>
	public class DockableContent : ContentControl
	{
		public static readonly DependencyProperty TitleProperty = DependencyProperty.Register( "Title", typeof( string ), typeof( DockableContent ) );

		private DockablePane _homePane;
		private int _homeIndex;

		internal DockingManager Manager;

		public DockableContent()
		{
			// A title bar above the content.
			FrameworkElementFactory title = new FrameworkElementFactory( typeof( TextBlock ) );
			title.SetValue( DockPanel.DockProperty, Dock.Top );
			title.SetValue( TextBlock.PaddingProperty, new Thickness( 4, 1, 4, 1 ) );
			title.SetValue( TextBlock.BackgroundProperty, SystemColors.ActiveCaptionBrush );
			title.SetValue( TextBlock.ForegroundProperty, SystemColors.ActiveCaptionTextBrush );
			title.SetBinding( TextBlock.TextProperty, new Binding( "Title" ) { RelativeSource = RelativeSource.TemplatedParent } );
			FrameworkElementFactory dock = new FrameworkElementFactory( typeof( DockPanel ) );
			dock.AppendChild( title );
			dock.AppendChild( new FrameworkElementFactory( typeof( ContentPresenter ) ) );
			this.Template = new ControlTemplate( typeof( DockableContent ) ) { VisualTree = dock };
		}

		public string Title
		{
			get { return ( string )this.GetValue( TitleProperty ); }
			set { this.SetValue( TitleProperty, value ); }
		}

		public DockableContentState State { get; private set; } = DockableContentState.Docked;

		internal void SetHomePane( DockablePane pane )
		{
			if( this._homePane == null && !( pane is FloatingDockablePane ) ) {
				this._homePane = pane;
			}
		}

		/// <summary>
		/// Docks the content back into its pane at its old place.
		/// </summary>
		public void Show()
		{
			if( this.State == DockableContentState.Docked ) {
				return;
			}
			this.Detach();
			if( this._homePane != null ) {
				this._homePane.Items.Insert( System.Math.Min( this._homeIndex, this._homePane.Items.Count ), this );
			}
			this.State = DockableContentState.Docked;
		}

		public void Hide()
		{
			this.Detach();
			this.State = DockableContentState.Hidden;
		}

		/// <summary>
		/// Moves the content into a FloatingDockablePane of a new FloatingWindow owned by the main
		/// window.
		/// </summary>
		public void ShowAsFloatingWindow( bool dockableWindow )
		{
			double width = ( this.ActualWidth > 0 ) ? this.ActualWidth : 300;
			double height = ( this.ActualHeight > 0 ) ? this.ActualHeight : 300;
			this.Detach();
			FloatingDockablePane pane = new FloatingDockablePane();
			pane.Items.Add( this );
			Window owner = ( this.Manager != null ? Window.GetWindow( this.Manager ) : null ) ?? Application.Current.MainWindow;
			FloatingWindow window = new FloatingWindow( pane ) { Title = this.Title, Width = width, Height = height };
			if( owner != null ) {
				window.Owner = owner;
				window.Left = owner.Left + 40;
				window.Top = owner.Top + 40;
				// The owner's commands (menus, gestures) act on a floated content too.
				window.CommandBindings.AddRange( owner.CommandBindings );
			}
			this.State = dockableWindow ? DockableContentState.DockableWindow : DockableContentState.FloatingWindow;
			window.Show();
		}

		/// <summary>
		/// Takes the content out of the pane it is in; a floating window left empty is closed.
		/// </summary>
		private void Detach()
		{
			DockablePane pane = this.Parent as DockablePane;
			if( pane == null ) {
				return;
			}
			if( pane == this._homePane ) {
				this._homeIndex = pane.Items.IndexOf( this );
			}
			pane.Items.Remove( this );
			FloatingDockablePane floating = pane as FloatingDockablePane;
			if( floating != null && floating.Items.Count == 0 ) {
				floating.FloatingWindow.CloseEmpty();
			}
		}
	}

	/// <summary>
	/// Holds DockableContents one above the other; it takes no space while it holds none.
	/// </summary>
	public class DockablePane : ItemsControl
	{
		public DockablePane()
		{
			FrameworkElementFactory panel = new FrameworkElementFactory( typeof( ResizingPanel ) );
			panel.SetValue( ResizingPanel.OrientationProperty, Orientation.Vertical );
			this.ItemsPanel = new ItemsPanelTemplate( panel );
		}

		protected override bool IsItemItsOwnContainerOverride( object item )
		{
			return item is DockableContent;
		}

		protected override void OnItemsChanged( System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
		{
			base.OnItemsChanged( e );
			foreach( DockableContent content in this.Items.OfType<DockableContent>() ) {
				content.SetHomePane( this );
			}
			this.Visibility = this.HasItems ? Visibility.Visible : Visibility.Collapsed;
			// An enclosing ResizingPanel may now have nothing (or something again) to show.
			for( DependencyObject parent = VisualTreeHelper.GetParent( this ); parent != null; parent = VisualTreeHelper.GetParent( parent ) ) {
				( parent as UIElement )?.InvalidateMeasure();
			}
		}
	}

	public class FloatingDockablePane : DockablePane
	{
		public FloatingWindow FloatingWindow { get; internal set; }
	}

	/// <summary>
	/// The window a floated content lives in. Closing it hides its contents.
	/// </summary>
	public class FloatingWindow : Window
	{
		private bool _closing;

		public FloatingWindow( FloatingDockablePane pane )
		{
			pane.FloatingWindow = this;
			this.Content = pane;
			this.ShowInTaskbar = false;
			this.WindowStyle = WindowStyle.ToolWindow;
		}

		internal void CloseEmpty()
		{
			if( !this._closing ) {
				this._closing = true;
				this.Close();
			}
		}

		protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
		{
			base.OnClosing( e );
			if( !e.Cancel && !this._closing ) {
				this._closing = true;
				foreach( DockableContent content in ( ( DockablePane )this.Content ).Items.OfType<DockableContent>().ToList() ) {
					content.Hide();
				}
			}
		}
	}
}
