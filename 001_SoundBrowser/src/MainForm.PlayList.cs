/*
 * Creates playlist tabs and keeps their column widths alike. Both AddPlaylist overloads first copy
 * the column widths of the first tab's list into prefData. Each then adds a tab, builds a
 * PlayListView anchored to fill it, hooks its events, applies colours, widths and column
 * visibility from prefData, and adds it to _plvList. The parameterless one names the tab with the
 * first free default name; the other loads the given playlist, titles the tab from the file or a
 * default name, and selects it. plv_ColumnWidthChanged copies a resized column's width to every
 * other tab, using each list's Tag to block re-entry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using UtilityLibrary;

namespace SoundBrowser
{
	public partial class MainForm : System.Windows.Forms.Form
    {
        // PlayList

        private PlayListView AddPlaylist()
        {

            // 前のプレイリストの幅を引き継ぐ
            if (playlistTabControl.TabCount != 0)
            {
                // Only the first tab's list is read, since plv_ColumnWidthChanged keeps all tabs
                // at the same widths; every playlist page must hold a PlayListView at Controls[0]
                // or this cast fails.
                PlayListView preplv = (PlayListView)playlistTabControl.TabPages[0].Controls[0]; 
                // Writing these back into prefData makes them the widths the new list receives
                // below.
                prefData.columnWidthName = preplv.ColumnWidthName;
                prefData.columnWidthAlbum = preplv.ColumnWidthAlbum;
                prefData.columnWidthArtist = preplv.ColumnWidthArtist;
                prefData.columnWidthBit = preplv.ColumnWidthBit;
                prefData.columnWidthChannel = preplv.ColumnWidthChannel;
                prefData.columnWidthComment = preplv.ColumnWidthComment;
                prefData.columnWidthDate = preplv.ColumnWidthDate;
                prefData.columnWidthRate = preplv.ColumnWidthRate;
                prefData.columnWidthSize = preplv.ColumnWidthSize;
                prefData.columnWidthTime = preplv.ColumnWidthTime;
                prefData.columnWidthYear = preplv.ColumnWidthYear;
                prefData.columnWidthPath = preplv.ColumnWidthPath;
            }

            // （新規プレイリスト）が存在しない間 firstNameをセットアップする

            string firstName = "新規プレイリスト";
            // First pass only checks whether the bare default name is taken.
            bool firstExist = false;
            for (int i = 0; i < playlistTabControl.TabCount; i++)
            {
                if (playlistTabControl.TabPages[i].Text == firstName) 
                {
                    firstExist = true;
                    break;
                }
            }

           
            if (firstExist)
            {
                // Numbering starts at 2, so the first list keeps the bare name and later ones get
                // 2, 3 and so on.
                int cnt1 = 2;
                firstName = "新規プレイリスト" + cnt1.ToString();
                while (firstExist)
                {
                    // After each hit the count goes up and the scan restarts at tab 0, since any
                    // tab may hold the new candidate. With the bare name and name+2 taken, cnt1
                    // reaches 3, a full pass finds no match, and name+3 is used. With the bare
                    // name and name+3 taken, the freed name+2 is picked.
                    firstExist = false;
                    for (int i = 0; i < playlistTabControl.TabCount; i++)
                    {
                        if (playlistTabControl.TabPages[i].Text == firstName) 
                        {
                            cnt1 += 1;
                            firstName = "新規プレイリスト" + cnt1.ToString();
                            firstExist = true;
                            break;
                        }
                    }
                }
            }


            // tabを追加 
            playlistTabControl.TabPages.Add(firstName);
            // ListViewを追加
            UtilityLibrary.PlayListView plv = new UtilityLibrary.PlayListView();
            // The list is placed by hand rather than docked: it starts at 0,0, is 2 pixels smaller
            // than the page each way, and the four-side anchor keeps that margin as the page
            // resizes.
            plv.Parent = playlistTabControl.TabPages[playlistTabControl.TabCount - 1];
            playlistTabControl.TabPages[playlistTabControl.TabCount - 1].ImageIndex = 49;
            plv.Top = 0;
            plv.Left = 0;
            plv.Width = plv.Parent.Width - 2;
            plv.Height = plv.Parent.Height - 2;
            plv.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
            plv.SmallImageList = this.playImageList;
            plv.DoubleClick += new System.EventHandler(PlayListView_DoubleClick);
            // FindNextPlayFile lets the list ask the form, through plv_FindNextPlayFile, to play a
            // file and learn whether that worked.
            plv.SelectFileChanged += new PlayListView.SelectFileChangedHandler(plv_SelectFileChanged);
            plv.FindNextPlayFile += new PlayListView.FindNextPlayFileHandler(plv_FindNextPlayFile);
            plv.ContextMenuStrip = this.playlistPop;

            // The list gets the same _audioExt that the Filers get.
            plv.AudioFileExt = _audioExt;
            plv.ColumnClickRightButton += new PlayListView.ColumnClickRightButtonHandler(plv_ColumnClickRightButton);
           
            plv.UseItemColor = prefData.plvUseItemColor;
            plv.UseStripeColor = prefData.plvUseStripeColor;
            plv.ItemColorPlaying = prefData.plvItemColorPlaying;
            plv.ItemColorNofile = prefData.plvItemColorNofile;
            plv.ItemColorNormal = prefData.plvItemColorNormal;
            plv.ItemColorTitle = prefData.plvItemColorTitle;
            plv.ItemColorTag = prefData.plvItemColorTag;
            plv.BackgroundColor = prefData.plvBackgroundColor;
            plv.BackgroundColorStripe = prefData.plvBackgroundColorStripe;
            // These widths are set before the ColumnWidthChanged handler is attached, so this
            // setup does not spread widths to the other tabs.
            plv.ColumnWidthName = prefData.columnWidthName;
            plv.ColumnWidthAlbum = prefData.columnWidthAlbum;
            plv.ColumnWidthArtist = prefData.columnWidthArtist;
            plv.ColumnWidthBit = prefData.columnWidthBit;
            plv.ColumnWidthChannel = prefData.columnWidthChannel;
            plv.ColumnWidthComment = prefData.columnWidthComment;
            plv.ColumnWidthDate = prefData.columnWidthDate;
            plv.ColumnWidthRate = prefData.columnWidthRate;
            plv.ColumnWidthSize = prefData.columnWidthSize;
            plv.ColumnWidthTime = prefData.columnWidthTime;
            plv.ColumnWidthYear = prefData.columnWidthYear;
            plv.ColumnWidthPath = prefData.columnWidthPath;           
            // The eleven flags are passed by position, so their order must match the parameters of
            // SetColumnVisible; the Name column has no flag here.
            plv.SetColumnVisible(
                prefData.columnViewTime,
                prefData.columnViewArtist,
                prefData.columnViewAlbum,
                prefData.columnViewYear,
                prefData.columnViewComment,
                prefData.columnViewBit,
                prefData.columnViewRate,
                prefData.columnViewChannel,
                prefData.columnViewSize,
                prefData.columnViewDate,
                prefData.columnViewPath
                );
            // Width changes on this list are copied to every other playlist tab through
            // plv_ColumnWidthChanged, once its own columns are set up like theirs.
            plv.ColumnWidthChanged += new ColumnWidthChangedEventHandler(plv_ColumnWidthChanged);

            // _plvList holds every playlist view, so column changes reach all tabs.
            _plvList.Add(plv);
            return plv;
        }

        private void plv_ColumnClickRightButton(object sender, int x, int y)
        {
            // The x and y from the event go straight to Show; every playlist shares
            // playlistHeaderPop.
            this.playlistHeaderPop.Show(x, y);
        }

        private void plv_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // sender is the list whose column was resized; both AddPlaylist overloads attach this
            // handler to every list they create.
            PlayListView lvw = (PlayListView)sender;
            // A non-null Tag means this event was raised by the width set in the loop below, so
            // the handler returns instead of spreading the change again.
            if (lvw.Tag != null) { return; }
            for (int i = 0; i < this.playlistTabControl.TabCount; i++)
            {
                PlayListView lvws = (PlayListView)this.playlistTabControl.TabPages[i].Controls[0];
                // Skips the sender and any list with too few columns: a change at ColumnIndex 3
                // reaches only lists with 4 or more columns.
                if (!(lvws == lvw) & lvws.Columns.Count - 1 >= e.ColumnIndex)
                {
                    // Tag is set only around the width change, so the ColumnWidthChanged it raises
                    // on lvws returns at once. Clearing it afterwards lets a user's resize on that
                    // list sync again.
                    lvws.Tag = 1;
                    lvws.Columns[e.ColumnIndex].Width = lvw.Columns[e.ColumnIndex].Width;
                    lvws.Tag = null;
                }
            }
        }

        // プレイリストの複数タブを開く
        private PlayListView AddPlaylist(string fileName)
        {
            // When the file is missing, an error box is shown and null is returned with no tab
            // added, so callers must allow for null.
            if (System.IO.File.Exists(fileName) == false)
            {
                System.Windows.Forms.MessageBox.Show("このプレイリストは存在しません", "存在しないプレイリスト", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return null;
            }
            // 前のプレイリストの幅を引き継ぐ
            if (playlistTabControl.TabCount != 0)
            {
                PlayListView preplv = (PlayListView)playlistTabControl.TabPages[0].Controls[0];
                prefData.columnWidthName = preplv.ColumnWidthName;
                prefData.columnWidthAlbum = preplv.ColumnWidthAlbum;
                prefData.columnWidthArtist = preplv.ColumnWidthArtist;
                prefData.columnWidthBit = preplv.ColumnWidthBit;
                prefData.columnWidthChannel = preplv.ColumnWidthChannel;
                prefData.columnWidthComment = preplv.ColumnWidthComment;
                prefData.columnWidthDate = preplv.ColumnWidthDate;
                prefData.columnWidthRate = preplv.ColumnWidthRate;
                prefData.columnWidthSize = preplv.ColumnWidthSize;
                prefData.columnWidthTime = preplv.ColumnWidthTime;
                prefData.columnWidthYear = preplv.ColumnWidthYear;
                prefData.columnWidthPath = preplv.ColumnWidthPath;
            }

            // The tab starts with an empty title, set after loading; an empty title never equals a
            // default name, so it does not disturb the numbering search below.
            playlistTabControl.TabPages.Add("");

            // ListViewを追加
            UtilityLibrary.PlayListView plv = new UtilityLibrary.PlayListView();
            plv.Parent = playlistTabControl.TabPages[playlistTabControl.TabCount - 1];
            playlistTabControl.TabPages[playlistTabControl.TabCount - 1].ImageIndex = 49;
            plv.Top = 0;
            plv.Left = 0;
            plv.Width = plv.Parent.Width - 2;
            plv.Height = plv.Parent.Height - 2;
            plv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            plv.SmallImageList = this.playImageList;
            plv.DoubleClick += new System.EventHandler(PlayListView_DoubleClick);
            plv.SelectFileChanged += new PlayListView.SelectFileChangedHandler(plv_SelectFileChanged);
            plv.FindNextPlayFile += new PlayListView.FindNextPlayFileHandler(plv_FindNextPlayFile);
            plv.ContextMenuStrip = this.playlistPop;
            plv.AudioFileExt = _audioExt;
            plv.ColumnClickRightButton += new PlayListView.ColumnClickRightButtonHandler(plv_ColumnClickRightButton);

            //表示色
            plv.UseItemColor = prefData.plvUseItemColor;
            plv.UseStripeColor = prefData.plvUseStripeColor;
            plv.ItemColorPlaying = prefData.plvItemColorPlaying;
            plv.ItemColorNofile = prefData.plvItemColorNofile;
            plv.ItemColorNormal = prefData.plvItemColorNormal;
            plv.ItemColorTitle = prefData.plvItemColorTitle;
            plv.ItemColorTag = prefData.plvItemColorTag;
            plv.BackgroundColor = prefData.plvBackgroundColor;
            plv.BackgroundColorStripe = prefData.plvBackgroundColorStripe;

            //幅
            plv.ColumnWidthName = prefData.columnWidthName;
            plv.ColumnWidthAlbum = prefData.columnWidthAlbum;
            plv.ColumnWidthArtist = prefData.columnWidthArtist;
            plv.ColumnWidthBit = prefData.columnWidthBit;
            plv.ColumnWidthChannel = prefData.columnWidthChannel;
            plv.ColumnWidthComment = prefData.columnWidthComment;
            plv.ColumnWidthDate = prefData.columnWidthDate;
            plv.ColumnWidthRate = prefData.columnWidthRate;
            plv.ColumnWidthSize = prefData.columnWidthSize;
            plv.ColumnWidthTime = prefData.columnWidthTime;
            plv.ColumnWidthYear = prefData.columnWidthYear;
            plv.ColumnWidthPath = prefData.columnWidthPath;

            plv.SetColumnVisible(
                prefData.columnViewTime,
                prefData.columnViewArtist,
                prefData.columnViewAlbum,
                prefData.columnViewYear,
                prefData.columnViewComment,
                prefData.columnViewBit,
                prefData.columnViewRate,
                prefData.columnViewChannel,
                prefData.columnViewSize,
                prefData.columnViewDate,
                prefData.columnViewPath
                );
            plv.ColumnWidthChanged += new ColumnWidthChangedEventHandler(plv_ColumnWidthChanged);

            // リスト ロード
            if (plv.LoadPlaylist(fileName))
            {
                //Tabのタイトル
                playlistTabControl.TabPages[playlistTabControl.TabCount - 1].Text = System.IO.Path.ChangeExtension(System.IO.Path.GetFileName(fileName), null);
            }
            else
            {
                // On success the title was the file name without its extension, e.g.
                // lists\jazz.m3u gives jazz. On a false return the tab and list are kept and named
                // by the same free-name search as AddPlaylist().
                string firstName = "新規プレイリスト";
                bool firstExist = false;
                for (int i = 0; i < playlistTabControl.TabCount; i++) { if (playlistTabControl.TabPages[i].Text == firstName) { firstExist = true; break; } }
                if (firstExist)
                {
                    int cnt1 = 2;
                    firstName = "新規プレイリスト" + cnt1.ToString();
                    while (firstExist)
                    {
                        firstExist = false;
                        for (int i = 0; i < playlistTabControl.TabCount; i++)
                        {
                            if (playlistTabControl.TabPages[i].Text == firstName)
                            {
                                cnt1 += 1;
                                firstName = "新規プレイリスト" + cnt1.ToString();
                                firstExist = true;
                                break;
                            }
                        }
                    }
                }
                playlistTabControl.TabPages[playlistTabControl.TabCount - 1].Text = firstName;              
            }

            // Unlike AddPlaylist(), this overload selects the new tab and focuses its list.
            playlistTabControl.SelectedIndex = playlistTabControl.TabCount - 1;
            plv.Focus();
            // The list joins _plvList whether or not the load succeeded.
            _plvList.Add(plv);
            return plv;
        }
        
        private void plv_FindNextPlayFile(object sender, string fileName, ref bool playSuccess)
        {
            // PlayAudioFile's result goes back through the ref flag, so the list that raised the
            // event sees whether the file played.
            playSuccess = PlayAudioFile(fileName);
        }

        private void plv_ColumnWidthDragChange(object sender, ColumnWidthChangedEventArgs e)
        {
            // Copies the resized column's width to every tab except the selected one, so the
            // sender is expected to be the selected tab's list. Every list must have a column at
            // e.ColumnIndex, and no Tag guard is used here.
            PlayListView CalColPLV2 = (PlayListView)sender;
            for (int i = 0; i < playlistTabControl.TabCount; i++)
            {
                if (i != playlistTabControl.SelectedIndex)
                {
                    PlayListView CalColPLV3 = (PlayListView)playlistTabControl.TabPages[i].Controls[0];
                    CalColPLV3.Columns[e.ColumnIndex].Width = CalColPLV2.Columns[e.ColumnIndex].Width;
                }
            }
        }

    }
}
