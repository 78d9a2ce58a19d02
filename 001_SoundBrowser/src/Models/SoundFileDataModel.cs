/*
 * Exposes the metadata of one audio file to data binding. Most display properties read straight
 * from an optional AudioInfo.InfoData and fall back to a file name, null, 0, -1 or an empty string
 * when none is loaded. The info comes from one of three places: the constructors load it from a
 * file name, take an existing InfoData, or copy it from another model. Replacing it through the
 * setter announces the dependent properties so bound views refresh. A separate play status tracks
 * playback, and a file whose extension the engine rejects starts as INVALID.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using WpfLibrary.Components;
using Un4seen.Bass.AddOn.Tags;
using WpfLibrary.Models;

namespace SoundBrowser.Models
{
    /// <summary>音声ファイルのデータモデル</summary>
    public class SoundFileDataModel : FileDataModel
    {
        #region プロパティ

        /// <summary>
        /// Set only from the constructors or from a non-null assignment. It stays null for an
        /// unsupported extension, and the getters below then return empty values.
        /// </summary>
        private AudioInfo.InfoData _info;
        /// <summary>オーディオファイルの情報</summary>
        public AudioInfo.InfoData Info
        {
            get { return _info; }
            set
            {
                // A null assignment is ignored, so once loaded the info can be replaced but not
                // cleared. A new property backed by Info needs its name added to the notifications
                // below, or bound views will not refresh it.
                if (value != null)
                {
                    _info = value;

                    OnPropertyChanged("Title");
                    OnPropertyChanged("Duration");
                    OnPropertyChanged("Artist");
                    OnPropertyChanged("AlbumArtist");
                    OnPropertyChanged("Album");
                    OnPropertyChanged("Year");
                    OnPropertyChanged("Comment");
                    OnPropertyChanged("Genre");
                    OnPropertyChanged("Composer");
                    OnPropertyChanged("Track");
                    OnPropertyChanged("Disc");
                    OnPropertyChanged("ChannelCount");
                    OnPropertyChanged("Bit");
                    OnPropertyChanged("Bitrate");
                    OnPropertyChanged("Rate");
                    OnPropertyChanged("LoopPoint");
                }
            }
        }

        /// <summary>タイトル</summary>
        public string Title
        {
            get
            {
                // Falls back to the file name without its folder. It uses the model's own Filename
                // when no info is loaded, and the info's file name when the tag title is empty.
                if (_info == null) { return Path.GetFileName(Filename); }
                if (_info.TagTitle != string.Empty) { return _info.TagTitle; }
                return Path.GetFileName(_info.Filename);
            }
        }

        /// <summary>再生時間</summary>
        public double Duration { get { return _info == null ? 0 : _info.Length; } }

        /// <summary>アーティスト</summary>
        public string Artist { get { return _info == null ? null : _info.TagArtist; } }

        /// <summary>アルバムアーティスト</summary>
        public string AlbumArtist { get { return _info == null ? null : _info.TagAlbumArtist; } }

        /// <summary>アルバム</summary>
        public string Album { get { return _info == null ? null : _info.TagAlbum; } }

        /// <summary>年</summary>
        public string Year { get { return _info == null ? null : _info.TagYear; } }

        /// <summary>コメント</summary>
        public string Comment { get { return _info == null ? null : _info.TagComment; } }

        /// <summary>ジャンル</summary>
        public string Genre { get { return _info == null ? null : _info.TagGenre; } }

        /// <summary>作曲</summary>
        public string Composer { get { return _info == null ? null : _info.TagComposer; } }

        /// <summary>トラック</summary>
        public string Track { get { return _info == null ? null : _info.TagTrack; } }

        /// <summary>ディスク</summary>
        public string Disc { get { return _info == null ? null : _info.TagDisc; } }

        /// <summary>アートワーク</summary>
        public BitmapSource Artwork
        {
            get
            {
                // Nothing is cached, so each read calls the tag readers on the file again. The
                // extension is lowercased first, so .M4A also goes to AudioInfo.GetM4aArtwork.
                // Every other format uses the Bass tag reader and shows its first picture, or null
                // when there is none.
                if (_info == null) { return null; }
                //特殊なアートワーク対応
                if (Path.GetExtension(_info.Filename).ToLower() == ".m4a")
                {
                    return AudioInfo.GetM4aArtwork(_info.Filename);
                }
                else
                {
                    var tag = BassEngine.GetTagInfo(_info.Filename);
                    if (tag.PictureCount != 0) { return Utility.ToBitmapSource(tag.PictureGetImage(0)); }
                    return null;
                }
            }
        }

        /// <summary>チャンネル数</summary>
        public int ChannelCount { get { return _info == null ? 0 : _info.ChannelCount; } }

        /// <summary>ビット深度</summary>
        public int Bit { get { return _info == null ? 0 : _info.Bit; } }

        /// <summary>ビットレート</summary>
        public int Bitrate { get { return _info == null ? 0 : _info.Bitrate; } }

        /// <summary>サンプリングレート</summary>
        public int Rate { get { return _info == null ? 0 : _info.Rate; } }

        /// <summary>ループ開始位置</summary>
        public long LoopStartSample { get { return _info == null ? -1 : _info.LoopStartSample; } }

        /// <summary>ループ終了位置</summary>
        public long LoopEndSample { get { return _info == null ? -1 : _info.LoopEndSample; } }

        /// <summary>ループポジション</summary>
        public string LoopPoint
        {
            get
            {
                if (_info == null) { return string.Empty; }
                // A range is shown only when the start is not negative and the end is not before
                // it; for example, 1000 and 50000 give "1000 - 50000". The -1 used for a missing
                // loop gives an empty string.
                if (_info.LoopStartSample >= 0 && _info.LoopEndSample >= _info.LoopStartSample) { return _info.LoopStartSample.ToString() + " - " + _info.LoopEndSample.ToString(); }
                return string.Empty;
            }
        }



        /// <summary>
        /// Starts as NOT_PLAYED, the enum's first member, unless a constructor marks the file
        /// INVALID.
        /// </summary>
        private PlayStatus _playStatus;
        /// <summary>再生状態</summary>
        public PlayStatus Status
        {
            get { return _playStatus; }
            set
            {
                if (_playStatus != value)
                {
                    _playStatus = value;
                    OnPropertyChanged("Status");
                }
            }
        }


        #endregion

        #region メソッド

        /// <summary>コンストラクタ</summary>
        public SoundFileDataModel() : base() { }

        /// <summary>コンストラクタ</summary>
        public SoundFileDataModel(string filename) : base(filename)
        {
            // Only extensions the Bass engine accepts are read. For other files no info is loaded
            // and TypeName is not set here.
            if (BassEngine.IsValidFileExt(filename))
            {
                _info = AudioInfo.GetAudioInfo(filename);
                // The type name is looked up from the file name in the sound type list, not from
                // the decoded info.
                TypeName = AudioInfo.SoundTypeList.GetTypeName(filename);
            }
            else
            {
                _playStatus = PlayStatus.INVALID;
            }
        }

        /// <summary>コンストラクタ</summary>
        public SoundFileDataModel(AudioInfo.InfoData infoData)
        {
            // infoData must not be null, because its Filename is read at once. The implicit base()
            // call runs first, so Filename is assigned here and the play status stays NOT_PLAYED.
            _info = infoData;
            Filename = infoData.Filename;
            TypeName = AudioInfo.SoundTypeList.GetTypeName(infoData.Filename);
        }

        /// <summary>コンストラクタ(コピー)</summary>
        public SoundFileDataModel(SoundFileDataModel model) : base(model)
        {
            // The copy never takes the source's play status. A source without info yields INVALID.
            // A source with info yields NOT_PLAYED and a new InfoData built from the source's
            // instead of sharing the same instance.
            if (model.Info == null)
            {
                _info = null;
                _playStatus = PlayStatus.INVALID;
            }
            else
            {
                _info = new AudioInfo.InfoData(model.Info);
            }
        }

        /// <summary>再生状態</summary>
        public enum PlayStatus
        {
            NOT_PLAYED,
            PLAYED,
            PLAYING,
            INVALID
        }

        #endregion
    }
}
