/*
 * Reads an audio file's facts into InfoData and pulls cover art out of M4A files. GetAudioInfo
 * lets UtilityLibrary.AudioInfo parse the file and rejects results with no rate or channels. It
 * then copies the duration, rate and tags, derives the sample count and bitrate by extension and,
 * for .wav only, has ReadWavLoop scan the RIFF chunks for smpl loop points. GetM4aArtwork
 * separately walks the boxes ftyp, moov, udta, meta, ilst and covr from the start of the file and
 * decodes the image bytes into a frozen bitmap. Every failure in the artwork path ends in null,
 * and a WAV without a usable smpl chunk keeps both loop positions at -1.
 */
namespace WpfLibrary.Components
{
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;
    using UtilityLibrary;

    /// <summary>
    /// オーディオファイルの情報を読み込みます。形式ごとの読み込みはUtilityLibrary.AudioInfoで行い、
    /// その結果をInfoDataに移します。
    /// </summary>
    public static class AudioInfo
    {
        #region 構造体および列挙体
        /// <summary>
        /// オーディオファイルの情報です。
        /// </summary>
        public class InfoData
        {
            public string Filename { get; set; } = string.Empty;
            /// <summary>長さ（秒）です。</summary>
            public double Length { get; set; }
            public int ChannelCount { get; set; }
            /// <summary>量子化ビット数です。MP3では0です。</summary>
            public int Bit { get; set; }
            /// <summary>ビットレート（kbps）です。</summary>
            public int Bitrate { get; set; }
            /// <summary>サンプリングレート（Hz）です。</summary>
            public int Rate { get; set; }
            /// <summary>サンプル（フレーム）数です。</summary>
            public long SampleCount { get; set; }
            /// <summary>ループ開始のサンプル位置です。-1はループ無しです。</summary>
            public long LoopStartSample { get; set; } = -1;
            /// <summary>ループ終了のサンプル位置です。-1はループ無しです。</summary>
            public long LoopEndSample { get; set; } = -1;
            public string TagTitle { get; set; } = string.Empty;
            public string TagArtist { get; set; } = string.Empty;
            public string TagAlbumArtist { get; set; } = string.Empty;
            public string TagAlbum { get; set; } = string.Empty;
            public string TagYear { get; set; } = string.Empty;
            public string TagComment { get; set; } = string.Empty;
            public string TagGenre { get; set; } = string.Empty;
            public string TagComposer { get; set; } = string.Empty;
            public string TagTrack { get; set; } = string.Empty;
            public string TagDisc { get; set; } = string.Empty;

            /// <summary>
            /// Starts with empty strings and both loop positions at -1, so a file without loop data
            /// reads as unlooped.
            /// </summary>
            public InfoData()
            {
            }

            /// <summary>
            /// コピーコンストラクタです。
            /// </summary>
            public InfoData(InfoData info)
            {
                // Every property is a number or an immutable string, so this field-by-field copy
                // leaves the new object independent of info.
                Filename = info.Filename;
                Length = info.Length;
                ChannelCount = info.ChannelCount;
                Bit = info.Bit;
                Bitrate = info.Bitrate;
                Rate = info.Rate;
                SampleCount = info.SampleCount;
                LoopStartSample = info.LoopStartSample;
                LoopEndSample = info.LoopEndSample;
                TagTitle = info.TagTitle;
                TagArtist = info.TagArtist;
                TagAlbumArtist = info.TagAlbumArtist;
                TagAlbum = info.TagAlbum;
                TagYear = info.TagYear;
                TagComment = info.TagComment;
                TagGenre = info.TagGenre;
                TagComposer = info.TagComposer;
                TagTrack = info.TagTrack;
                TagDisc = info.TagDisc;
            }
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// オーディオファイルの情報を取得します。読めないファイルはnullです。
        /// </summary>
        public static InfoData GetAudioInfo(string filename)
        {
            UtilityLibrary.AudioInfo.AudioFileInfo afi;
            // A reader can report success without finding the format (an MP3 with no frame, an Ogg
            // that BASS can't open): with no rate the file was not read.
            if (!UtilityLibrary.AudioInfo.GetAudioInfo(filename, out afi) || afi.Rate <= 0 || afi.Channel == 0)
            {
                return null;
            }
            // Lowercased so ".WAV" and ".wav" take the same branch below.
            string ext = Path.GetExtension(filename).ToLower();
            // These formats hold raw PCM, whose bitrate follows from its sample format rather than
            // from the file size.
            bool isPcm = ext == ".wav" || ext == ".aif" || ext == ".aiff" || ext == ".cda";

            InfoData info = new InfoData();
            info.Filename = afi.FileName;
            info.Length = afi.Duration;
            info.ChannelCount = afi.Channel;
            info.Rate = afi.Rate;
            // Counts frames, not single samples: 2.5 s at 44100 Hz gives 110250 whatever the
            // channel count.
            info.SampleCount = (long)Math.Round(afi.Duration * afi.Rate);
            info.TagTitle = afi.TagTitle;
            info.TagArtist = afi.TagArtist;
            info.TagAlbum = afi.TagAlbum;
            info.TagYear = afi.TagYear;
            info.TagComment = afi.TagComment;
            // The MP3 reader puts the frame's bitrate (kbps) in Bit.
            info.Bit = ext == ".mp3" ? 0 : afi.Bit;
            if (isPcm)
            {
                // Exact PCM rate in kbps, truncated by integer division: 44100 Hz × 16 bit × 2
                // channels = 1411200, and /1000 gives 1411.
                info.Bitrate = afi.Rate * afi.Bit * afi.Channel / 1000;
            }
            else if (ext == ".mp3")
            {
                // afi.Bit still holds the reader's value here, because only info.Bit was set to 0
                // for MP3.
                info.Bitrate = afi.Bit;
            }
            else if (afi.Duration > 0)
            {
                // An average over the whole file, so tags and headers count too: 4,000,000 bytes ×
                // 8 / 200 s / 1000 = 160 kbps. With no duration the bitrate stays 0.
                info.Bitrate = (int)(afi.FileSize * 8 / afi.Duration / 1000);
            }
            if (ext == ".wav")
            {
                // Only WAV files are scanned for loop points; other formats keep -1.
                ReadWavLoop(filename, info);
            }
            return info;
        }

        /// <summary>
        /// M4A（moov/udta/meta/ilst/covr）に埋め込まれたアートワークを取得します。無ければnullです。
        /// </summary>
        public static BitmapSource GetM4aArtwork(string filename)
        {
            // Null until opened, so the finally block closes only a stream that exists, including
            // after each early return.
            FileStream fs = null;
            try
            {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                byte[] buffer4 = new byte[4];
                int boxSize = 0;
                // An MP4 file starts with a box whose 4-byte big-endian size is followed by its
                // 4-character type; a file whose first box is not ftyp gets no artwork.
                fs.Read(buffer4, 0, 4);
                int ftypSize = MyUtil.ConvertBigEndian(buffer4);
                fs.Read(buffer4, 0, 4);
                if (MyUtil.ConvertChar(buffer4) != "ftyp")
                {
                    return null;
                }
                // ftyp starts at offset 0, so its size is where the next box begins; that box must
                // be moov, or the method gives up.
                fs.Position = ftypSize;
                fs.Read(buffer4, 0, 4);
                int moovSize = MyUtil.ConvertBigEndian(buffer4);
                fs.Read(buffer4, 0, 4);
                // udta and then meta are looked up in turn, with moov's size as the bound; a miss
                // at any step returns null.
                if (MyUtil.ConvertChar(buffer4) != "moov" ||
                    !UtilityLibrary.AudioInfo.SeachM4aTag(ref fs, "udta", moovSize, ref boxSize) ||
                    !UtilityLibrary.AudioInfo.SeachM4aTag(ref fs, "meta", moovSize, ref boxSize))
                {
                    return null;
                }
                // meta is a full box: its 4 bytes of version and flags come before its children,
                // so they are skipped before ilst is looked up.
                fs.Position += 4;
                if (!UtilityLibrary.AudioInfo.SeachM4aTag(ref fs, "ilst", moovSize, ref boxSize) ||
                    !UtilityLibrary.AudioInfo.SeachM4aTag(ref fs, "covr", moovSize, ref boxSize))
                {
                    return null;
                }
                // covr holds a data box: size, "data", type and locale (4 bytes each), then the
                // JPEG or PNG bytes.
                fs.Position += 16;
                // The image is the covr box less 24 header bytes: its own 8-byte size and type
                // plus the 16 just skipped. A covr of 50,024 bytes gives 50,000. A size under 24
                // makes the length negative, the allocation throws and the catch returns null.
                byte[] image = new byte[boxSize - 24];
                // A short read means the file is cut off, so no partial image is decoded.
                if (fs.Read(image, 0, image.Length) != image.Length)
                {
                    return null;
                }
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad decodes during EndInit, so the bitmap no longer needs the MemoryStream
                // afterwards.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new MemoryStream(image);
                bitmap.EndInit();
                // Once frozen, the bitmap is read-only and can be used on a thread other than the
                // one that built it.
                bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                // A missing file, bad box sizes or image data that cannot be decoded all come back
                // as no artwork.
                return null;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// Reads the first loop of a WAV file's smpl chunk into the loop positions, if there is one.
        /// </summary>
        private static void ReadWavLoop(string filename, InfoData info)
        {
            // An I/O error leaves any loop positions already set, and the caller still returns its
            // info.
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer4 = new byte[4];
                    // Skips the 12-byte RIFF header (RIFF, file size, WAVE) to reach the first
                    // chunk.
                    fs.Position = 12;
                    // Stops once a full 8-byte chunk header no longer fits, so a truncated tail
                    // ends the scan.
                    while (fs.Position + 8 <= fs.Length)
                    {
                        fs.Read(buffer4, 0, 4);
                        string id = MyUtil.ConvertChar(buffer4);
                        fs.Read(buffer4, 0, 4);
                        // Taken as unsigned so that a size above 2^31 does not turn negative and
                        // move the stream backwards.
                        long size = (uint)MyUtil.ConvertInt(buffer4);
                        // RIFF chunks are padded to an even length: a 7-byte chunk body is
                        // followed by one pad byte, so the next header starts 8 bytes on.
                        long next = fs.Position + size + (size & 1);
                        // 60 bytes is the 36-byte smpl header plus one 24-byte loop record; a
                        // shorter smpl chunk is skipped like any other.
                        if (id == "smpl" && size >= 60)
                        {
                            // The loop count is at byte 28 of the chunk; the first loop record
                            // (24 bytes, from 36) has its start and end sample at 8 and 12.
                            byte[] smpl = new byte[60];
                            fs.Read(smpl, 0, smpl.Length);
                            if (BitConverter.ToInt32(smpl, 28) > 0)
                            {
                                // Offsets 44 and 48 are 36+8 and 36+12; the values are read as
                                // unsigned so that large positions stay positive.
                                info.LoopStartSample = (uint)BitConverter.ToInt32(smpl, 44);
                                info.LoopEndSample = (uint)BitConverter.ToInt32(smpl, 48);
                            }
                            // Only the first smpl chunk counts, whether or not it lists a loop.
                            return;
                        }
                        // A size pointing past the end puts the position beyond the file length,
                        // which ends the loop.
                        fs.Position = next;
                    }
                }
            }
            catch (IOException)
            {
            }
        }
        #endregion
    }
}
