/*
 * Wraps one audio file's InfoData so its tags and format values can be bound in WPF. The filename
 * constructor first asks BassEngine whether the extension is accepted; if so it loads the info
 * through AudioInfo and a display type name through SoundTypeList, otherwise it leaves the info
 * null and marks the model INVALID. Almost every property reads straight from the shared _info
 * field. Replacing Info raises a change for every property at once, while Status raises a change
 * only for itself and only when the value really changes. Artwork is read from the file again on
 * each access.
 */
namespace WpfLibrary.Models
{
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Media.Imaging;
    using Un4seen.Bass.AddOn.Tags;
    using WpfLibrary.Components;
    using InfoData = WpfLibrary.Components.AudioInfo.InfoData;

    /// <summary>
    /// 単曲データ格納用のデータモデルクラスです。
    /// </summary>
    public class SoundFileDataModel : FileDataModel
    {
        #region 公開プロパティ
        /// <summary>
        /// このクライアントが持つオーディオファイルの情報です。
        /// </summary>
        public InfoData Info
        {
            get
            {
                return _info;
            }
            set
            {
                // The program re-reads a file's info into its model; every property above reads
                // it, so all bindings are refreshed.
                _info = value;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// このクライアントが持つオーディオファイルのタイトル表示名です。
        /// </summary>
        public string Title
        {
            // Only an empty tag title falls back to the file name part of the path, so a file at
            // C:\music\a.mp3 with no title shows "a.mp3".
            get
            {
                if (_info.TagTitle != string.Empty)
                {
                    return _info.TagTitle;
                }
                else
                {
                    return Path.GetFileName(_info.Filename);
                }
            }
        }

        /// <summary>
        /// このクライアントが持つオーディオファイルの再生時間（秒）です。
        /// </summary>
        public double Duration
        {
            get
            {
                return _info.Length;
            }
        }

        /// <summary>
        /// このファイルのARTIST情報です。
        /// </summary>
        public string Artist
        {
            get
            {
                return _info.TagArtist;
            }
        }

        /// <summary>
        /// このファイルのALBUM_ARTIST情報です。
        /// </summary>
        public string AlbumArtist
        {
            get
            {
                return _info.TagAlbumArtist;
            }
        }

        /// <summary>
        /// このファイルのALBUM情報です。
        /// </summary>
        public string Album
        {
            get
            {
                return _info.TagAlbum;
            }
        }

        /// <summary>
        /// このファイルのYEAR情報です。
        /// </summary>
        public string Year
        {
            get
            {
                return _info.TagYear;
            }
        }

        /// <summary>
        /// このファイルのCOMMENT情報です。
        /// </summary>
        public string Comment
        {
            get
            {
                return _info.TagComment;
            }
        }

        /// <summary>
        /// このファイルのGENRE情報です。
        /// </summary>
        public string Genre
        {
            get
            {
                return _info.TagGenre;
            }
        }

        /// <summary>
        /// このファイルのCOMPOSER情報です。
        /// </summary>
        public string Composer
        {
            get
            {
                return _info.TagComposer;
            }
        }

        /// <summary>
        /// このファイルのTRACK情報です。
        /// </summary>
        public string Track
        {
            get
            {
                return _info.TagTrack;
            }
        }

        /// <summary>
        /// このファイルのDISC情報です。
        /// </summary>
        public string Disc
        {
            get
            {
                return _info.TagDisc;
            }
        }

        /// <summary>
        /// このファイルの添付アート情報です。m4aならAudioInfo経由で抜き出し、そうでなければBassのタグ情報から取り出します。
        /// </summary>
        public BitmapSource Artwork
        {
            // Nothing is cached here, so each binding read of Artwork opens the file's tags again
            // through AudioInfo or BassEngine.
            get
            {
                // Bassで添付アートが取り出せないタグのメタフォーマット（m4a）についてはAudioInfoを使用します。
                if (System.IO.Path.GetExtension(_info.Filename).ToLower() == ".m4a")
                {
                    // ToLower makes the comparison ignore case, so ".M4A" also takes this path.
                    return AudioInfo.GetM4aArtwork(_info.Filename);
                }
                else
                {
                    // それ以外の形式ならば取得方法はBassライブラリ内のタグ情報を経由します。
                    TAG_INFO tagInfo = BassEngine.GetTagInfo(_info.Filename);
                    // A file with no embedded pictures yields null, which leaves the image empty.
                    if (tagInfo.PictureCount != 0)
                    {
                        // Only the first embedded picture (index 0) is shown, even when the tag
                        // holds several.
                        return Utility.ToBitmapSource(tagInfo.PictureGetImage(0));
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// このファイルデータのチャネル数です。
        /// </summary>
        public int ChannelCount
        {
            get
            {
                return _info.ChannelCount;
            }
        }

        /// <summary>
        /// このファイルデータのビット数です。
        /// </summary>
        public int Bit
        {
            get
            {
                return _info.Bit;
            }
        }

        /// <summary>
        /// このファイルデータのビットレート数です。（Kbps）
        /// </summary>
        public int Bitrate
        {
            get
            {
                return _info.Bitrate;
            }
        }

        /// <summary>
        /// このファイルデータのサンプルレート数です。（Hz）
        /// </summary>
        public int Rate
        {
            get
            {
                return _info.Rate;
            }
        }

        /// <summary>
        /// このファイルのループしているスタートのサンプル位置です。
        /// </summary>
        public long LoopStartSample
        {
            get
            {
                return _info.LoopStartSample;
            }
        }

        /// <summary>
        /// このファイルのループしているエンドのサンプル位置です。
        /// </summary>
        public long LoopEndSample
        {
            get
            {
                return _info.LoopEndSample;
            }
        }

        /// <summary>
        /// このファイルのループしているポイント位置を文字列形式で出力します。
        /// </summary>
        public string LoopPoint
        {
            get
            {
                // Text appears only for a start of 0 or more and an end not before it; start 1000
                // and end 5000 give "1000 - 5000", start and end both 0 give "0 - 0", and a start
                // of -1 gives an empty string.
                if (_info.LoopStartSample >= 0 && _info.LoopEndSample >= _info.LoopStartSample)
                {
                    return _info.LoopStartSample.ToString() + " - " + _info.LoopEndSample.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// このクライアントが持つオーディオファイルの再生状況です。
        /// </summary>
        public PlayStatus Status
        {
            get
            {
                return _playStatus;
            }
            set
            {
                // The check keeps a repeated assignment of the same status from notifying the
                // bindings again.
                if (_playStatus != value)
                {
                    _playStatus = value;
                    OnPropertyChanged("Status");
                }
            }
        }
        #endregion

        #region 構造体および列挙体
        /// <summary>
        /// Caches the shell type name per lowercased extension, shared by all models.
        /// </summary>
        public static class SoundTypeList
        {
            /// <summary>
            /// このクライアントが持つオーディオファイルの種類を取得します。
            /// </summary>
            public static string GetTypeName(string filename)
            {
                // Lowercasing makes "A.MP3" and "b.mp3" share one cache entry.
                string ext = Path.GetExtension(filename).ToLower();
                if (!_types.ContainsKey(ext))
                {
                    // Only the first file seen with a given extension is passed to the shell;
                    // every later file with that extension reuses that stored name.
                    _types[ext] = Shell.GetTypeName(filename);
                }

                return _types[ext];
            }

            /// <summary>
            /// 種類リストです。
            /// </summary>
            private static Dictionary<string, string> _types = new Dictionary<string, string>();
        }

        /// <summary>
        /// ファイルの再生状態です。
        /// </summary>
        public enum PlayStatus
        {
            /// <summary>
            /// Starting value of every model whose info could be loaded.
            /// </summary>
            NOT_PLAYED,
            PLAYED,
            PLAYING,
            /// <summary>
            /// Set by the constructors when there is no usable audio info.
            /// </summary>
            INVALID
        }
        #endregion

        #region クラス内フィールド
        /// <summary>
        /// 対象のオーディオファイルの情報です。
        /// </summary>
        private InfoData _info = null;

        /// <summary>
        /// このファイルデータの再生状況です。
        /// </summary>
        private PlayStatus _playStatus = PlayStatus.NOT_PLAYED;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタです。ファイルネームからオーディオ情報をLoadします。
        /// </summary>
        /// <param name="filename">ファイルネームです。</param>
        public SoundFileDataModel(string filename)
            : base(filename)
        {
            // An extension that BassEngine rejects skips loading altogether, so _info stays null
            // and TypeName is left unset.
            if (BassEngine.IsValidFileExt(filename) == true)
            {
                _info = AudioInfo.GetAudioInfo(filename);
                TypeName = SoundTypeList.GetTypeName(filename);
            }
            else
            {
                _playStatus = PlayStatus.INVALID;
            }
        }

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="infoData">オーディオ情報です。</param>
        public SoundFileDataModel(InfoData infoData)
            : base(infoData.Filename)
        {
            // No extension check is made on this path, and the status keeps its starting value
            // NOT_PLAYED.
            _info = infoData;
            TypeName = SoundTypeList.GetTypeName(infoData.Filename);
        }

        /// <summary>
        /// コピーコンストラクタです。
        /// </summary>
        /// <param name="model">ソースのモデルです。</param>
        public SoundFileDataModel(SoundFileDataModel model)
            : base(model)
        {
            // A source with no info produces a copy that is also INVALID, whatever status the
            // source held.
            if (model.Info == null)
            {
                this._info = null;
                this._playStatus = PlayStatus.INVALID;
            }
            else
            {
                // The copy gets its own InfoData built from the source's info rather than sharing
                // the source's instance.
                this._info = new InfoData(model.Info);
                this._playStatus = model.Status;
            }
        }
        #endregion
    }
}
