/*
 * Keeps the app's playlists in one shared static list and stores them in a single chunked binary
 * file. Load reads only each playlist's name and favorite flag and records where its data starts;
 * the tracks are read lazily by GetData the first time GetPlaylist asks for that playlist. Save
 * rebuilds the whole file in a temporary file beside it and then replaces the old one, copying the
 * raw track block of still-unloaded playlists straight from the old file. Load must run before
 * Save or GetData, because it sets the file path both use even when the file does not exist yet.
 * Create, clone, close, rename and favorite changes set the edit flag that makes Save write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SoundBrowser.CustomControls;
using SoundBrowser.Models;
using WpfLibrary.Components;
using WpfLibrary.Models;

namespace SoundBrowser.ViewModels
{
	public static class PlaylistManager
	{
		public delegate void PlaylistUpdatedHander(PlayListView playlist);
		/// <summary>
		/// Raised with the affected playlist after a favorite flag change or a rename; create,
		/// clone and close do not raise it.
		/// </summary>
		public static event PlaylistUpdatedHander PlaylistUpdated;

		public static List<PlayListView> Playlists { get { return _playlists; } }

		/// <summary>
		/// Written right after the SBPL magic; Load discards the file's contents if the stored
		/// value differs.
		/// </summary>
		private const int    PLAYLIST_DATA_VERSION = 1;
		public  static BitmapImage PlaylistImage    = new BitmapImage();
		public  static BitmapImage PlaylistFavImage = new BitmapImage();
		public  static string      NewPlaylistName  = "New Playlist";

		/// <summary>
		/// List-level edit flag set by create, clone, close, rename and favorite changes; Save also
		/// writes when any single playlist reports IsEdited.
		/// </summary>
		private static bool _isEdited = false;

		/// <summary>
		/// Path of the playlist file, set only by Load and read by Save and GetData.
		/// </summary>
		private static string _filename = string.Empty;

		private static List<PlayListView> _playlists = new List<PlayListView>();

		/// <summary>
		/// Layout: "SBPL", version, "PLCT", playlist count, then one 4-byte absolute offset per
		/// playlist pointing at its HEAD chunk. A missing file leaves the current list untouched,
		/// while a wrong magic or version leaves it empty.
		/// </summary>
		public static void Load(string filename)
		{
			_filename = filename;

			if (!File.Exists(filename)) return;

			_playlists.Clear();

			using (BinaryReader reader = new BinaryReader(new FileStream(filename, FileMode.Open)))
			{
				byte[]       data = new byte[4];
				List<byte>   datas = new List<byte>();
				string       id = string.Empty;
				int          datasize = 0;

				data = reader.ReadBytes(data.Length);
				if (Utility.ConvertChar(data) != "SBPL") return;

				datasize = 4;
				data = reader.ReadBytes(datasize);
				if (Utility.ConvertInt(data) != PLAYLIST_DATA_VERSION) return;

				data = reader.ReadBytes(data.Length);
				if (Utility.ConvertChar(data) != "PLCT") return;

				data = reader.ReadBytes(data.Length);
				int playlistCount = Utility.ConvertInt(data);
				// First pass reads the offset table; HasPlaylistData false marks the tracks as not
				// yet read, so GetPlaylist fetches them later.
				for (int i = 0; i < playlistCount; i++)
				{
					PlayListView playlist = new PlayListView();
					playlist.DataPosition = Utility.ConvertInt(reader.ReadBytes(4));
					playlist.HasPlaylistData = false;
					_playlists.Add(playlist);
				}

				// Second pass seeks to each HEAD and reads only the name and favorite flag; a
				// wrong id or zero size marks that entry with -1 instead of ending the whole load.
				foreach (PlayListView playlist in _playlists)
				{
					reader.BaseStream.Seek(playlist.DataPosition, SeekOrigin.Begin);

					id = Utility.ConvertChar(reader.ReadBytes(4));
					datasize = Utility.ConvertInt(reader.ReadBytes(4));
					if (id != "HEAD" || datasize == 0)
					{
						playlist.DataPosition = -1;
						continue;
					}

					id = Utility.ConvertChar(reader.ReadBytes(4));
					datasize = Utility.ConvertInt(reader.ReadBytes(4));
					if (id != "NAME" || datasize == 0)
					{
						playlist.DataPosition = -1;
						continue;
					}
					playlist.PlaylistName = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));

					id = Utility.ConvertChar(reader.ReadBytes(4));
					if (id != "FAVO")
					{
						playlist.DataPosition = -1;
						continue;
					}
					// FAVO carries no size field, only a 4-byte value in which 1 means favorite.
					playlist.IsFavorite = Utility.ConvertInt(reader.ReadBytes(4)) == 1;
				}

				// Walking backwards keeps the indexes of entries not yet visited valid while
				// entries are removed.
				for (int playlistIndex = _playlists.Count - 1; playlistIndex >= 0; playlistIndex--)
				{
					if (_playlists[playlistIndex].DataPosition == -1)
						_playlists.RemoveAt(playlistIndex);
				}
			}
		}

		/// <summary>
		/// Returns at once unless the list or some playlist was edited. Closed non-favorite
		/// playlists are dropped first, so they are never written.
		/// </summary>
		public static void Save()
		{
			if (!_isEdited)
			{
				if (!_playlists.Where(x => x.IsEdited).Any())
				{
					return;
				}
			}

			DeleteUnusedPlaylist();

			string directory = Path.GetDirectoryName(_filename);
			if (!Directory.Exists(directory))
			{
				try
				{
					Directory.CreateDirectory(directory);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
					return;
				}
			}

			// A random name in the same directory keeps the old file readable during the write,
			// which the copy of unloaded playlists needs.
			string tempFilename = Path.Combine(Path.GetDirectoryName(_filename), Path.GetRandomFileName());

			using (BinaryWriter writer = new BinaryWriter(new FileStream(tempFilename, FileMode.Create)))
			{
				long position = 0;
				long position2 = 0;

				// SBPL
				writer.Write('S');
				writer.Write('B');
				writer.Write('P');
				writer.Write('L');
				// BinaryWriter writes each ASCII char as one byte and each int as 4 bytes,
				// matching the 4-byte reads in Load.
				writer.Write(PLAYLIST_DATA_VERSION);
				// PLCT
				writer.Write('P');
				writer.Write('L');
				writer.Write('C');
				writer.Write('T');

				// Playlist count
				writer.Write(_playlists.Count());
				// Start of the offset table: a zero placeholder per playlist is written now, and
				// each one is overwritten with the real HEAD offset once that playlist's position
				// is known.
				position2 = writer.BaseStream.Position;

				for (int i = 0; i < _playlists.Count; i++)
				{
					writer.Write((int)0);
				}

				foreach (PlayListView playlist in _playlists)
				{
					// set loaded (not edited) playlist index
					int posIndex = (int)writer.BaseStream.Position;
					byte[] notEdited = null;

					// not edited playlist
					if (!playlist.HasPlaylistData)
					{
						// An unloaded playlist has no track list in memory, so the bytes after its
						// FAVO chunk, the DTCT block, are copied from the old file at its stored
						// offset.
						BinaryReader reader = new BinaryReader(new FileStream(_filename, FileMode.Open));
						try
						{
							List<byte> datas;
							string   id;
							int      headSize;
							int      datasize;

							datas = new List<byte>();
							id = string.Empty;
							datasize = 0;

							reader.BaseStream.Seek((long)playlist.DataPosition, SeekOrigin.Begin);

							// HEAD
							id = Utility.ConvertChar(reader.ReadBytes(4));
							headSize = Utility.ConvertInt(reader.ReadBytes(4));
							if (id != "HEAD" || headSize == 0)
							{
								continue;
							}
							// NAME
							id = Utility.ConvertChar(reader.ReadBytes(4));
							datasize = Utility.ConvertInt(reader.ReadBytes(4));
							if (id != "NAME" || datasize == 0)
							{
								continue;
							}
							// Skips the name bytes plus FAVO's 4-byte id and 4-byte value, leaving
							// the reader at the start of DTCT.
							reader.BaseStream.Seek(8 + datasize, SeekOrigin.Current);
							// HEAD's size counts from its own size field, so the bytes already
							// passed since that field are subtracted. With a 10-byte name the
							// reader is 34 bytes past DataPosition, 30 of them after the size
							// field, so headSize - 30 bytes remain.
							notEdited = reader.ReadBytes(headSize - (int)(reader.BaseStream.Position - playlist.DataPosition - 4));
						}
						finally
						{
							if (reader != null) reader.Dispose();
						}
					}

					// Fills this playlist's slot in the offset table, then returns to the end to
					// keep appending.
					writer.Seek((int)position2, SeekOrigin.Begin);
					writer.Write(posIndex);
					// The new offset stays valid once the temporary file replaces the old one, so
					// later lazy loads read from the right place.
					playlist.DataPosition = posIndex;
					position2 += 4;
					writer.Seek(0, SeekOrigin.End);

					writer.Write('H');
					writer.Write('E');
					writer.Write('A');
					writer.Write('D');
					long posHeadLength = writer.BaseStream.Position;
					// Placeholder for HEAD's size, filled in after the playlist's last byte is
					// written.
					writer.Write((int)0);

					writer.Write('N');
					writer.Write('A');
					writer.Write('M');
					writer.Write('E');
					byte[] utf16Play = Utility.ConvertByte(playlist.PlaylistName);
					writer.Write(utf16Play.Length);
					writer.Write(utf16Play);
					
					writer.Write('F');
					writer.Write('A');
					writer.Write('V');
					writer.Write('O');
					if (playlist.IsFavorite) writer.Write((int)1);
					else                     writer.Write((int)0);

					if (!playlist.HasPlaylistData)
					{
						writer.Write(notEdited);
					}
					else
					{
						// A loaded playlist is written in full: DTCT with the track count, then
						// one DATA chunk per track.
						writer.Write('D');
						writer.Write('T');
						writer.Write('C');
						writer.Write('T');
						writer.Write(playlist.Models.Count);

						foreach (SoundFileDataModel data in playlist.Models)
						{
							writer.Write('D');
							writer.Write('A');
							writer.Write('T');
							writer.Write('A');
							// Each DATA chunk is a run of fields made of id, 4-byte size and
							// payload; strings take the byte length from Utility.ConvertByte as
							// size, numbers the size of their type.
							long posDataSize = writer.BaseStream.Position;
							writer.Write((int)0);

							writer.Write('A');
							writer.Write('L');
							writer.Write('B');
							writer.Write('M');
							byte[] utf16Album = Utility.ConvertByte(data.Album);
							writer.Write(utf16Album.Length);
							writer.Write(utf16Album);

							writer.Write('A');
							writer.Write('L');
							writer.Write('B');
							writer.Write('A');
							byte[] utf16AlbumArtist = Utility.ConvertByte(data.AlbumArtist);
							writer.Write(utf16AlbumArtist.Length);
							writer.Write(utf16AlbumArtist);

							writer.Write('A');
							writer.Write('R');
							writer.Write('T');
							writer.Write('I');
							byte[] utf16Artist = Utility.ConvertByte(data.Artist);
							writer.Write(utf16Artist.Length);
							writer.Write(utf16Artist);

							writer.Write('B');
							writer.Write('I');
							writer.Write('T');
							writer.Write(' ');
							writer.Write(sizeof(int));
							writer.Write(data.Bit);

							writer.Write('B');
							writer.Write('I');
							writer.Write('T');
							writer.Write('R');
							writer.Write(sizeof(int));
							writer.Write(data.Bitrate);

							writer.Write('C');
							writer.Write('H');
							writer.Write('A');
							writer.Write('N');
							writer.Write(sizeof(int));
							writer.Write(data.ChannelCount);

							writer.Write('C');
							writer.Write('O');
							writer.Write('M');
							writer.Write('M');
							byte[] utf16Comment = Utility.ConvertByte(data.Comment);
							writer.Write(utf16Comment.Length);
							writer.Write(utf16Comment);

							writer.Write('C');
							writer.Write('O');
							writer.Write('M');
							writer.Write('P');
							byte[] utf16Composer = Utility.ConvertByte(data.Composer);
							writer.Write(utf16Composer.Length);
							writer.Write(utf16Composer);

							writer.Write('D');
							writer.Write('I');
							writer.Write('S');
							writer.Write('C');
							byte[] utf16Disc = Utility.ConvertByte(data.Disc);
							writer.Write(utf16Disc.Length);
							writer.Write(utf16Disc);

							writer.Write('D');
							writer.Write('U');
							writer.Write('R');
							writer.Write('A');
							writer.Write(sizeof(double));
							writer.Write(data.Duration);

							writer.Write('F');
							writer.Write('I');
							writer.Write('L');
							writer.Write('E');
							byte[] utf16Filename = Utility.ConvertByte(data.Filename);
							writer.Write(utf16Filename.Length);
							writer.Write(utf16Filename);

							writer.Write('D');
							writer.Write('A');
							writer.Write('T');
							writer.Write('E');
							writer.Write(sizeof(long));
							// Stored as a Windows file time and turned back with
							// DateTime.FromFileTime in GetData.
							writer.Write(data.FileDate.ToFileTime());

							writer.Write('S');
							writer.Write('I');
							writer.Write('Z');
							writer.Write('E');
							writer.Write(sizeof(long));
							writer.Write(data.FileSize);

							writer.Write('G');
							writer.Write('E');
							writer.Write('N');
							writer.Write('R');
							byte[] utf16Genre = Utility.ConvertByte(data.Genre);
							writer.Write(utf16Genre.Length);
							writer.Write(utf16Genre);

							writer.Write('L');
							writer.Write('P');
							writer.Write('S');
							writer.Write('T');
							writer.Write(sizeof(long));
							writer.Write(data.LoopStartSample);

							writer.Write('L');
							writer.Write('P');
							writer.Write('E');
							writer.Write('D');
							writer.Write(sizeof(long));
							writer.Write(data.LoopEndSample);

							writer.Write('R');
							writer.Write('A');
							writer.Write('T');
							writer.Write('E');
							writer.Write(sizeof(int));
							writer.Write(data.Rate);

							writer.Write('T');
							writer.Write('I');
							writer.Write('T');
							writer.Write('L');
							byte[] utf16Title = Utility.ConvertByte(data.Title);
							writer.Write(utf16Title.Length);
							writer.Write(utf16Title);

							writer.Write('T');
							writer.Write('R');
							writer.Write('A');
							writer.Write('C');
							byte[] utf16Track = Utility.ConvertByte(data.Track);
							writer.Write(utf16Track.Length);
							writer.Write(utf16Track);

							writer.Write('Y');
							writer.Write('E');
							writer.Write('A');
							writer.Write('R');
							byte[] utf16Year = Utility.ConvertByte(data.Year);
							writer.Write(utf16Year.Length);
							writer.Write(utf16Year);

							// The size written includes the 4-byte size field itself, since it is
							// measured from that field's position; GetData scans fields up to the
							// next DATA id instead of using it.
							long dataSize = writer.BaseStream.Position - posDataSize;
							writer.Seek((int)posDataSize, SeekOrigin.Begin);
							writer.Write((int)dataSize);
							writer.Seek(0, SeekOrigin.End);
						}
					}

					// The HEAD size covers everything from its size field to the playlist's end,
					// which is what the copy of unloaded playlists subtracts against.
					long headLength = writer.BaseStream.Position - posHeadLength;
					writer.Seek((int)posHeadLength, SeekOrigin.Begin);
					writer.Write((int)headLength);
					writer.Seek(0, SeekOrigin.End);
				}
			}

			// The old file is removed only after the new one is complete and its writer closed.
			File.Delete(_filename);
			File.Move(tempFilename, _filename);
		}

		/// <summary>
		/// A blank name becomes "New Playlist", or if that is taken the first free one of "New
		/// Playlist(1)", "New Playlist(2)" and so on; any other name is used as given. The new
		/// playlist counts as loaded.
		/// </summary>
		public static PlayListView CreatePlaylist(string name)
		{
			if (name.Trim() == string.Empty)
			{
				if (!_playlists.Where(x => x.PlaylistName == NewPlaylistName).Any())
				{
					name = NewPlaylistName;
				}
				else
				{
					int playlistIndex = 1;
					name = NewPlaylistName + "(" + playlistIndex + ")";
					while (_playlists.Where(x => x.PlaylistName == name).Any())
					{
						playlistIndex++;
						name = NewPlaylistName + "(" + playlistIndex + ")";
					}
				}
			}

			PlayListView playlist = new PlayListView();
			playlist.PlaylistName     = name;
			playlist.HasPlaylistData  = true;
			playlist.IsOpened         = false;
			playlist.IsFavorite       = false;
			_playlists.Add(playlist);

			_isEdited = true;

			return playlist;
		}

		/// <summary>
		/// The copy takes its source's name with the first unused number, so cloning "Rock" while
		/// "Rock(1)" exists gives "Rock(2)". It starts neither favorite nor opened.
		/// </summary>
		public static PlayListView ClonePlaylist(PlayListView playlist)
		{
			PlayListView newPlaylist = new PlayListView(playlist);
			int playlistIndex = 1;
			newPlaylist.PlaylistName = playlist.PlaylistName + "(" + playlistIndex + ")";
			while (_playlists.Where(x => x.PlaylistName == newPlaylist.PlaylistName).Any())
			{
				playlistIndex++;
				newPlaylist.PlaylistName = playlist.PlaylistName + "(" + playlistIndex + ")";
			}
			newPlaylist.HasPlaylistData = playlist.HasPlaylistData;
			newPlaylist.IsOpened        = false;
			newPlaylist.IsFavorite      = false;
			// A loaded clone owns no position in the current file; an unloaded one shares the
			// source's data until it is loaded or saved.
			newPlaylist.DataPosition    = playlist.HasPlaylistData ? -1 : playlist.DataPosition;
			_playlists.Add(newPlaylist);

			_isEdited = true;

			return newPlaylist;
		}

		/// <summary>
		/// Returns the first playlist with exactly this name, reading its tracks from the file on
		/// first access, or null if no name matches.
		/// </summary>
		public static PlayListView GetPlaylist(string name)
		{
			foreach (PlayListView playlist in _playlists)
			{
				if (playlist.PlaylistName == name)
				{
					if (!playlist.HasPlaylistData)
					{
						playlist.UpdateLayout();
						GetData(playlist);
					}
					return playlist;
				}
			}
			return null;
		}

		/// <summary>
		/// HasPlaylistData is set first, so a missing file or a bad chunk still makes the playlist
		/// count as loaded and it is not read again. Each exit path rebinds ItemsSource to Models.
		/// </summary>
		private static void GetData(PlayListView playlist)
		{
			playlist.HasPlaylistData = true;
			if (!File.Exists(_filename)) return;

			// -1 marks a playlist with no data in the file, such as a loaded clone, which keeps
			// its current Models.
			if (playlist.DataPosition != -1)
			{
				playlist.ItemsSource = null;
				playlist.Models.Clear();

				using (BinaryReader reader = new BinaryReader(new FileStream(_filename, FileMode.Open)))
				{
					List<byte>   datas         = new List<byte>();
					string       id            = string.Empty;
					int          datasize      = 0;
					long         fileSize      = 0;
					// Declared outside the record loop, so a record without DATE or SIZE keeps the
					// previous record's values.
					DateTime     fileDate      = DateTime.Now;

					reader.BaseStream.Seek((long)playlist.DataPosition, SeekOrigin.Begin);

					// HEAD
					id = Utility.ConvertChar(reader.ReadBytes(4));
					datasize = Utility.ConvertInt(reader.ReadBytes(4));
					if (id != "HEAD" || datasize == 0)
					{
						playlist.ItemsSource = playlist.Models;
						return;
					}
					// NAME
					id = Utility.ConvertChar(reader.ReadBytes(4));
					datasize = Utility.ConvertInt(reader.ReadBytes(4));
					if (id != "NAME" || datasize == 0)
					{
						playlist.ItemsSource = playlist.Models;
						return;
					}
					// Skips the name and the 8-byte FAVO chunk to reach DTCT, the same skip Save
					// uses.
					reader.BaseStream.Seek(8 + datasize, SeekOrigin.Current);

					// DTCT
					id = Utility.ConvertChar(reader.ReadBytes(4));
					if (id != "DTCT")
					{
						playlist.ItemsSource = playlist.Models;
						return;
					}
					int dataCount = Utility.ConvertInt(reader.ReadBytes(4));

					// DATA
					id = Utility.ConvertChar(reader.ReadBytes(4));
					// Only the first DATA header is read here; later ones are consumed by the
					// inner loop's break, so each outer pass starts inside a record.
					datasize = Utility.ConvertInt(reader.ReadBytes(4));
					if (id != "DATA")
					{
						playlist.ItemsSource = playlist.Models;
						return;
					}

					for (int i = 0; i < dataCount; i++)
					{
						WpfLibrary.Components.AudioInfo.InfoData infoData = new WpfLibrary.Components.AudioInfo.InfoData();

						// Reads fields until the next record's DATA header, or until an empty id
						// ends the last record. A zero-size field has no payload, so skipping its
						// read keeps the reader aligned.
						while (true)
						{
							id = Utility.ConvertChar(reader.ReadBytes(4));
							datasize = Utility.ConvertInt(reader.ReadBytes(4));
							if (id == string.Empty) break;

							if (datasize != 0)
							{
								if      (id == "DATA")	break;
								else if (id == "ALBM")	infoData.TagAlbum = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "ALBA")	infoData.TagAlbumArtist = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "ARTI")	infoData.TagArtist = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "BIT ")	infoData.Bit = Utility.ConvertInt(reader.ReadBytes(4));
								else if (id == "BITR")	infoData.Bitrate = Utility.ConvertInt(reader.ReadBytes(4));
								else if (id == "CHAN")	infoData.ChannelCount = Utility.ConvertInt(reader.ReadBytes(4));
								else if (id == "COMM" && datasize != 0)	infoData.TagComment = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "COMP" && datasize != 0)	infoData.TagComposer = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "DISC" && datasize != 0)	infoData.TagDisc = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "DURA")	infoData.Length = Utility.ConvertDouble(reader.ReadBytes(8));
								else if (id == "FILE" && datasize != 0)	infoData.Filename = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "DATE")	fileDate = DateTime.FromFileTime(Utility.ConvertLong(reader.ReadBytes(8)));
								else if (id == "SIZE")	fileSize = Utility.ConvertLong(reader.ReadBytes(8));
								else if (id == "GENR")	infoData.TagGenre = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "LPST")	infoData.LoopStartSample = Utility.ConvertLong(reader.ReadBytes(8));
								else if (id == "LPED")	infoData.LoopEndSample = Utility.ConvertLong(reader.ReadBytes(8));
								else if (id == "RATE")	infoData.Rate = Utility.ConvertInt(reader.ReadBytes(4));
								else if (id == "TITL")	infoData.TagTitle = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "TRAC")	infoData.TagTrack = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
								else if (id == "YEAR")	infoData.TagYear = Utility.ConvertCharUTF16(reader.ReadBytes(datasize));
							}
						}

						SoundFileDataModel model = new SoundFileDataModel(infoData);
						model.FileSize = fileSize;
						model.FileDate = fileDate;
						playlist.Models.Add(model);
					}
				}
			}
			playlist.ItemsSource = playlist.Models;
		}

		/// <summary>
		/// Removes each playlist that is neither favorite nor opened, walking backwards so removals
		/// skip no entry.
		/// </summary>
		public static void DeleteUnusedPlaylist()
		{
			for (int i = _playlists.Count - 1; i >= 0; i--)
			{
				if (!_playlists[i].IsFavorite
				 && !_playlists[i].IsOpened)
				{
					_playlists.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Favorites stay in the list when closed; others are freed and removed. Breaking right
		/// after Remove ends the foreach before the changed list is enumerated again, which would
		/// throw.
		/// </summary>
		public static void ClosePlaylist(PlayListView playlist)
		{
			foreach (PlayListView checkPlaylist in _playlists)
			{
				if (checkPlaylist == playlist)
				{
					checkPlaylist.IsOpened = false;
					if (!checkPlaylist.IsFavorite)
					{
						playlist.Free();
						_playlists.Remove(playlist);
					}
					_isEdited = true;
					break;
				}
			}
		}

		/// <summary>
		/// PlaylistUpdated is raised only when the flag actually changes; a playlist not in the
		/// list is ignored.
		/// </summary>
		public static void AddToFavorite(PlayListView playlist)
		{
			foreach (PlayListView checkPlaylist in _playlists)
			{
				if (checkPlaylist == playlist)
				{
					if (!checkPlaylist.IsFavorite)
					{
						checkPlaylist.IsFavorite = true;
						_isEdited = true;
						if (PlaylistUpdated != null) PlaylistUpdated(playlist);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Mirrors AddToFavorite: the event fires only when the flag really goes from set to clear.
		/// </summary>
		public static void RemoveFromFavorite(PlayListView playlist)
		{
			foreach (PlayListView checkPlaylist in _playlists)
			{
				if (checkPlaylist == playlist)
				{
					if (checkPlaylist.IsFavorite)
					{
						checkPlaylist.IsFavorite = false;
						_isEdited = true;
						if (PlaylistUpdated != null) PlaylistUpdated(playlist);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Blank names and names already in use are refused silently, using exact case-sensitive
		/// comparison, and the playlist keeps its old name.
		/// </summary>
		public static void Rename(PlayListView playlist, string newName)
		{
			if (newName.Trim() == string.Empty || _playlists.Where(x => x.PlaylistName == newName).Any())
			{
				return;
			}
			foreach (PlayListView checkPlaylist in _playlists)
			{
				if (checkPlaylist == playlist)
				{
					checkPlaylist.PlaylistName = newName;
					_isEdited = true;
					if (PlaylistUpdated != null) PlaylistUpdated(playlist);
					break;
				}
			}
		}
	}
}
