/*
 * Runs an audio search while this dialog is shown. A caller first calls SearchAudioFromDatabase or
 * SearchAudioFromDirectory, which store normalized search words and the target, then shows the
 * form; the Shown handler runs the search synchronously and closes the form. Database searches
 * filter the entries in mainForm._databaseList, loading each database from XML on first use, while
 * directory searches walk folders with the Win32 find API and filter by extension and then by name
 * or tags. Matches go to the result PlayListView, and Application.DoEvents in the directory walk
 * lets a Cancel click set the flag the loops check.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class ProgressForm : Form
	{

		/// <summary>
		/// Needed for database searches; its _databaseList holds the databases and caches their
		/// loaded entries.
		/// </summary>
		public MainForm mainForm;

        /// <summary>
        /// Matched as "ext;" substrings, so each lower-case extension with its dot must end in a
        /// semicolon, e.g. ".mp3;.wav;".
        /// </summary>
        public string AudioFileExt = "";

		private bool _searchSubDirectories;

		private bool _tagCheck;

		private PlayListView _resultPLV;

		private string[] _searchWords;

		private string _directoryPath = "";

		private bool _useDatabase;

		/// <summary>
		/// Any negative value searches every database; zero or above selects one.
		/// </summary>
		private int _databaseIndex = -1;

		/// <summary>
		/// Set by the two Search methods; Shown does nothing unless it is true.
		/// </summary>
		private bool _requestSearchAudioFiles;

		private bool _cancel;


		public ProgressForm()
		{
			InitializeComponent();
		}


		private void ProgressForm_Shown(object sender, System.EventArgs e)
		{
			// Reset at each showing so a Cancel from an earlier search does not stop this one.
			_cancel = false;

			if (_requestSearchAudioFiles)
			{
				MyUtil.ChangeFormCursor(this, Cursors.WaitCursor);

				// _useDatabase records which Search method was last accepted.
				if (_useDatabase)
				{
					CheckDatabase();
				}
				else
				{
					GetAudioFile(_directoryPath);
				}

				MyUtil.ChangeFormCursor(this, Cursors.Default);
				// Closed after Shown returns: Mono marks Shown as raised only after the handlers,
				// so a close from inside them would keep Shown from being raised at the next search.
				BeginInvoke((MethodInvoker)Close);
			} 
		}


		/// <summary>
		/// Returns true only when the form should then be shown to run the search; an index past
		/// the end of the list or a null ResultPLV is rejected.
		/// </summary>
		public bool SearchAudioFromDatabase(int databaseIndex, string searchWord, PlayListView ResultPLV)
		{
			if (databaseIndex > mainForm._databaseList.Count - 1 || ResultPLV == null)
			{
				return false;
			}
			_databaseIndex = databaseIndex;

			searchWord = searchWord.Trim();
			searchWord = searchWord.Replace("　", " ");
			while (searchWord.IndexOf("  ") != -1)
			{
				searchWord = searchWord.Replace("  ", " ");
			}
			searchWord = searchWord.ToLower();
			// An empty search yields one empty word, which every Contains check accepts, so all
			// entries match.
			this._searchWords = searchWord.Split(' ');

			if (this._searchWords.Length == 0)
			{
				_requestSearchAudioFiles = false;
				return false;
			}
			else
			{
				_resultPLV = ResultPLV;
				_requestSearchAudioFiles = true;
				_useDatabase = true;
				return true;
			}
		}

		/// <summary>
		/// Each entry's file name, format and tag fields are joined into one text block, and the
		/// entry is added only if every search word occurs in it.
		/// </summary>
		private void CheckDatabase()
		{
            System.Text.StringBuilder tagInfo = new System.Text.StringBuilder();

            // Walks every database in list order.
            if (_databaseIndex < 0)
			{
				for (int db = 0; db < mainForm._databaseList.Count; db++)
				{
					// A database loads from XML the first time and HasData caches it; a failed
					// load ends the whole search, skipping later databases.
					if (!mainForm._databaseList[db].HasData)
					{
						mainForm._databaseList[db].Datas.Clear();
						if (!AudioInfo.LoadXMLDatabase(mainForm._databaseList[db].DatabaseName, ref mainForm._databaseList[db].Datas))
						{
							return;
						}
						mainForm._databaseList[db].HasData = true;
					}
					for (int i = 0; i < mainForm._databaseList[db].Datas.Count; i++)
					{
						// Cancel stops at the next entry; matches already added stay in the list.
						if (_cancel)
						{
							return;
						}

						// Clearing Length reuses one builder for every entry.
						tagInfo.Length = 0;
                        tagInfo.AppendLine(Path.GetFileName(mainForm._databaseList[db].Datas[i].FileName));
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].FormatName);
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].TagAlbum);
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].TagArtist);
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].TagComment);
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].TagTitle);
						tagInfo.AppendLine(mainForm._databaseList[db].Datas[i].TagYear);

                        bool include = true;
                        foreach (string word in _searchWords)
						{
                            // Words are already lower-case, so lowering the text makes matching
                            // case-insensitive, e.g. "live" matches a title "Live at Home".
                            if (!tagInfo.ToString().ToLower().Contains(word))
							{
                                include = false;
                                break;
							}
						}

                        if (include)
						{
							AudioInfo.AudioFileInfo audioFileInfo = mainForm._databaseList[db].Datas[i];
							// Entries are added one at a time, unlike the directory search, which
							// adds a folder's matches in one call.
							_resultPLV.AddFiles(audioFileInfo);
						}
					}
				}
			}
			else
			{
				// Same loading and matching as above, for the single selected database.
				if (!mainForm._databaseList[_databaseIndex].HasData)
				{
					mainForm._databaseList[_databaseIndex].Datas.Clear();
					if (!AudioInfo.LoadXMLDatabase(mainForm._databaseList[_databaseIndex].DatabaseName, ref mainForm._databaseList[_databaseIndex].Datas))
					{
						return;
					}
					mainForm._databaseList[_databaseIndex].HasData = true;
				}

				for (int i = 0; i < mainForm._databaseList[_databaseIndex].Datas.Count; i++)
				{
					if (_cancel)
					{
						return;
					}
					tagInfo.Length = 0;
                    tagInfo.AppendLine(Path.GetFileName(mainForm._databaseList[_databaseIndex].Datas[i].FileName));
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].FormatName);
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].TagAlbum);
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].TagArtist);
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].TagComment);
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].TagTitle);
					tagInfo.AppendLine(mainForm._databaseList[_databaseIndex].Datas[i].TagYear);

                    bool include = true;
                    foreach (string word in _searchWords)
					{
                        if (!tagInfo.ToString().ToLower().Contains(word))
						{
                            include = false;
                            break;
						}
					}

                    if (include)
					{
						AudioInfo.AudioFileInfo audioFileInfo = mainForm._databaseList[_databaseIndex].Datas[i];
						_resultPLV.AddFiles(audioFileInfo);
					}
				}
			}
		}

        /// <summary>
        /// Stores the directory search settings, using the same word normalization as the database
        /// search; it returns false and clears the request if the directory is missing or ResultPLV
        /// is null.
        /// </summary>
        public bool SearchAudioFromDirectory(string directoryPath, string searchWord, bool searchSubDirectories, bool tagCheck, PlayListView ResultPLV)
		{
            searchWord = searchWord.Trim();
            searchWord = searchWord.Replace("　", " ");
            while (searchWord.IndexOf("  ") != -1)
			{
                searchWord = searchWord.Replace("  ", " ");
			}
            searchWord = searchWord.ToLower();
            this._searchWords = searchWord.Split(' ');

			if (Directory.Exists(directoryPath) && ResultPLV != null && this._searchWords.Length != 0)
			{
				_resultPLV = ResultPLV;
				_searchSubDirectories = searchSubDirectories;
				_tagCheck = tagCheck;
				_directoryPath = directoryPath;
				_requestSearchAudioFiles = true;
				_useDatabase = false;
				return true;
			}
			else
			{
				_requestSearchAudioFiles = false;
				return false;
			}
		}

		/// <summary>
		/// Lists one folder, recursing into subfolders when _searchSubDirectories is set, keeps
		/// other entries whose extension is in AudioFileExt, then hands them to DataToPlaylist, so
		/// subfolder results are added before their parent's.
		/// </summary>
		private void GetAudioFile(string directory)
		{
			// Checked per folder, so a cancel stops the walk before the next folder is listed.
			if (_cancel)
			{
				return;
			}
			if (!Directory.Exists(directory))
			{
				return;
			}

			IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
			IntPtr hFile = new System.IntPtr(-1);
			ShellAPI.WIN32_FIND_DATA wfd = new ShellAPI.WIN32_FIND_DATA();
			string extName = "";

			// Pumping messages here both repaints the folder name and lets a Cancel click run
			// during the walk.
			this.messageLabel.Text = Path.GetFileName(directory);
			Application.DoEvents();

			string checkToString = "";
			List<string> files = new List<string>();

			// The \\?\ prefix lets FindFirstFile accept paths longer than MAX_PATH, and \* lists
			// every entry. A path that already ends in a separator, such as a drive root, gets no
			// second one, as the prefix turns off path normalisation.
			hFile = ShellAPI.FindFirstFile(@"\\?\" + directory + (directory.EndsWith(@"\") ? "" : @"\") + "*", out wfd);
			if (hFile != INVALID_HANDLE_VALUE)
			{
				try
				{
					do
					{
						// Skipping . and .. keeps the walk from re-entering the same or parent
						// folder.
						if (wfd.cFileName != ".." && wfd.cFileName != ".")
						{
							checkToString = directory + (directory.EndsWith(@"\") ? "" : @"\") + wfd.cFileName;
							// With subfolder search off, directories take the else branch and go
							// through the extension check like files.
							if (((wfd.dwFileAttributes & FileAttributes.Directory) != 0) && this._searchSubDirectories)
							{
								GetAudioFile(checkToString);
							}
							else
							{
								// E.g. "Song.MP3" gives ".mp3", which is looked up as ".mp3;".
								extName = Path.GetExtension(checkToString).ToLower();
                                if (this.AudioFileExt.Contains(extName + ";"))
                                {
									files.Add(checkToString);
								}
							}
						}
					} while (ShellAPI.FindNextFile(hFile, out wfd));
					// Runs once per folder after its listing ends, even when no file was kept.
					DataToPlaylist(files);
				}
				finally
				{
					// The handle is closed even if recursion or DataToPlaylist throws.
					ShellAPI.FindClose(hFile);
				}
			}
		}


        /// <summary>
        /// With _tagCheck every file is read and matched on the same text block as database
        /// entries; otherwise only the file name is matched and info is read just for names that
        /// match. Files whose info cannot be read are dropped in either mode.
        /// </summary>
        private void DataToPlaylist(List<string> files)
        {
            bool check1 = false;
            List<AudioInfo.AudioFileInfo> resultAudioFiles = new List<AudioInfo.AudioFileInfo>();
            System.Text.StringBuilder tagInfo = new System.Text.StringBuilder();
            if (this._tagCheck)
            {
                foreach (string file in files)
                {
                    AudioInfo.AudioFileInfo audioFileInfo = new AudioInfo.AudioFileInfo();
                    if (AudioInfo.GetAudioInfo(file, out audioFileInfo))
                    {
                        tagInfo.Length = 0;
                        tagInfo.AppendLine(System.IO.Path.GetFileName(audioFileInfo.FileName));
                        tagInfo.AppendLine(audioFileInfo.FormatName);
                        tagInfo.AppendLine(audioFileInfo.TagAlbum);
                        tagInfo.AppendLine(audioFileInfo.TagArtist);
                        tagInfo.AppendLine(audioFileInfo.TagComment);
                        tagInfo.AppendLine(audioFileInfo.TagTitle);
                        tagInfo.AppendLine(audioFileInfo.TagYear);

                        check1 = true;
                        foreach (string word in this._searchWords)
                        {
                            if (!tagInfo.ToString().ToLower().Contains(word))
                            {
                                check1 = false;
                                break;
                            }
                        }

                        if (check1)
                        {
                            resultAudioFiles.Add(audioFileInfo);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < files.Count; i++)
                {
                    string fileName = Path.GetFileName(files[i]).ToLower();
                    check1 = true;
                    foreach (string word in this._searchWords)
                    {
                        // The name is already lower-case, so e.g. "live" matches "Live_01.mp3".
                        if (fileName.IndexOf(word) == -1)
                        {
                            check1 = false;
                            break;
                        }
                    }
                    if (check1)
                    {
                        AudioInfo.AudioFileInfo audioFileInfo = new AudioInfo.AudioFileInfo();
                        if (AudioInfo.GetAudioInfo(files[i], out audioFileInfo))
                        {
                            resultAudioFiles.Add(audioFileInfo);
                        }
                    }
                }
            }

            // Nothing is added for a folder with no matches.
            if (resultAudioFiles.Count != 0)
            {
                _resultPLV.AddFiles(resultAudioFiles);
            }
        }


		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			// Only sets the flag; the running search returns at its next check, and Shown then
			// closes the form.
			_cancel = true;
		}

	}


}
