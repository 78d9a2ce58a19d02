/*
 * Shows a playlist of SoundFileDataModel entries as a list view. The user can sort the entries by
 * clicking column headers, reorder them by dragging, and add files by dropping them, by pasting
 * them or through code, and the view tracks which entry is playing. The nested static
 * PlayListViewConfig holds one column layout that every instance shares. It builds the column
 * definitions and cell templates, writes them to and reads them from an XElement, and updates its
 * width and visibility fields when header events arrive. Files are added through a
 * BackgroundWorker that builds each model on the worker thread and passes it back in a progress
 * report, so the model collection is only changed on the thread that started the worker. Sorting
 * and deleting every entry both swap in a new model collection, so ItemsSource is detached first
 * and reattached afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using WpfLibrary.Components;
using WpfLibrary.CustomControls;
using WpfLibrary.Models;
using SoundBrowser.Models;
using SoundBrowser.Converters;
using System.IO;
using System.ComponentModel;
using Microsoft.Win32;
using System.Xml.Linq;
using System.Windows.Input;
using System.Windows.Documents;
using System.Collections;

namespace SoundBrowser.CustomControls
{
	/// <summary>
	/// List view bound to its own SoundFileDataModelCollection. It uses the static column layout
	/// from PlayListViewConfig, and it takes column header clicks, drag and drop, keyboard input
	/// and background file loading through the handlers that SetEvent attaches.
	/// </summary>
	public class PlayListView : CustomListView
	{
		/// <summary>
		/// Static column settings shared by all playlist views. Each column has a header text, a
		/// width and, except Title, a visibility flag. The header text also acts as the key that
		/// event handlers use to find which field to update, so two columns with the same text
		/// would both resolve to the first matching branch.
		/// </summary>
		public static class PlayListViewConfig
		{
			public const string XELEMENT_NAME = "PlayListView";
			public const string VERSION = "1.0";
			public const string EXTENTION = ".xml";

			/// <summary>
			/// Single collection assigned to every PlayListView in SetEvent. Rebuilding it in
			/// UpdateColumnDatas therefore changes the columns of all views that share it.
			/// </summary>
			public static CustomListView.ColumnDataCollection ColumnDatas = new CustomListView.ColumnDataCollection();

			/// <summary>
			/// Display texts for the tag and audio columns. They are persisted by GetConfigElement
			/// and compared against ColumnData.HeaderText in the change handlers and in the header
			/// click handler.
			/// </summary>
			public static string TitleHeaderText = "Title";
			public static string TimeHeaderText = "Time";
			public static string ArtistHeaderText = "Artist";
			public static string AlbumArtistHeaderText = "Album Artist";
			public static string AlbumHeaderText = "Album";
			public static string YearHeaderText = "Year";
			public static string CommentHeaderText = "Comment";
			public static string GenreHeaderText = "Genre";
			public static string ComposerHeaderText = "Composer";
			public static string TrackHeaderText = "Track";
			public static string DiscHeaderText = "Disc";
			public static string ChannelHeaderText = "Channel";
			public static string BitHeaderText = "Bit";
			public static string RateHeaderText = "Rate";
			public static string BitrateHeaderText = "Bitrate";
			public static string LoopPointHeaderText = "Loop Point";

			/// <summary>
			/// Column widths, written back by ColumnDatas_HeaderWidthChanged whenever a header is
			/// resized, so the next GetConfigElement call saves the current widths.
			/// </summary>
			public static double TitleHeaderWidth = 120;
			public static double TimeHeaderWidth = 120;
			public static double ArtistHeaderWidth = 120;
			public static double AlbumArtistHeaderWidth = 120;
			public static double AlbumHeaderWidth = 120;
			public static double YearHeaderWidth = 120;
			public static double CommentHeaderWidth = 120;
			public static double GenreHeaderWidth = 120;
			public static double ComposerHeaderWidth = 120;
			public static double TrackHeaderWidth = 120;
			public static double DiscHeaderWidth = 120;
			public static double ChannelHeaderWidth = 120;
			public static double BitHeaderWidth = 120;
			public static double RateHeaderWidth = 120;
			public static double BitrateHeaderWidth = 120;
			public static double LoopPointHeaderWidth = 120;

			/// <summary>
			/// Visibility flags for the hideable columns. Title has no flag because
			/// UpdateColumnDatas always builds it visible with EnableHidden set to false.
			/// </summary>
			public static bool TimeHeaderVisible = true;
			public static bool ArtistHeaderVisible = true;
			public static bool AlbumArtistHeaderVisible = false;
			public static bool AlbumHeaderVisible = true;
			public static bool YearHeaderVisible = false;
			public static bool CommentHeaderVisible = false;
			public static bool GenreHeaderVisible = false;
			public static bool ComposerHeaderVisible = false;
			public static bool TrackHeaderVisible = false;
			public static bool DiscHeaderVisible = false;
			public static bool ChannelHeaderVisible = false;
			public static bool BitHeaderVisible = false;
			public static bool RateHeaderVisible = false;
			public static bool BitrateHeaderVisible = false;
			public static bool LoopPointHeaderVisible = false;

			/// <summary>
			/// Settings for the file columns (name, size, type, date), which start hidden by
			/// default.
			/// </summary>
			public static string FilenameHeaderText = "Filename";
			public static string SizeHeaderText = "Size";
			public static string TypeHeaderText = "Type";
			public static string DateHeaderText = "Date Modified";

			public static double FilenameHeaderWidth = 120;
			public static double SizeHeaderWidth = 120;
			public static double TypeHeaderWidth = 120;
			public static double DateHeaderWidth = 120;

			public static bool FilenameHeaderVisible = false;
			public static bool SizeHeaderVisible = false;
			public static bool TypeHeaderVisible = false;
			public static bool DateHeaderVisible = false;

			/// <summary>
			/// Subscribes to the shared collection's width and visibility events before building
			/// the columns, so any later user change is copied back into the static fields.
			/// </summary>
			static PlayListViewConfig()
			{
				ColumnDatas.HeaderWidthChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeaderWidthChanged);
				ColumnDatas.HeadeVisibleChanged += new CustomListView.ColumnDataCollection.ColumnDataChangedHandler(ColumnDatas_HeadeVisibleChanged);

				UpdateColumnDatas();
			}

			/// <summary>
			/// Serializes every setting as a child element named after its field, under a root
			/// named XELEMENT_NAME. SetCongifElement reads back exactly these names, so renaming a
			/// field's element here without changing it there would make that setting silently keep
			/// its current value.
			/// </summary>
			public static XElement GetConfigElement()
			{
				XElement element = new XElement(XELEMENT_NAME);

				// Header texts come first, then widths, then visibility flags for the tag and
				// audio columns, followed by the same three groups for the file columns.
				element.Add(new XElement("TitleHeaderText", TitleHeaderText));
				element.Add(new XElement("TimeHeaderText", TimeHeaderText));
				element.Add(new XElement("ArtistHeaderText", ArtistHeaderText));
				element.Add(new XElement("AlbumArtistHeaderText", AlbumArtistHeaderText));
				element.Add(new XElement("AlbumHeaderText", AlbumHeaderText));
				element.Add(new XElement("YearHeaderText", YearHeaderText));
				element.Add(new XElement("CommentHeaderText", CommentHeaderText));
				element.Add(new XElement("GenreHeaderText", GenreHeaderText));
				element.Add(new XElement("ComposerHeaderText", ComposerHeaderText));
				element.Add(new XElement("TrackHeaderText", TrackHeaderText));
				element.Add(new XElement("DiscHeaderText", DiscHeaderText));
				element.Add(new XElement("ChannelHeaderText", ChannelHeaderText));
				element.Add(new XElement("BitHeaderText", BitHeaderText));
				element.Add(new XElement("RateHeaderText", RateHeaderText));
				element.Add(new XElement("BitrateHeaderText", BitrateHeaderText));
				element.Add(new XElement("LoopPointHeaderText", LoopPointHeaderText));

				element.Add(new XElement("TitleHeaderWidth", TitleHeaderWidth));
				element.Add(new XElement("TimeHeaderWidth", TimeHeaderWidth));
				element.Add(new XElement("ArtistHeaderWidth", ArtistHeaderWidth));
				element.Add(new XElement("AlbumArtistHeaderWidth", AlbumArtistHeaderWidth));
				element.Add(new XElement("AlbumHeaderWidth", AlbumHeaderWidth));
				element.Add(new XElement("YearHeaderWidth", YearHeaderWidth));
				element.Add(new XElement("CommentHeaderWidth", CommentHeaderWidth));
				element.Add(new XElement("GenreHeaderWidth", GenreHeaderWidth));
				element.Add(new XElement("ComposerHeaderWidth", ComposerHeaderWidth));
				element.Add(new XElement("TrackHeaderWidth", TrackHeaderWidth));
				element.Add(new XElement("DiscHeaderWidth", DiscHeaderWidth));
				element.Add(new XElement("ChannelHeaderWidth", ChannelHeaderWidth));
				element.Add(new XElement("BitHeaderWidth", BitHeaderWidth));
				element.Add(new XElement("RateHeaderWidth", RateHeaderWidth));
				element.Add(new XElement("BitrateHeaderWidth", BitrateHeaderWidth));
				element.Add(new XElement("LoopPointHeaderWidth", LoopPointHeaderWidth));

				element.Add(new XElement("TimeHeaderVisible", TimeHeaderVisible));
				element.Add(new XElement("ArtistHeaderVisible", ArtistHeaderVisible));
				element.Add(new XElement("AlbumArtistHeaderVisible", AlbumArtistHeaderVisible));
				element.Add(new XElement("AlbumHeaderVisible", AlbumHeaderVisible));
				element.Add(new XElement("YearHeaderVisible", YearHeaderVisible));
				element.Add(new XElement("CommentHeaderVisible", CommentHeaderVisible));
				element.Add(new XElement("GenreHeaderVisible", GenreHeaderVisible));
				element.Add(new XElement("ComposerHeaderVisible", ComposerHeaderVisible));
				element.Add(new XElement("TrackHeaderVisible", TrackHeaderVisible));
				element.Add(new XElement("DiscHeaderVisible", DiscHeaderVisible));
				element.Add(new XElement("ChannelHeaderVisible", ChannelHeaderVisible));
				element.Add(new XElement("BitHeaderVisible", BitHeaderVisible));
				element.Add(new XElement("RateHeaderVisible", RateHeaderVisible));
				element.Add(new XElement("BitrateHeaderVisible", BitrateHeaderVisible));
				element.Add(new XElement("LoopPointHeaderVisible", LoopPointHeaderVisible));

				element.Add(new XElement("FilenameHeaderText", FilenameHeaderText));
				element.Add(new XElement("SizeHeaderText", SizeHeaderText));
				element.Add(new XElement("TypeHeaderText", TypeHeaderText));
				element.Add(new XElement("DateHeaderText", DateHeaderText));

				element.Add(new XElement("FilenameHeaderWidth", FilenameHeaderWidth));
				element.Add(new XElement("SizeHeaderWidth", SizeHeaderWidth));
				element.Add(new XElement("TypeHeaderWidth", TypeHeaderWidth));
				element.Add(new XElement("DateHeaderWidth", DateHeaderWidth));

				element.Add(new XElement("FilenameHeaderVisible", FilenameHeaderVisible));
				element.Add(new XElement("SizeHeaderVisible", SizeHeaderVisible));
				element.Add(new XElement("TypeHeaderVisible", TypeHeaderVisible));
				element.Add(new XElement("DateHeaderVisible", DateHeaderVisible));

				return element;
			}

			/// <summary>
			/// Restores settings from an element produced by GetConfigElement. If the element has
			/// any other name, nothing changes and the columns are not rebuilt.
			/// </summary>
			public static void SetCongifElement(XElement element)
			{
				if (element.Name == XELEMENT_NAME)
				{
					// Each parse call passes the field's current value as its fallback argument,
					// so a setting absent from the element is read with the value already held.
					TitleHeaderText = Utility.ParseStringElement(element, "TitleHeaderText", TitleHeaderText);
					TimeHeaderText = Utility.ParseStringElement(element, "TimeHeaderText", TimeHeaderText);
					ArtistHeaderText = Utility.ParseStringElement(element, "ArtistHeaderText", ArtistHeaderText);
					AlbumArtistHeaderText = Utility.ParseStringElement(element, "AlbumArtistHeaderText", AlbumArtistHeaderText);
					AlbumHeaderText = Utility.ParseStringElement(element, "AlbumHeaderText", AlbumHeaderText);
					YearHeaderText = Utility.ParseStringElement(element, "YearHeaderText", YearHeaderText);
					CommentHeaderText = Utility.ParseStringElement(element, "CommentHeaderText", CommentHeaderText);
					GenreHeaderText = Utility.ParseStringElement(element, "GenreHeaderText", GenreHeaderText);
					ComposerHeaderText = Utility.ParseStringElement(element, "ComposerHeaderText", ComposerHeaderText);
					TrackHeaderText = Utility.ParseStringElement(element, "TrackHeaderText", TrackHeaderText);
					DiscHeaderText = Utility.ParseStringElement(element, "DiscHeaderText", DiscHeaderText);
					ChannelHeaderText = Utility.ParseStringElement(element, "ChannelHeaderText", ChannelHeaderText);
					BitHeaderText = Utility.ParseStringElement(element, "BitHeaderText", BitHeaderText);
					RateHeaderText = Utility.ParseStringElement(element, "RateHeaderText", RateHeaderText);
					BitrateHeaderText = Utility.ParseStringElement(element, "BitrateHeaderText", BitrateHeaderText);
					LoopPointHeaderText = Utility.ParseStringElement(element, "LoopPointHeaderText", LoopPointHeaderText);

					TitleHeaderWidth = Utility.ParseDoubleElement(element, "TitleHeaderWidth", TitleHeaderWidth);
					TimeHeaderWidth = Utility.ParseDoubleElement(element, "TimeHeaderWidth", TimeHeaderWidth);
					ArtistHeaderWidth = Utility.ParseDoubleElement(element, "ArtistHeaderWidth", ArtistHeaderWidth);
					AlbumArtistHeaderWidth = Utility.ParseDoubleElement(element, "AlbumArtistHeaderWidth", AlbumArtistHeaderWidth);
					AlbumHeaderWidth = Utility.ParseDoubleElement(element, "AlbumHeaderWidth", AlbumHeaderWidth);
					YearHeaderWidth = Utility.ParseDoubleElement(element, "YearHeaderWidth", YearHeaderWidth);
					CommentHeaderWidth = Utility.ParseDoubleElement(element, "CommentHeaderWidth", CommentHeaderWidth);
					GenreHeaderWidth = Utility.ParseDoubleElement(element, "GenreHeaderWidth", GenreHeaderWidth);
					ComposerHeaderWidth = Utility.ParseDoubleElement(element, "ComposerHeaderWidth", ComposerHeaderWidth);
					TrackHeaderWidth = Utility.ParseDoubleElement(element, "TrackHeaderWidth", TrackHeaderWidth);
					DiscHeaderWidth = Utility.ParseDoubleElement(element, "DiscHeaderWidth", DiscHeaderWidth);
					ChannelHeaderWidth = Utility.ParseDoubleElement(element, "ChannelHeaderWidth", ChannelHeaderWidth);
					BitHeaderWidth = Utility.ParseDoubleElement(element, "BitHeaderWidth", BitHeaderWidth);
					RateHeaderWidth = Utility.ParseDoubleElement(element, "RateHeaderWidth", RateHeaderWidth);
					BitrateHeaderWidth = Utility.ParseDoubleElement(element, "BitrateHeaderWidth", BitrateHeaderWidth);
					LoopPointHeaderWidth = Utility.ParseDoubleElement(element, "LoopPointHeaderWidth", LoopPointHeaderWidth);

					TimeHeaderVisible = Utility.ParseBoolElement(element, "TimeHeaderVisible", TimeHeaderVisible);
					ArtistHeaderVisible = Utility.ParseBoolElement(element, "ArtistHeaderVisible", ArtistHeaderVisible);
					AlbumArtistHeaderVisible = Utility.ParseBoolElement(element, "AlbumArtistHeaderVisible", AlbumArtistHeaderVisible);
					AlbumHeaderVisible = Utility.ParseBoolElement(element, "AlbumHeaderVisible", AlbumHeaderVisible);
					YearHeaderVisible = Utility.ParseBoolElement(element, "YearHeaderVisible", YearHeaderVisible);
					CommentHeaderVisible = Utility.ParseBoolElement(element, "CommentHeaderVisible", CommentHeaderVisible);
					GenreHeaderVisible = Utility.ParseBoolElement(element, "GenreHeaderVisible", GenreHeaderVisible);
					ComposerHeaderVisible = Utility.ParseBoolElement(element, "ComposerHeaderVisible", ComposerHeaderVisible);
					TrackHeaderVisible = Utility.ParseBoolElement(element, "TrackHeaderVisible", TrackHeaderVisible);
					DiscHeaderVisible = Utility.ParseBoolElement(element, "DiscHeaderVisible", DiscHeaderVisible);
					ChannelHeaderVisible = Utility.ParseBoolElement(element, "ChannelHeaderVisible", ChannelHeaderVisible);
					BitHeaderVisible = Utility.ParseBoolElement(element, "BitHeaderVisible", BitHeaderVisible);
					RateHeaderVisible = Utility.ParseBoolElement(element, "RateHeaderVisible", RateHeaderVisible);
					BitrateHeaderVisible = Utility.ParseBoolElement(element, "BitrateHeaderVisible", BitrateHeaderVisible);
					LoopPointHeaderVisible = Utility.ParseBoolElement(element, "LoopPointHeaderVisible", LoopPointHeaderVisible);

					FilenameHeaderText = Utility.ParseStringElement(element, "FilenameHeaderText", FilenameHeaderText);
					SizeHeaderText = Utility.ParseStringElement(element, "SizeHeaderText", SizeHeaderText);
					TypeHeaderText = Utility.ParseStringElement(element, "TypeHeaderText", TypeHeaderText);
					DateHeaderText = Utility.ParseStringElement(element, "DateHeaderText", DateHeaderText);

					FilenameHeaderWidth = Utility.ParseDoubleElement(element, "FilenameHeaderWidth", FilenameHeaderWidth);
					SizeHeaderWidth = Utility.ParseDoubleElement(element, "SizeHeaderWidth", SizeHeaderWidth);
					TypeHeaderWidth = Utility.ParseDoubleElement(element, "TypeHeaderWidth", TypeHeaderWidth);
					DateHeaderWidth = Utility.ParseDoubleElement(element, "DateHeaderWidth", DateHeaderWidth);

					FilenameHeaderVisible = Utility.ParseBoolElement(element, "FilenameHeaderVisible", FilenameHeaderVisible);
					SizeHeaderVisible = Utility.ParseBoolElement(element, "SizeHeaderVisible", SizeHeaderVisible);
					TypeHeaderVisible = Utility.ParseBoolElement(element, "TypeHeaderVisible", TypeHeaderVisible);
					DateHeaderVisible = Utility.ParseBoolElement(element, "DateHeaderVisible", DateHeaderVisible);

					// Rebuilds the shared columns so that restored texts, widths and visibility
					// reach every view immediately.
					UpdateColumnDatas();
				}
			}

			/// <summary>
			/// Copies a column's new visibility into the matching static flag, located by comparing
			/// header texts.
			/// </summary>
			private static void ColumnDatas_HeadeVisibleChanged(CustomListView sender, CustomListView.ColumnData data)
			{
				// A null column is handled as a request covering all columns: every hideable flag
				// is set to true and no single column is looked up.
				if (data == null)
				{
					TimeHeaderVisible = true;
					ArtistHeaderVisible = true;
					AlbumArtistHeaderVisible = true;
					AlbumHeaderVisible = true;
					YearHeaderVisible = true;
					CommentHeaderVisible = true;
					GenreHeaderVisible = true;
					ComposerHeaderVisible = true;
					TrackHeaderVisible = true;
					DiscHeaderVisible = true;
					ChannelHeaderVisible = true;
					BitHeaderVisible = true;
					RateHeaderVisible = true;
					BitrateHeaderVisible = true;
					LoopPointHeaderVisible = true;

					FilenameHeaderVisible = true;
					SizeHeaderVisible = true;
					TypeHeaderVisible = true;
					DateHeaderVisible = true;

					return;
				}

				// Title has no branch here because it cannot be hidden. A header text that matches
				// no field is ignored.
				if (data.HeaderText == TimeHeaderText)
				{
					TimeHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == ArtistHeaderText)
				{
					ArtistHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == AlbumArtistHeaderText)
				{
					AlbumArtistHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == AlbumHeaderText)
				{
					AlbumHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == YearHeaderText)
				{
					YearHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == CommentHeaderText)
				{
					CommentHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == GenreHeaderText)
				{
					GenreHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == ComposerHeaderText)
				{
					ComposerHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == TrackHeaderText)
				{
					TrackHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == DiscHeaderText)
				{
					DiscHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == ChannelHeaderText)
				{
					ChannelHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == BitHeaderText)
				{
					BitHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == RateHeaderText)
				{
					RateHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == BitrateHeaderText)
				{
					BitrateHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == LoopPointHeaderText)
				{
					LoopPointHeaderVisible = data.IsVisible;
				}
				else if (data.HeaderText == FilenameHeaderText)
				{
					FilenameHeaderVisible = data.IsVisible;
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
			}

			/// <summary>
			/// Copies a resized column's width into the matching static width field. Unlike the
			/// visibility handler, this one includes Title and does not accept a null column.
			/// </summary>
			private static void ColumnDatas_HeaderWidthChanged(CustomListView sender, CustomListView.ColumnData data)
			{
				if (data.HeaderText == TitleHeaderText)
				{
					TitleHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == TimeHeaderText)
				{
					TimeHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == ArtistHeaderText)
				{
					ArtistHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == AlbumArtistHeaderText)
				{
					AlbumArtistHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == AlbumHeaderText)
				{
					AlbumHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == YearHeaderText)
				{
					YearHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == CommentHeaderText)
				{
					CommentHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == GenreHeaderText)
				{
					GenreHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == ComposerHeaderText)
				{
					ComposerHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == TrackHeaderText)
				{
					TrackHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == DiscHeaderText)
				{
					DiscHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == ChannelHeaderText)
				{
					ChannelHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == BitHeaderText)
				{
					BitHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == RateHeaderText)
				{
					RateHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == BitrateHeaderText)
				{
					BitrateHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == LoopPointHeaderText)
				{
					LoopPointHeaderWidth = data.HeaderWidth;
				}
				else if (data.HeaderText == FilenameHeaderText)
				{
					FilenameHeaderWidth = data.HeaderWidth;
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
			}

			/// <summary>
			/// Clears the shared collection and adds twenty columns in display order: Title, Time,
			/// Artist, Album Artist, Album, Year, Comment, Genre, Composer, Track, Disc, Loop
			/// Point, Channel, Bit, Rate, Bitrate, Filename, Size, Type, Date. Loop Point is placed
			/// before Channel even though its fields are declared after Bitrate.
			/// </summary>
			public static void UpdateColumnDatas()
			{
				ColumnDatas.Clear();

				// Title is the anchor column: it is left-aligned, always visible, and EnableHidden
				// is false, so it cannot be turned off.
				ColumnData data = new ColumnData();
				data.HeaderText = TitleHeaderText;
				data.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				data.HeaderWidth = TitleHeaderWidth;
				data.EnableHidden = false;
				data.IsVisible = true;
				data.Template = GetTitleTemplete();
				ColumnDatas.Add(data);

				// Numeric and duration columns such as Time, Loop Point, Channel, Bit, Rate,
				// Bitrate and Size use right-aligned headers to match their right-aligned cell
				// text.
				ColumnData time = new ColumnData();
				time.HeaderText = TimeHeaderText;
				time.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				time.HeaderWidth = TimeHeaderWidth;
				time.EnableHidden = true;
				time.IsVisible = TimeHeaderVisible;
				time.Template = GetTimeTemplete();
				ColumnDatas.Add(time);

				ColumnData artist = new ColumnData();
				artist.HeaderText = ArtistHeaderText;
				artist.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				artist.HeaderWidth = ArtistHeaderWidth;
				artist.EnableHidden = true;
				artist.IsVisible = ArtistHeaderVisible;
				artist.Template = GetArtistTemplete();
				ColumnDatas.Add(artist);

				ColumnData albumArtist = new ColumnData();
				albumArtist.HeaderText = AlbumArtistHeaderText;
				albumArtist.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				albumArtist.HeaderWidth = AlbumArtistHeaderWidth;
				albumArtist.EnableHidden = true;
				albumArtist.IsVisible = AlbumArtistHeaderVisible;
				albumArtist.Template = GetAlbumArtistTemplete();
				ColumnDatas.Add(albumArtist);

				ColumnData album = new ColumnData();
				album.HeaderText = AlbumHeaderText;
				album.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				album.HeaderWidth = AlbumHeaderWidth;
				album.EnableHidden = true;
				album.IsVisible = AlbumHeaderVisible;
				album.Template = GetAlbumTemplete();
				ColumnDatas.Add(album);

				ColumnData year = new ColumnData();
				year.HeaderText = YearHeaderText;
				year.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				year.HeaderWidth = YearHeaderWidth;
				year.EnableHidden = true;
				year.IsVisible = YearHeaderVisible;
				year.Template = GetYearTemplete();
				ColumnDatas.Add(year);

				ColumnData comment = new ColumnData();
				comment.HeaderText = CommentHeaderText;
				comment.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				comment.HeaderWidth = CommentHeaderWidth;
				comment.EnableHidden = true;
				comment.IsVisible = CommentHeaderVisible;
				comment.Template = GetCommentTemplete();
				ColumnDatas.Add(comment);

				ColumnData genre = new ColumnData();
				genre.HeaderText = GenreHeaderText;
				genre.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				genre.HeaderWidth = GenreHeaderWidth;
				genre.EnableHidden = true;
				genre.IsVisible = GenreHeaderVisible;
				genre.Template = GetGenreTemplete();
				ColumnDatas.Add(genre);

				ColumnData composer = new ColumnData();
				composer.HeaderText = ComposerHeaderText;
				composer.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				composer.HeaderWidth = ComposerHeaderWidth;
				composer.EnableHidden = true;
				composer.IsVisible = ComposerHeaderVisible;
				composer.Template = GetComposerTemplete();
				ColumnDatas.Add(composer);

				ColumnData track = new ColumnData();
				track.HeaderText = TrackHeaderText;
				track.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				track.HeaderWidth = TrackHeaderWidth;
				track.EnableHidden = true;
				track.IsVisible = TrackHeaderVisible;
				track.Template = GetTrackTemplete();
				ColumnDatas.Add(track);

				ColumnData disc = new ColumnData();
				disc.HeaderText = DiscHeaderText;
				disc.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				disc.HeaderWidth = DiscHeaderWidth;
				disc.EnableHidden = true;
				disc.IsVisible = DiscHeaderVisible;
				disc.Template = GetDiscTemplete();
				ColumnDatas.Add(disc);

				ColumnData loopPoint = new ColumnData();
				loopPoint.HeaderText = LoopPointHeaderText;
				loopPoint.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				loopPoint.HeaderWidth = LoopPointHeaderWidth;
				loopPoint.EnableHidden = true;
				loopPoint.IsVisible = LoopPointHeaderVisible;
				loopPoint.Template = GetLoopPointTemplete();
				ColumnDatas.Add(loopPoint);

				ColumnData channel = new ColumnData();
				channel.HeaderText = ChannelHeaderText;
				channel.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				channel.HeaderWidth = ChannelHeaderWidth;
				channel.EnableHidden = true;
				channel.IsVisible = ChannelHeaderVisible;
				channel.Template = GetChannelTemplete();
				ColumnDatas.Add(channel);

				ColumnData bit = new ColumnData();
				bit.HeaderText = BitHeaderText;
				bit.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				bit.HeaderWidth = BitHeaderWidth;
				bit.EnableHidden = true;
				bit.IsVisible = BitHeaderVisible;
				bit.Template = GetBitTemplete();
				ColumnDatas.Add(bit);

				ColumnData rate = new ColumnData();
				rate.HeaderText = RateHeaderText;
				rate.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				rate.HeaderWidth = RateHeaderWidth;
				rate.EnableHidden = true;
				rate.IsVisible = RateHeaderVisible;
				rate.Template = GetRateTemplete();
				ColumnDatas.Add(rate);

				ColumnData bitrate = new ColumnData();
				bitrate.HeaderText = BitrateHeaderText;
				bitrate.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				bitrate.HeaderWidth = BitrateHeaderWidth;
				bitrate.EnableHidden = true;
				bitrate.IsVisible = BitrateHeaderVisible;
				bitrate.Template = GetBitrateTemplete();
				ColumnDatas.Add(bitrate);

				ColumnData name = new ColumnData();
				name.HeaderText = FilenameHeaderText;
				name.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				name.HeaderWidth = FilenameHeaderWidth;
				name.EnableHidden = true;
				name.IsVisible = FilenameHeaderVisible;
				name.Template = GetNameTemplete();
				ColumnDatas.Add(name);

				ColumnData size = new ColumnData();
				size.HeaderText = SizeHeaderText;
				size.HeaderAlignment = System.Windows.HorizontalAlignment.Right;
				size.HeaderWidth = SizeHeaderWidth;
				size.EnableHidden = true;
				size.IsVisible = SizeHeaderVisible;
				size.Template = GetSizeTemplete();
				ColumnDatas.Add(size);

				ColumnData type = new ColumnData();
				type.HeaderText = TypeHeaderText;
				type.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				type.HeaderWidth = TypeHeaderWidth;
				type.EnableHidden = true;
				type.IsVisible = TypeHeaderVisible;
				type.Template = GetTypeTemplete();
				ColumnDatas.Add(type);

				ColumnData date = new ColumnData();
				date.HeaderText = DateHeaderText;
				date.HeaderAlignment = System.Windows.HorizontalAlignment.Left;
				date.HeaderWidth = DateHeaderWidth;
				date.EnableHidden = true;
				date.IsVisible = DateHeaderVisible;
				date.Template = GetDateTemplete();
				ColumnDatas.Add(date);
			}

			/// <summary>
			/// Builds the Title cell as a horizontal StackPanel holding a 16x16 status icon and the
			/// title text. Both are bound to Status, so a change in play state updates the icon and
			/// the text colour together.
			/// </summary>
			private static DataTemplate GetTitleTemplete()
			{
				// The icon source comes from the model's Status through PlayIconConverter, so each
				// play state can show a different image.
				FrameworkElementFactory play = new FrameworkElementFactory(typeof(Image));
				Binding bindingPlay = new Binding("Status");
				bindingPlay.Converter = new PlayIconConverter();
				play.SetBinding(Image.SourceProperty, bindingPlay);
				play.SetValue(FrameworkElement.WidthProperty, 16.0);
				play.SetValue(FrameworkElement.HeightProperty, 16.0);

				// Title text uses SoundFileColorTitleConverter for its colour, while the tag
				// columns use SoundFileColorTagConverter and the technical columns use
				// SoundFileColorNormalConverter. This lets the three groups be coloured separately
				// for the same status.
				FrameworkElementFactory title = new FrameworkElementFactory(typeof(TextBlock));
				title.SetBinding(TextBlock.TextProperty, new Binding("Title"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTitleConverter();
				title.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				title.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				// A 2-pixel left margin separates the text from the icon. GetNameTemplete repeats
				// this margin, although it has no icon.
				title.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 0, 0));

				FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
				panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

				panel.AppendChild(play);
				panel.AppendChild(title);

				DataTemplate template = new DataTemplate();
				template.VisualTree = panel;
				// Setting DataType ties the template to SoundFileDataModel items, the type every
				// model added by this view has.
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			/// <summary>
			/// Time cell: Duration is formatted through TimeConverter and right-aligned. Its colour
			/// uses the normal converter, not the tag converter.
			/// </summary>
			private static DataTemplate GetTimeTemplete()
			{
				FrameworkElementFactory time = new FrameworkElementFactory(typeof(TextBlock));
				Binding binding = new Binding("Duration");
				binding.Converter = new TimeConverter();
				time.SetBinding(TextBlock.TextProperty, binding);
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				time.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				time.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				time.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = time;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			/// <summary>
			/// Tag cells (artist, album artist, album, year, comment, genre, composer, track, disc)
			/// bind one model property as text and colour it through SoundFileColorTagConverter.
			/// Year, Track and Disc are additionally right-aligned.
			/// </summary>
			private static DataTemplate GetArtistTemplete()
			{
				FrameworkElementFactory artist = new FrameworkElementFactory(typeof(TextBlock));
				artist.SetBinding(TextBlock.TextProperty, new Binding("Artist"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				artist.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				artist.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = artist;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetAlbumArtistTemplete()
			{
				FrameworkElementFactory albumArtist = new FrameworkElementFactory(typeof(TextBlock));
				albumArtist.SetBinding(TextBlock.TextProperty, new Binding("AlbumArtist"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				albumArtist.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				albumArtist.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = albumArtist;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetAlbumTemplete()
			{
				FrameworkElementFactory album = new FrameworkElementFactory(typeof(TextBlock));
				album.SetBinding(TextBlock.TextProperty, new Binding("Album"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				album.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				album.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = album;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetYearTemplete()
			{
				FrameworkElementFactory year = new FrameworkElementFactory(typeof(TextBlock));
				year.SetBinding(TextBlock.TextProperty, new Binding("Year"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				year.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				year.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				year.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = year;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetCommentTemplete()
			{
				FrameworkElementFactory comment = new FrameworkElementFactory(typeof(TextBlock));
				comment.SetBinding(TextBlock.TextProperty, new Binding("Comment"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				comment.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				comment.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = comment;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetGenreTemplete()
			{
				FrameworkElementFactory genre = new FrameworkElementFactory(typeof(TextBlock));
				genre.SetBinding(TextBlock.TextProperty, new Binding("Genre"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				genre.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				genre.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = genre;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetComposerTemplete()
			{
				FrameworkElementFactory composer = new FrameworkElementFactory(typeof(TextBlock));
				composer.SetBinding(TextBlock.TextProperty, new Binding("Composer"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				composer.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				composer.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = composer;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetTrackTemplete()
			{
				FrameworkElementFactory track = new FrameworkElementFactory(typeof(TextBlock));
				track.SetBinding(TextBlock.TextProperty, new Binding("Track"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				track.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				track.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				track.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = track;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetDiscTemplete()
			{
				FrameworkElementFactory disc = new FrameworkElementFactory(typeof(TextBlock));
				disc.SetBinding(TextBlock.TextProperty, new Binding("Disc"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorTagConverter();
				disc.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				disc.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				disc.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = disc;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			/// <summary>
			/// Technical cells (channel count, bit, rate, bitrate, loop point) bind the raw
			/// property, right-align it and use SoundFileColorNormalConverter for colour.
			/// </summary>
			private static DataTemplate GetChannelTemplete()
			{
				FrameworkElementFactory channel = new FrameworkElementFactory(typeof(TextBlock));
				channel.SetBinding(TextBlock.TextProperty, new Binding("ChannelCount"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				channel.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				channel.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				channel.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = channel;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetBitTemplete()
			{
				FrameworkElementFactory bit = new FrameworkElementFactory(typeof(TextBlock));
				bit.SetBinding(TextBlock.TextProperty, new Binding("Bit"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				bit.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				bit.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				bit.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = bit;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetRateTemplete()
			{
				FrameworkElementFactory rate = new FrameworkElementFactory(typeof(TextBlock));
				rate.SetBinding(TextBlock.TextProperty, new Binding("Rate"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				rate.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				rate.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				rate.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = rate;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetBitrateTemplete()
			{
				FrameworkElementFactory bitrate = new FrameworkElementFactory(typeof(TextBlock));
				bitrate.SetBinding(TextBlock.TextProperty, new Binding("Bitrate"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				bitrate.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				bitrate.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				bitrate.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = bitrate;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			private static DataTemplate GetLoopPointTemplete()
			{
				FrameworkElementFactory loopPoint = new FrameworkElementFactory(typeof(TextBlock));
				loopPoint.SetBinding(TextBlock.TextProperty, new Binding("LoopPoint"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				loopPoint.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				loopPoint.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				loopPoint.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = loopPoint;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			/// <summary>
			/// Filename cell wraps a single TextBlock in a horizontal StackPanel with the same
			/// margin as the title text, so both columns line up visually.
			/// </summary>
			private static DataTemplate GetNameTemplete()
			{
				FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
				name.SetBinding(TextBlock.TextProperty, new Binding("Filename"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				name.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				name.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				name.SetValue(FrameworkElement.MarginProperty, new Thickness(2, 0, 0, 0));

				FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
				panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

				panel.AppendChild(name);

				DataTemplate template = new DataTemplate();
				template.VisualTree = panel;
				template.DataType = typeof(SoundFileDataModel);

				return template;
			}

			/// <summary>
			/// Size cell formats FileSize through the library SizeConverter and stretches the
			/// TextBlock, so the right text alignment reaches the column's right edge.
			/// </summary>
			private static DataTemplate GetSizeTemplete()
			{
				FrameworkElementFactory size = new FrameworkElementFactory(typeof(TextBlock));
				Binding binding = new Binding("FileSize");
				binding.Converter = new WpfLibrary.Converters.SizeConverter();
				size.SetBinding(TextBlock.TextProperty, binding);
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				size.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				size.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);
				size.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
				size.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);

				DataTemplate template = new DataTemplate();
				template.VisualTree = size;
				// Size, Type and Date templates declare FileDataModel as their DataType, while the
				// other templates declare SoundFileDataModel.
				template.DataType = typeof(FileDataModel);

				return template;
			}

			private static DataTemplate GetTypeTemplete()
			{
				FrameworkElementFactory type = new FrameworkElementFactory(typeof(TextBlock));
				type.SetBinding(TextBlock.TextProperty, new Binding("TypeName"));
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				type.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				type.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = type;
				template.DataType = typeof(FileDataModel);

				return template;
			}

			private static DataTemplate GetDateTemplete()
			{
				FrameworkElementFactory date = new FrameworkElementFactory(typeof(TextBlock));
				Binding binding = new Binding("FileDate");
				binding.Converter = new WpfLibrary.Converters.DateConverter();
				date.SetBinding(TextBlock.TextProperty, binding);
				Binding bindingColor = new Binding("Status");
				bindingColor.Converter = new SoundFileColorNormalConverter();
				date.SetBinding(TextBlock.ForegroundProperty, bindingColor);
				date.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.WordEllipsis);

				DataTemplate template = new DataTemplate();
				template.VisualTree = date;
				template.DataType = typeof(FileDataModel);

				return template;
			}
		}

		/// <summary>
		/// Sort orders used by Sort(ref, key). It lists ascending keys first, then the descending
		/// keys in the same order. It has no Album entry, so the header click handler has no branch
		/// for the Album column and clicking that header leaves the order unchanged.
		/// </summary>
		public enum SoundFileSortKey
		{
			Title,
			Time,
			Artist,
			AlbumArtist,
			Year,
			Comment,
			Genre,
			Composer,
			Track,
			Disc,
			Channel,
			Bit,
			Rate,
			Bitrate,
			LoopPoint,
			Filename,
			Size,
			Type,
			Date,

			TitleDescending,
			TimeDescending,
			ArtistDescending,
			AlbumArtistDescending,
			YearDescending,
			CommentDescending,
			GenreDescending,
			ComposerDescending,
			TrackDescending,
			DiscDescending,
			ChannelDescending,
			BitDescending,
			RateDescending,
			BitrateDescending,
			LoopPointDescending,
			FilenameDescending,
			SizeDescending,
			TypeDescending,
			DateDescending,
		}

		/// <summary>
		/// AddFileStart is raised when a new background load begins from AddFiles. AddFileFinished
		/// is raised once the queue is empty or the load was cancelled. Batches chained inside
		/// RunWorkerCompleted raise neither event.
		/// </summary>
		public event EventHandler AddFileStart;
		public event EventHandler AddFileFinished;
		/// <summary>
		/// Raised from PlayListView_PreviewMouseRightButtonUp with the original mouse arguments,
		/// after the view takes focus.
		/// </summary>
		public event MouseButtonEventHandler MouseRightButtonUpWithNoSelection;

		/// <summary>
		/// Characters typed with Shift held, used for incremental title search. Any keystroke that
		/// does not qualify clears it in PlayListView_PreviewKeyDown.
		/// </summary>
		private string _incrementalWord = string.Empty;

		/// <summary>
		/// Loads files in the background: DoWork builds the models and ProgressChanged adds them on
		/// the UI thread. It supports cancellation through Cancel and the Escape key.
		/// </summary>
		BackgroundWorker _worker = new BackgroundWorker();
		/// <summary>
		/// Files queued by AddFiles. While the worker is busy, they wait here until
		/// RunWorkerCompleted moves them into _processList and starts another run.
		/// </summary>
		List<string> _fileList = new List<string>();
		/// <summary>
		/// Batch that the current DoWork enumerates on the worker thread. It is only rewritten
		/// while the worker is idle: in AddFiles after the IsBusy check, and in RunWorkerCompleted
		/// after DoWork has returned.
		/// </summary>
		List<string> _processList = new List<string>();

		public string PlaylistName
		{
			get { return _playlistName; }
			set { _playlistName = value; }
		}
		/// <summary>
		/// Public backing field behind PlaylistName, so it can be read or written either way.
		/// </summary>
		public string _playlistName = string.Empty;

		bool _isFavorite = false;
		public bool IsFavorite
		{
			get { return _isFavorite; }
			set
			{
				if (_isFavorite != value)
				{
					_isFavorite = value;
				}
			}
		}

		public bool HasPlaylistData = false;
		public int DataPosition = -1;
		public bool IsOpened = false;

		/// <summary>
		/// True only while DoDragDrop runs in PlayListView_ListViewItemDragStarting.
		/// PlayListView_FileDrop uses it to tell a reorder within this view from files dropped in
		/// from elsewhere.
		/// </summary>
		bool _dragging = false;

		/// <summary>
		/// Set to true whenever models are added, deleted or reordered.
		/// </summary>
		bool _isEdited = false;
		public bool IsEdited
		{
			get { return _isEdited; }
		}

		/// <summary>
		/// The collection bound as ItemsSource. InitModels replaces it with a new instance, so the
		/// Models property may return a different object after a sort or a full delete.
		/// </summary>
		SoundFileDataModelCollection _models = new SoundFileDataModelCollection();
		public SoundFileDataModelCollection Models
		{
			get { return _models; }
		}

		/// <summary>
		/// Current sort order, starting at Filename. Assigning the SortKey property, not this
		/// field, is what triggers a re-sort.
		/// </summary>
		SoundFileSortKey _sortKey = SoundFileSortKey.Filename;
		public SoundFileSortKey SortKey
		{
			get { return _sortKey; }
			set
			{
				// Re-sorts only when the key actually changes and no background load is running.
				// Assigning the same key twice, or assigning during a load, is a no-op that keeps
				// the old key.
				if (_sortKey != value && !_worker.IsBusy)
				{
					// The selection is saved before Sort rebuilds the collection and is restored
					// afterwards, because Sort detaches and reattaches ItemsSource.
					BackupSelectedItems();

					_sortKey = value;
					Sort();

					RestoreSelectedItems();
				}
			}
		}

		/// <summary>
		/// Returns the first entry of SelectedItems, which follows selection order rather than
		/// position in the list. It returns null when nothing is selected.
		/// </summary>
		public SoundFileDataModel SelectedModel
		{
			get
			{
				if (SelectedItems.Count > 0)
				{
					return SelectedItems[0] as SoundFileDataModel;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the filename of SelectedModel, or an empty string when nothing is selected.
		/// </summary>
		public string GetSelectedFile()
		{
			if (SelectedModel != null)
			{
				return SelectedModel.Filename;
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the selected filenames in list order rather than click order. For example,
		/// selecting row 5 and then row 2 returns the file of row 2 first. The positions come from
		/// Items and are then used to index _models, which holds because Items mirrors the bound
		/// _models collection.
		/// </summary>
		public List<string> GetSelectedFiles()
		{
			List<int> indexes = new List<int>();
			foreach (object item in SelectedItems)
			{
				indexes.Add(Items.IndexOf(item));
			}
			// Sorting the positions ascending is what puts the result in list order.
			indexes.Sort();

			List<string> ret = new List<string>();
			foreach (int index in indexes)
			{
				ret.Add(_models[index].Filename);
			}
			return ret;
		}

		/// <summary>
		/// Prefers the focused row's file. If a row has focus but does not hold a
		/// SoundFileDataModel, the result is empty and the selection is not consulted.
		/// </summary>
		public string FocusedFile
		{
			get
			{
				if (FocusedItem != null)
				{
					SoundFileDataModel model = FocusedItem.Content as SoundFileDataModel;
					if (model != null) { return model.Filename; }
					return string.Empty;
				}
				if (SelectedModel != null) { return SelectedModel.Filename; }
				return string.Empty;
			}
		}

		/// <summary>
		/// Play history: SetPlayStatus appends each model as it starts, so a replayed entry appears
		/// more than once. Delete removes deleted entries, and ResetStatus clears it.
		/// </summary>
		List<SoundFileDataModel> _playOrderList = new List<SoundFileDataModel>();
		public List<SoundFileDataModel> PlayOrderList
		{
			get { return _playOrderList; }
		}

		public PlayListView()
		{
			SetEvent();
		}

		/// <summary>
		/// Builds a new view with a new SoundFileDataModel made from each model of the source and
		/// the same sort key. The playlist name, favourite flag and play history are not carried
		/// over. _sortKey is assigned directly so that no sort runs before the items are bound.
		/// </summary>
		public PlayListView(PlayListView playlist)
		{
			foreach (SoundFileDataModel model in playlist.Models)
			{
				_models.Add(new SoundFileDataModel(model));
			}
			this._sortKey = playlist.SortKey;

			SetEvent();
		}

		/// <summary>
		/// Releases the view: clears and drops the play history, replaces the models with an empty
		/// collection, detaches all handlers and cancels any load, then lets the base list view
		/// free its own state. After this, _playOrderList is null.
		/// </summary>
		public void Free()
		{
			_playOrderList.Clear();
			_playOrderList = null;

			InitModels();

			RemoveEvent();
			FreeCustomListView();
		}

		/// <summary>
		/// Swaps in a new empty collection. Any control still bound to the old one keeps showing
		/// it, so callers set ItemsSource to null before this call and back to _models after it.
		/// </summary>
		private void InitModels()
		{
			_models.Clear();
			_models = null;
			_models = new SoundFileDataModelCollection();
		}

		/// <summary>
		/// Binds the shared columns and this view's models, then attaches the handlers that
		/// RemoveEvent later detaches. Both constructors call it exactly once.
		/// </summary>
		private void SetEvent()
		{
			this.ColumnDatas = PlayListViewConfig.ColumnDatas;

			this.ItemsSource = _models;

			this.ColumnHeaderClicked += new ColumnDataHandler(PlayListView_ColumnHeaderClicked);
			this.ListViewItemDragStarting += new ListViewItemsHandler(PlayListView_ListViewItemDragStarting);
			this.ListViewItemDragEnter += new DragEnterHandler(PlayListView_ListViewItemDragEnter);
			this.DragEnter += new DragEventHandler(PlayListView_DragEnter);
			this.PreviewKeyDown += new KeyEventHandler(PlayListView_PreviewKeyDown);
			this.FileDrop += new FileDropHandler(PlayListView_FileDrop);
			// Cancellation allows Escape and Cancel to stop a load. Progress reporting is the
			// channel through which DoWork passes each built model back to the UI thread.
			_worker.WorkerSupportsCancellation = true;
			_worker.WorkerReportsProgress = true;
			_worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
			_worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
		}

		/// <summary>
		/// Detaches the same handlers that SetEvent attached. Passing newly built delegates works
		/// because delegates compare equal when they share a method and target.
		/// </summary>
		private void RemoveEvent()
		{
			this.ItemsSource = null;

			this.ColumnHeaderClicked -= new ColumnDataHandler(PlayListView_ColumnHeaderClicked);
			this.ListViewItemDragStarting -= new ListViewItemsHandler(PlayListView_ListViewItemDragStarting);
			this.ListViewItemDragEnter -= new DragEnterHandler(PlayListView_ListViewItemDragEnter);
			this.DragEnter -= new DragEventHandler(PlayListView_DragEnter);
			this.PreviewKeyDown -= new KeyEventHandler(PlayListView_PreviewKeyDown);
			this.FileDrop -= new FileDropHandler(PlayListView_FileDrop);
			// A load still running is only asked to stop. Its completion handler is removed just
			// below, so AddFileFinished will not be raised for it.
			if (_worker.IsBusy) { _worker.CancelAsync(); }
			_worker.WorkerSupportsCancellation = true;
			_worker.WorkerReportsProgress = true;
			_worker.DoWork -= new DoWorkEventHandler(_worker_DoWork);
			_worker.ProgressChanged -= new ProgressChangedEventHandler(_worker_ProgressChanged);
			_worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
		}

		/// <summary>
		/// Clears the play history and marks every entry not played, except entries already marked
		/// INVALID, which keep that state.
		/// </summary>
		public void ResetStatus()
		{
			_playOrderList.Clear();

			foreach (SoundFileDataModel model in _models)
			{
				if (model.Status != SoundFileDataModel.PlayStatus.INVALID)
				{
					model.Status = SoundFileDataModel.PlayStatus.NOT_PLAYED;
				}
			}
		}

		/// <summary>
		/// Marks the focused entry as playing, or the first selected entry if no row has focus. It
		/// does nothing if the focused row does not hold a SoundFileDataModel.
		/// </summary>
		public void SetPlayStatus()
		{
			if (FocusedItem != null)
			{
				SoundFileDataModel model = FocusedItem.Content as SoundFileDataModel;
				if (model != null) { SetPlayStatus(model); }
			}
			else if (SelectedModel != null)
			{
				SetPlayStatus(SelectedModel);
			}
		}

		/// <summary>
		/// Moves the play marker: the first entry found PLAYING becomes PLAYED, the given model
		/// becomes PLAYING and is appended to the history. Only the first PLAYING entry is demoted,
		/// because at most one is set by this method.
		/// </summary>
		public void SetPlayStatus(SoundFileDataModel model)
		{
			foreach (SoundFileDataModel m in _models)
			{
				if (m.Status == SoundFileDataModel.PlayStatus.PLAYING)
				{
					m.Status = SoundFileDataModel.PlayStatus.PLAYED;
					break;
				}
			}
			model.Status = SoundFileDataModel.PlayStatus.PLAYING;

			_playOrderList.Add(model);
		}

		/// <summary>
		/// Marks the focused entry, or the first selected entry, as INVALID. ResetStatus leaves
		/// that state in place.
		/// </summary>
		public void SetInvalidStatus()
		{
			if (FocusedItem != null)
			{
				SoundFileDataModel model = FocusedItem.Content as SoundFileDataModel;
				if (model != null) { SetInvalidStatus(model); }
			}
			else if (SelectedModel != null)
			{
				SetInvalidStatus(SelectedModel);
			}
		}

		public void SetInvalidStatus(SoundFileDataModel model)
		{
			model.Status = SoundFileDataModel.PlayStatus.INVALID;
		}

		/// <summary>
		/// Returns the first PLAYING entry to NOT_PLAYED, as if it had never started. The play
		/// history is left unchanged.
		/// </summary>
		public void SetNotPlayedStatus()
		{
			foreach (SoundFileDataModel model in _models)
			{
				if (model.Status == SoundFileDataModel.PlayStatus.PLAYING)
				{
					model.Status = SoundFileDataModel.PlayStatus.NOT_PLAYED;
					break;
				}
			}
		}

		/// <summary>
		/// Opens each selected file on its own through Utility.FileOpen, in selection order.
		/// </summary>
		public void Open()
		{
			foreach (object item in SelectedItems)
			{
				Utility.FileOpen(((SoundFileDataModel)item).Filename);
			}
		}

		/// <summary>
		/// An empty program name falls back to opening each file on its own. Otherwise all selected
		/// files are passed in one call together with the program name.
		/// </summary>
		public void Open(string exeName)
		{
			if (exeName == string.Empty)
			{
				Open();
				return;
			}

			List<string> files = new List<string>();
			foreach (object item in SelectedItems)
			{
				files.Add(((SoundFileDataModel)item).Filename);
			}
			if (files.Count > 0)
			{
				Utility.FileOpen(files, exeName);
			}
		}

		/// <summary>
		/// Calls Utility.ShowInExplorer once for each selected file.
		/// </summary>
		public void ShowInExplorer()
		{
			foreach (object item in SelectedItems)
			{
				Utility.ShowInExplorer(((SoundFileDataModel)item).Filename);
			}
		}

		/// <summary>
		/// Casts each selected item to FileDataModel and shows one shell property window for the
		/// whole list. It does nothing when nothing is selected.
		/// </summary>
		public void ShowProperty()
		{
			List<string> fileList = new List<string>();

			foreach (object item in SelectedItems)
			{
				fileList.Add(((FileDataModel)item).Filename);
			}

			if (fileList.Count > 0)
			{
				WpfLibrary.Components.Shell.ShowPropertyWindow(fileList);
			}
		}

		/// <summary>
		/// Puts the selected files on the clipboard in FileDrop format, in list order, so they can
		/// be pasted as files.
		/// </summary>
		public void CopyToClipboard()
		{
			List<string> files = GetSelectedFiles();
			if (files.Count > 0)
			{
				// FileDrop is the same format that PasteFromClipboard reads, so a copy from one
				// playlist can be pasted into another.
				DataObject data = new DataObject(DataFormats.FileDrop, files.ToArray());
				Clipboard.SetDataObject(data);
			}
		}

		/// <summary>
		/// Puts the selected paths on the clipboard as text, one per line. Each path, including the
		/// last, is followed by a line break.
		/// </summary>
		public void CopyPathToClipboard()
		{
			List<string> files = GetSelectedFiles();
			if (files.Count > 0)
			{
				StringBuilder builder = new StringBuilder();
				for (int i = 0; i < files.Count; i++)
				{
					builder.AppendLine(files[i]);
				}
				Clipboard.SetText(builder.ToString());
			}
		}

		/// <summary>
		/// Adds any files found on the clipboard in FileDrop format through AddFiles. If the
		/// clipboard holds no file list, GetData yields null and nothing is added.
		/// </summary>
		public void PasteFromClipboard()
		{
			IDataObject data = Clipboard.GetDataObject();
			string[] files = (string[])data.GetData(DataFormats.FileDrop);

			List<string> fileList = new List<string>();
			if (files != null)
			{
				foreach (string file in files)
				{
					fileList.Add(file);
				}
				AddFiles(fileList);
			}
		}

		/// <summary>
		/// Removes the selected entries from the list and the play history, then selects the row
		/// now sitting where the removed focus was. It does nothing with an empty selection.
		/// </summary>
		public void Delete()
		{
			if (SelectedItems.Count != 0)
			{
				// When everything is selected, the collection is replaced instead of removing the
				// entries one by one. ItemsSource is detached and reattached around InitModels.
				if (SelectedItems.Count == _models.Count)
				{
					_playOrderList.Clear();

					ItemsSource = null;
					InitModels();
					ItemsSource = _models;
					this._isEdited = true;
					return;
				}
				// The row to select next is taken before removal: the focused item's position in
				// _models, otherwise SelectedIndex. For example, with rows A B C D and focus on B,
				// index 1 is kept, and after B is removed index 1 holds C.
				int index = SelectedIndex;
				if (FocusedItem != null)
				{
					index = _models.IndexOf((SoundFileDataModel)FocusedItem.Content);
				}
				// Walks SelectedItems from the end so its indexes remain valid if removing a model
				// also drops it from the selection.
				for (int i = SelectedItems.Count - 1; i >= 0; i--)
				{
					_playOrderList.Remove((SoundFileDataModel)SelectedItems[i]);
					_models.Remove((SoundFileDataModel)SelectedItems[i]);
				}
				SelectedItems.Clear();
				// Reapplies the saved index to the shortened list. If that selects an item, the
				// base class selects it again; if the list became empty, focus returns to the view
				// itself.
				SelectedIndex = index;
				if (SelectedItem != null)
				{
					base.SetSelectItem(SelectedItem);
				}
				else if (_models.Count == 0)
				{
					Focus();
				}
				this._isEdited = true;
			}
		}

		/// <summary>
		/// Selects exactly the rows that were not selected, in list order. Items is copied with
		/// ToList before filtering, so the query does not read the live view while the selection
		/// changes.
		/// </summary>
		public void InvertSelection()
		{
			IEnumerable<SoundFileDataModel> models = from x in Items.Cast<SoundFileDataModel>().ToList() where !SelectedItems.Contains(x) select x;

			List<object> selected = new List<object>();
			foreach (SoundFileDataModel model in models)
			{
				selected.Add(model);
			}

			SetSelectItems(selected, null);
		}

		/// <summary>
		/// Raises MouseRightButtonUpWithNoSelection after taking focus, but only if it has
		/// subscribers. The event is marked handled either way, so the right-click goes no further.
		/// </summary>
		private void PlayListView_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (MouseRightButtonUpWithNoSelection != null)
			{
				Focus();
				MouseRightButtonUpWithNoSelection(this, e);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Runs on the worker thread. It builds one model per file in _processList and reports it
		/// with a progress of 0; the value only carries the model. Cancellation is checked after
		/// each report, so at most one more model is built after a cancel request.
		/// </summary>
		private void _worker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (_processList.Count > 0)
			{
				foreach (string filename in _processList)
				{
					// The model is built here, on the worker thread, and only handed to the
					// collection in ProgressChanged, which runs on the UI thread.
					_worker.ReportProgress(0, new SoundFileDataModel(filename));

					if (_worker.CancellationPending)
					{
						e.Cancel = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Adds each reported model to the list on the UI thread, unless its Info is null. Files
		/// that produced no Info are dropped without notice.
		/// </summary>
		private void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			SoundFileDataModel model = e.UserState as SoundFileDataModel;
			if (model != null)
			{
				if (model.Info != null)
				{
					_models.Add(model);
					_isEdited = true;
				}
			}
		}

		/// <summary>
		/// Continues with the next batch if files were queued during the run; otherwise ends the
		/// load. A cancel also discards files still queued, so none of them are loaded.
		/// </summary>
		private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Ending the load turns sorting back on, restores the default cursor and raises
			// AddFileFinished.
			if (_fileList.Count == 0 || e.Cancelled)
			{
				_fileList.Clear();
				_processList.Clear();

				AllowSort = true;
				Cursor = null;
				if (AddFileFinished != null)
				{
					AddFileFinished(this, null);
				}
			}
			else
			{
				// Moves the queued files into the batch and starts a new run without raising
				// AddFileStart. This is how files added during a load get processed.
				_processList.Clear();
				foreach (string filename in _fileList)
				{
					_processList.Add(filename);
				}
				_fileList.Clear();

				_worker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Queues files for background loading. A folder is replaced by the files that
		/// Shell.GetFiles returns for it. If a load is already running, the files just wait in
		/// _fileList; otherwise a new run starts at once.
		/// </summary>
		public void AddFiles(List<string> filenames)
		{
			foreach (string filename in filenames)
			{
				if (Directory.Exists(filename))
				{
					List<string> files = WpfLibrary.Components.Shell.GetFiles(filename);
					foreach (string file in files)
					{
						_fileList.Add(file);
					}
					continue;
				}
				_fileList.Add(filename);
			}
			// A new run disables sorting and shows a wait cursor until RunWorkerCompleted ends the
			// load. This way SortKey changes, which also check IsBusy, cannot rebuild the
			// collection mid-load.
			if (_worker.IsBusy == false && _fileList.Count > 0)
			{
				AllowSort = false;
				Cursor = Cursors.Wait;
				_processList.Clear();
				foreach (string filename in _fileList)
				{
					_processList.Add(filename);
				}
				_fileList.Clear();

				if (AddFileStart != null)
				{
					AddFileStart(this, null);
				}
				_worker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// Asks the worker to stop. DoWork sees the request after its current file, and
		/// RunWorkerCompleted then discards the remaining queue.
		/// </summary>
		public void Cancel()
		{
			_worker.CancelAsync();
		}

		/// <summary>
		/// Sorts a temporary copy, then replaces _models with a new collection filled in the sorted
		/// order and rebinds it. The view is detached while it is repopulated.
		/// </summary>
		private void Sort()
		{
			SoundFileDataModelCollection models = new SoundFileDataModelCollection();
			foreach (SoundFileDataModel model in _models)
			{
				models.Add(model);
			}

			Sort(ref models, _sortKey);

			ItemsSource = null;
			InitModels();
			foreach (SoundFileDataModel model in models)
			{
				_models.Add(model);
			}
			models.Clear();
			models = null;
			ItemsSource = _models;
		}

		/// <summary>
		/// Replaces the collection passed by ref with a new one ordered by the given key. The LINQ
		/// ordering is stable, so rows with equal keys keep their previous relative order, and a
		/// descending sort keeps ties in that previous order as well.
		/// </summary>
		private void Sort(ref SoundFileDataModelCollection models, SoundFileSortKey sortKey)
		{
			SoundFileDataModelCollection newModels = new SoundFileDataModelCollection();

			switch (sortKey)
			{
				case SoundFileSortKey.Title:
				{
					// Each case orders by one model property with the default comparer for its
					// type, so text keys are compared as strings and numeric keys as numbers.
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Title select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Time:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Duration select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Artist:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Artist select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.AlbumArtist:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.AlbumArtist select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Year:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Year select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Comment:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Comment select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Genre:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Genre select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Composer:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Composer select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Track:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Track select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Disc:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Disc select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Channel:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.ChannelCount select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Bit:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Bit select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Rate:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Rate select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Bitrate:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Bitrate select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.LoopPoint:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.LoopPoint select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}

				case SoundFileSortKey.TitleDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Title descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.TimeDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Duration descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.ArtistDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Artist descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.AlbumArtistDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.AlbumArtist descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.YearDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Year descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.CommentDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Comment descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.GenreDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Genre descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.ComposerDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Composer descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.TrackDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Track descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.DiscDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Disc descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.ChannelDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.ChannelCount descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.BitDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Bit descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.RateDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Rate descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.BitrateDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Bitrate descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.LoopPointDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.LoopPoint descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Filename:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Filename select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.FilenameDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.Filename descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Size:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.FileSize select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.SizeDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.FileSize descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Type:
				{
					// Type is ordered by the lowercased file extension, so files ending in MP3 and
					// mp3 sort together.
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby Path.GetExtension(x.Filename).ToLower() select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.TypeDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby Path.GetExtension(x.Filename).ToLower() descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.Date:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.FileDate select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
				case SoundFileSortKey.DateDescending:
				{
					IOrderedEnumerable<SoundFileDataModel> ret = from x in models.Cast<SoundFileDataModel>() orderby x.FileDate descending select x;
					foreach (SoundFileDataModel model in ret) { newModels.Add(model); }
					models = newModels;

					break;
				}
			}
		}

		/// <summary>
		/// Shift plus a key runs an incremental search over titles. Any other key clears the typed
		/// word, and then X runs SetMultiSelectItem while Escape cancels a running load.
		/// </summary>
		private void PlayListView_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Only Shift on its own qualifies, and the Shift keys themselves plus the paging and
			// arrow keys are excluded, so Shift with navigation still extends the selection
			// normally.
			if (Keyboard.Modifiers == ModifierKeys.Shift &&
				e.Key != Key.LeftShift &&
				e.Key != Key.RightShift &&
				e.Key != Key.PageUp &&
				e.Key != Key.PageDown &&
				e.Key != Key.Home &&
				e.Key != Key.End &&
				e.Key != Key.Up &&
				e.Key != Key.Down)
			{
				// A key whose name differs from the last typed character extends the word;
				// repeating the same key starts over. For example, Shift+R then Shift+O gives
				// "RO", and another Shift+O gives "O". Keys with longer names such as D1 never
				// equal a single character, so they always extend.
				if (_incrementalWord != string.Empty &&
					_incrementalWord[_incrementalWord.Length - 1].ToString() != e.Key.ToString())
				{
					_incrementalWord += e.Key.ToString();
				}
				else
				{
					_incrementalWord = e.Key.ToString();
				}

				// The search starts at the selected row, including it, then wraps from the top up
				// to that row. Matching is case-insensitive and looks for the word anywhere in the
				// title.
				int startIndex = SelectedIndex;
				if (startIndex < 0) { startIndex = 0; }
				for (int i = startIndex; i < _models.Count; i++)
				{
					if (_models[i].Title.ToLower().Contains(_incrementalWord.ToLower()))
					{
						SetSelectItem(_models[i]);
						e.Handled = true;
						return;
					}
				}
				// The key is marked handled whether or not the wrapped search finds a match, so an
				// unmatched Shift+letter does nothing else.
				for (int i = 0; i < startIndex; i++)
				{
					if (_models[i].Title.ToLower().Contains(_incrementalWord.ToLower()))
					{
						SetSelectItem(_models[i]);
						break;
					}
				}
				e.Handled = true;
				return;
			}

			// Reached by every key that is not part of a Shift search, so the typed word resets as
			// soon as the user does anything else.
			_incrementalWord = string.Empty;
			switch (e.Key)
			{
				// X, pressed with any modifiers except Shift alone, runs SetMultiSelectItem, whose
				// behaviour is defined in the base list view.
				case Key.X:
				{
					SetMultiSelectItem();
					e.Handled = true;
					break;
				}
				// Escape is only consumed while a load is running; otherwise it passes on.
				case Key.Escape:
				{
					if (_worker.IsBusy)
					{
						Cancel();
						e.Handled = true;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Maps a clicked header to a sort key by comparing texts with PlayListViewConfig, with the
		/// ascending flag choosing the plain or the Descending key. Assigning SortKey goes through
		/// its setter, which ignores a repeated key and a running load.
		/// </summary>
		private void PlayListView_ColumnHeaderClicked(object sender, CustomListView.ColumnData data, bool ascending)
		{
			if (data.HeaderText == PlayListViewConfig.TitleHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Title;
				}
				else
				{
					SortKey = SoundFileSortKey.TitleDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.TimeHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Time;
				}
				else
				{
					SortKey = SoundFileSortKey.TimeDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.ArtistHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Artist;
				}
				else
				{
					SortKey = SoundFileSortKey.ArtistDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.AlbumArtistHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.AlbumArtist;
				}
				else
				{
					SortKey = SoundFileSortKey.AlbumArtistDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.YearHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Year;
				}
				else
				{
					SortKey = SoundFileSortKey.YearDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.CommentHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Comment;
				}
				else
				{
					SortKey = SoundFileSortKey.CommentDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.GenreHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Genre;
				}
				else
				{
					SortKey = SoundFileSortKey.GenreDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.ComposerHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Composer;
				}
				else
				{
					SortKey = SoundFileSortKey.ComposerDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.TrackHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Track;
				}
				else
				{
					SortKey = SoundFileSortKey.TrackDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.DiscHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Disc;
				}
				else
				{
					SortKey = SoundFileSortKey.DiscDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.ChannelHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Channel;
				}
				else
				{
					SortKey = SoundFileSortKey.ChannelDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.BitHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Bit;
				}
				else
				{
					SortKey = SoundFileSortKey.BitDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.RateHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Rate;
				}
				else
				{
					SortKey = SoundFileSortKey.RateDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.BitrateHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Bitrate;
				}
				else
				{
					SortKey = SoundFileSortKey.BitrateDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.LoopPointHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.LoopPoint;
				}
				else
				{
					SortKey = SoundFileSortKey.LoopPointDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.FilenameHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Filename;
				}
				else
				{
					SortKey = SoundFileSortKey.FilenameDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.SizeHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Size;
				}
				else
				{
					SortKey = SoundFileSortKey.SizeDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.TypeHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Type;
				}
				else
				{
					SortKey = SoundFileSortKey.TypeDescending;
				}
			}
			else if (data.HeaderText == PlayListViewConfig.DateHeaderText)
			{
				if (ascending)
				{
					SortKey = SoundFileSortKey.Date;
				}
				else
				{
					SortKey = SoundFileSortKey.DateDescending;
				}
			}
		}

		/// <summary>
		/// Offers no effect unless the drag carries files. Ctrl offers a copy and no modifier
		/// offers a move; other modifier combinations leave the effect as it was.
		/// </summary>
		private void PlayListView_DragEnter(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effects = DragDropEffects.None;
			}
			else if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				e.Effects = DragDropEffects.Copy;
			}
			else if (Keyboard.Modifiers == ModifierKeys.None)
			{
				e.Effects = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// Allows a drop onto a row only if that row's own file is not among the dragged files,
		/// compared ignoring case. This stops a row from being dropped onto itself.
		/// </summary>
		private void PlayListView_ListViewItemDragEnter(object sender, ListViewItem item, DragEventArgs e, ref bool allowDrop)
		{
			FileDataModel model = item.Content as FileDataModel;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
				// files comes from FileDrop data, which holds a string array of paths.
				if (!files.Where(x => string.Compare(x, model.Filename, true) == 0).Any())
				{
					allowDrop = true;
				}
			}
		}

		/// <summary>
		/// Starts a drag of the given rows as a FileDrop list in list order, the same format other
		/// programs and PasteFromClipboard accept.
		/// </summary>
		private void PlayListView_ListViewItemDragStarting(object sender, IList items)
		{
			List<int> indexes = new List<int>();
			foreach (object item in items)
			{
				indexes.Add(this.Items.IndexOf(item));
			}
			// Sorting the positions puts the dragged paths in list order rather than selection
			// order, as in GetSelectedFiles.
			indexes.Sort();

			List<string> files = new List<string>();
			foreach (int index in indexes)
			{
				files.Add(_models[index].Filename);
			}

			DataObject data = new DataObject(DataFormats.FileDrop, files.ToArray());

			// DoDragDrop blocks until the drop ends, so a drop back onto this view reaches
			// PlayListView_FileDrop while _dragging is still true and is handled as a reorder.
			_dragging = true;
			DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
			_dragging = false;
		}

		/// <summary>
		/// A drop that started in this view reorders the selected rows. A drop from elsewhere
		/// expands folders and loads the files through AddFiles.
		/// </summary>
		private void PlayListView_FileDrop(object sender, List<string> files, ListViewItem item, DragDropEffects effects)
		{
			// The rows moved are the current selection, not the dropped paths, which are ignored
			// in this branch.
			if (_dragging)
			{
				// Dropping onto one of the selected rows leaves the order unchanged.
				if (item != null && this.SelectedItems.Contains(item.Content)) { return; }

				SoundFileDataModel moveTo = null;
				if (item != null)
				{
					moveTo = item.Content as SoundFileDataModel;
				}
				// min becomes the smallest position among the selected rows. It starts at the last
				// index so any selected row lowers it.
				int min = _models.Count - 1;
				List<SoundFileDataModel> selectedItems = new List<SoundFileDataModel>();
				for (int i = 0; i < this.SelectedItems.Count; i++)
				{
					selectedItems.Add((SoundFileDataModel)this.SelectedItems[i]);
					min = Math.Min(min, _models.IndexOf((SoundFileDataModel)this.SelectedItems[i]));
				}
				// isLow is true when the selection starts above the target. In that case the rows
				// go after the target, otherwise before it. For example, with A B C D E and B
				// dropped on D, the result is A C D B E; with B dropped on A, it is B A C D E.
				bool isLow = false;
				if (moveTo != null)
				{
					isLow = (min < _models.IndexOf(moveTo));
				}

				// All selected rows are removed first, so the target's position is looked up again
				// afterwards in the shortened list.
				for (int i = this.SelectedItems.Count - 1; i >= 0; i--)
				{
					_models.Remove((SoundFileDataModel)this.SelectedItems[i]);
				}

				if (moveTo != null)
				{
					int index = _models.IndexOf(moveTo);
					if (isLow) { index++; }
					// Inserting at one fixed index from the last row to the first leaves the moved
					// rows in the order they had in SelectedItems.
					for (int i = selectedItems.Count - 1; i >= 0; i--)
					{
						_models.Insert(index, selectedItems[i]);
					}
				}
				else
				{
					// A drop on empty space, with no target row, appends the moved rows at the
					// end.
					foreach (SoundFileDataModel model in selectedItems)
					{
						_models.Add(model);
					}
				}
				base.SetSelectedItems(selectedItems);
				this._isEdited = true;
				return;
			}

			// Folders are expanded here with Shell.GetFiles before being passed on, so AddFiles
			// receives only the expanded paths.
			List<string> fileList = new List<string>();
			foreach (string filename in files)
			{
				if (Directory.Exists(filename))
				{
					List<string> fs = WpfLibrary.Components.Shell.GetFiles(filename);
					foreach (string f in fs)
					{
						fileList.Add(f);
					}
				}
				else
				{
					fileList.Add(filename);
				}
			}
			AddFiles(fileList);
		}
	}
}
