/*
 * Event-argument types that tell handlers which tab an event concerns, by index and TabPosition;
 * the mouse variant also carries the button, clicks, coordinates and wheel delta.
 */
using System;

namespace UtilityLibrary
{
	public class TabMouseEventArgs : System.Windows.Forms.MouseEventArgs
	{
		/// <summary>
		/// The defaults of -1 and Nowhere are always overwritten by the only constructor.
		/// </summary>
		private int _index = -1;
		private TabPosition _position = TabPosition.Nowhere;

		/// <summary>
		/// Copies button, clicks, X, Y and Delta from an existing MouseEventArgs, so a tab hit
		/// keeps the original mouse data.
		/// </summary>
		public TabMouseEventArgs(int index, TabPosition position, System.Windows.Forms.MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
		{
			this._index = index;
			this._position = position;
		}

		public System.Drawing.Point Point
		{
			get { return new System.Drawing.Point(this.X, this.Y); }
		}

		public int Index
		{
			get { return this._index; }
		}

		public TabPosition Position
		{
			get { return this._position; }
		}
	}

	public class TabEventArgs : System.EventArgs
	{
		private int index;
		private TabPosition position;

		public TabEventArgs(int index, TabPosition position)
		{
			this.index = index;
			this.position = position;
		}

		public int Index
		{
			get { return this.index; }
		}

		public TabPosition Position
		{
			get { return this.position; }
		}
	}
}
