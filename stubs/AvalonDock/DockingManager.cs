// Stand-in for AvalonDock 1.x (assembly AvalonDock), which no registry serves here. It holds only
// the surface SoundBrowser's WPF program uses: DockingManager with SaveLayout/RestoreLayout of the
// contents' state, ResizingPanel, DockablePane, DockableContent (Title, State, Show, Hide,
// ShowAsFloatingWindow), DockableContentState, FloatingDockablePane and FloatingWindow.
// It lays its children out and shows, hides and floats the contents; there is no drag docking,
// no splitter and no auto-hide.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AvalonDock
{
	/// <summary>
	/// Hosts one ResizingPanel tree of DockablePanes and keeps the DockableContents found in it, so
	/// their state can be saved and restored even while they are hidden or floating.
	/// </summary>
	public class DockingManager : ContentControl
	{
		private readonly List<DockableContent> _contents = new List<DockableContent>();

		protected override void OnInitialized( System.EventArgs e )
		{
			base.OnInitialized( e );
			this.Collect( this );
		}

		private void Collect( DependencyObject parent )
		{
			foreach( object child in LogicalTreeHelper.GetChildren( parent ) ) {
				DockableContent content = child as DockableContent;
				if( content != null ) {
					content.Manager = this;
					this._contents.Add( content );
				} else if( child is DependencyObject ) {
					this.Collect( ( DependencyObject )child );
				}
			}
		}

		/// <summary>
		/// Writes every named content's state, and a floating one's window bounds, as XML.
		/// </summary>
		public void SaveLayout( string filename )
		{
			XElement root = new XElement( "DockingManager" );
			foreach( DockableContent content in this._contents.Where( c => !string.IsNullOrEmpty( c.Name ) ) ) {
				XElement element = new XElement( "DockableContent", new XAttribute( "Name", content.Name ), new XAttribute( "State", content.State ) );
				FloatingDockablePane floating = content.Parent as FloatingDockablePane;
				if( floating != null ) {
					Window window = floating.FloatingWindow;
					element.Add( new XAttribute( "Left", window.Left ), new XAttribute( "Top", window.Top ),
						new XAttribute( "Width", window.ActualWidth ), new XAttribute( "Height", window.ActualHeight ) );
				}
				root.Add( element );
			}
			new XDocument( root ).Save( filename );
		}

		/// <summary>
		/// Puts each content named in a file written by SaveLayout back into its saved state.
		/// </summary>
		public void RestoreLayout( string filename )
		{
			foreach( XElement element in XDocument.Load( filename ).Root.Elements( "DockableContent" ) ) {
				DockableContent content = this._contents.FirstOrDefault( c => c.Name == ( string )element.Attribute( "Name" ) );
				if( content == null ) {
					continue;
				}
				DockableContentState state = ( DockableContentState )System.Enum.Parse( typeof( DockableContentState ), ( string )element.Attribute( "State" ) );
				if( state == DockableContentState.Hidden ) {
					content.Hide();
				} else if( state == DockableContentState.Docked ) {
					content.Show();
				} else {
					content.ShowAsFloatingWindow( state == DockableContentState.DockableWindow );
					Window window = ( ( FloatingDockablePane )content.Parent ).FloatingWindow;
					window.Left = ( double? )element.Attribute( "Left" ) ?? window.Left;
					window.Top = ( double? )element.Attribute( "Top" ) ?? window.Top;
					window.Width = ( double? )element.Attribute( "Width" ) ?? window.Width;
					window.Height = ( double? )element.Attribute( "Height" ) ?? window.Height;
				}
			}
		}
	}

	/// <summary>
	/// Lays its shown children side by side (Horizontal) or one above the other (Vertical), each
	/// getting an equal share. A collapsed child, or a ResizingPanel with nothing shown, takes no
	/// space.
	/// </summary>
	public class ResizingPanel : Panel
	{
		public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register( "Orientation", typeof( Orientation ), typeof( ResizingPanel ),
			new FrameworkPropertyMetadata( Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure ) );

		public Orientation Orientation
		{
			get { return ( Orientation )this.GetValue( OrientationProperty ); }
			set { this.SetValue( OrientationProperty, value ); }
		}

		internal static bool IsShown( UIElement element )
		{
			ResizingPanel panel = element as ResizingPanel;
			return element.Visibility != Visibility.Collapsed && ( panel == null || panel.Children.Cast<UIElement>().Any( IsShown ) );
		}

		private List<UIElement> ShownChildren
		{
			get { return this.InternalChildren.Cast<UIElement>().Where( IsShown ).ToList(); }
		}

		protected override Size MeasureOverride( Size availableSize )
		{
			List<UIElement> shown = this.ShownChildren;
			bool horizontal = ( this.Orientation == Orientation.Horizontal );
			Size share = horizontal ? new Size( availableSize.Width / System.Math.Max( 1, shown.Count ), availableSize.Height )
									: new Size( availableSize.Width, availableSize.Height / System.Math.Max( 1, shown.Count ) );
			Size desired = new Size();
			foreach( UIElement child in this.InternalChildren ) {
				child.Measure( shown.Contains( child ) ? share : new Size() );
				if( horizontal ) {
					desired.Width += child.DesiredSize.Width;
					desired.Height = System.Math.Max( desired.Height, child.DesiredSize.Height );
				} else {
					desired.Height += child.DesiredSize.Height;
					desired.Width = System.Math.Max( desired.Width, child.DesiredSize.Width );
				}
			}
			return desired;
		}

		protected override Size ArrangeOverride( Size finalSize )
		{
			List<UIElement> shown = this.ShownChildren;
			bool horizontal = ( this.Orientation == Orientation.Horizontal );
			double step = ( horizontal ? finalSize.Width : finalSize.Height ) / System.Math.Max( 1, shown.Count );
			double offset = 0;
			foreach( UIElement child in this.InternalChildren ) {
				if( !shown.Contains( child ) ) {
					child.Arrange( new Rect() );
				} else if( horizontal ) {
					child.Arrange( new Rect( offset, 0, step, finalSize.Height ) );
					offset += step;
				} else {
					child.Arrange( new Rect( 0, offset, finalSize.Width, step ) );
					offset += step;
				}
			}
			return finalSize;
		}
	}
}
