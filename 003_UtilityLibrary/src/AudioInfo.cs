/*
 * Reads the technical properties (channels, bit depth or bitrate, sample rate, duration) and the
 * tags of audio files. WAVE, AIFF, MP3 with ID3, MPEG-4, CD track, MDX and ADX headers are parsed
 * here; Ogg and WMA are handed to BassEngine. GetAudioInfo is the entry point: it picks a parser
 * by file extension and, on success, adds the size and last-write time from the file system. The
 * header parsers open their own read-only FileStream, close it in a finally block, and turn any
 * exception into false. The resulting AudioFileInfo records can be filtered by keywords with
 * GetMatchInfo and formatted into a one-line summary with GetFormatText. They are persisted by
 * SaveXMLDatabase and LoadXMLDatabase, which share the same element names so a saved list reads
 * back field for field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using MyUtil=UtilityLibrary.MyUtil;
using System.Xml;
using Un4seen.Bass.Misc;

namespace UtilityLibrary 
{
    /// <summary>
    /// Holds no fields of its own; every method works only on its arguments and on the files they
    /// name, so calls need no particular order.
    /// </summary>
    public static class AudioInfo
    {
        #region "プロパティ定義"
        /// <summary>
        /// A class, not a struct, so records travel by reference: GetMatchInfo returns the same
        /// objects it was given, and each parser fills one instance through both its local variable
        /// and its out parameter.
        /// </summary>
        public class AudioFileInfo 
        {
            public string FileName="";
            /// <summary>
            /// -1 marks a size not yet known; GetAudioInfo replaces it on success, and
            /// LoadXMLDatabase replaces it when a filesize element is present.
            /// </summary>
            public long FileSize=-1;
            /// <summary>
            /// Defaults to the moment the record is created; only GetAudioInfo (from the file's
            /// last write time) and LoadXMLDatabase overwrite it.
            /// </summary>
            public DateTime Date=DateTime.Now;
            public string FormatName="";
            /// <summary>
            /// Only 1 is shown as Mono by GetChannelText; any other value, including 0 left by a
            /// parser that stopped early, is shown as Stereo.
            /// </summary>
            public byte Channel;
            /// <summary>
            /// Holds bits per sample for most formats, but GetMp3Info stores the bitrate in kbps
            /// here, which is why GetFormatText labels MP3 values with "kbps".
            /// </summary>
            public int Bit;
            public int Rate;
            /// <summary>
            /// Length in seconds; stays 0 when a parser cannot find a divisor such as a byte rate,
            /// sample rate or bitrate.
            /// </summary>
            public double Duration;
            public string TagTitle="";
            public string TagArtist="";
            public string TagAlbum="";
            public string TagYear="";
            public string TagComment="";
            /// <summary>
            /// Reset to -1 on every successful GetAudioInfo and on every record loaded from XML.
            /// </summary>
            public int ImageIndex = -1;
        }
        #endregion

        #region "プロパティ取得"
        /// <summary>
        /// プロパティ取得
        /// </summary>
        public static bool GetAudioInfo(string FileName ,out AudioFileInfo af)
        {
            // A default record, so the out parameter still holds a usable value when the file is
            // missing.
            AudioFileInfo c = new AudioFileInfo();

            bool b = false;

            //チェック
            if (File.Exists(FileName) == false) {
                af = c; 
                return false;
            }

            // The extension is lower-cased so ".MP3" and ".mp3" reach the same parser; an
            // extension not listed leaves b false, and the default record is returned with false.
            string strExt = Path.GetExtension(FileName).ToLower();
            switch (strExt)
            {
                case ".wav":
                    // Every parser replaces c with its own record through out, even when it fails,
                    // so the caller may see partly filled technical fields alongside a false
                    // result.
                    b = GetWavInfo(FileName, out c);
                    break;
                case ".aif":
                    b = GetAifInfo(FileName, out c);
                    break;
                case ".aiff":
                    b = GetAifInfo(FileName, out c);
                    break;
                case ".mp3":
                    b = GetMp3Info(FileName, out c);
                    break;
                case ".m4a":
                    b = GetM4aInfo(FileName, out c);
                    break;
                case ".ogg":
                    b = GetOggInfo(FileName, out c);
                    break;
                case ".wma":
                    b = GetWmaInfo(FileName, out c);
                    break;
                case ".cda":
                    b = GetCdaInfo(FileName, out c);
                    break;
                case ".mdx":
                    b = GetMdxInfo(FileName, out c);
                    break;
                case ".adx":
                    b = GetAdxInfo(FileName, out c);
                    break;
                
            }

            //成功
            if (b==true)
            {
                //ファイル情報追加
                FileInfo fi = new FileInfo(FileName);
                // File-system fields are set only after the parser succeeded, overwriting the
                // FileSize default of -1 and the construction-time Date.
                c.FileName = FileName;
                c.FileSize = fi.Length;
                c.Date = fi.LastWriteTime;

                //出力
                c.ImageIndex = -1;   //初期化
                af = c;
                return true;
            }

            //失敗
            af = c;
            // Reached both for unknown extensions and for parser failures; FileName, FileSize and
            // Date are not filled in on this path.
            return false;
        }
        #endregion

        #region "キーワード抽出"
        /// <summary>
        /// キーワード抽出
        /// </summary>
        public static List<AudioFileInfo> GetMatchInfo(string keywords, List<AudioFileInfo> datas)
        {
            // Matches are collected in a new list; the input list is not modified.
            List<AudioFileInfo> al = new List<AudioFileInfo>();

            //検索ワード無しなら処理無し
            if(keywords.Trim().Length==0){ return al; }

            //複数のスペースを一つにする
            while (keywords.Contains("  ") == true) {
                // Repeated until no double space remains, so "a    b" collapses step by step to "a
                // b" before splitting.
                keywords = keywords.Replace("  ", " ");
            }

            //キーワードを配列に入れる
            string[] words = keywords.Split(' ');
            int num = datas.Count;

            // One builder is reused for all records; setting Length to 0 empties it before each
            // record's text is built.
            StringBuilder wordTarget = new StringBuilder();
            for (int i = 0; i < num; i++)
            {
                wordTarget.Length = 0; //初期化
                // AppendLine puts a line break between fields, so a word cannot match by joining
                // the end of one field to the start of the next.
                wordTarget.AppendLine(datas[i].FileName);
                wordTarget.AppendLine(datas[i].FormatName);
                wordTarget.AppendLine(datas[i].TagAlbum);
                wordTarget.AppendLine(datas[i].TagArtist);
                wordTarget.AppendLine(datas[i].TagComment);
                wordTarget.AppendLine(datas[i].TagTitle);
                wordTarget.AppendLine(datas[i].TagYear);

                bool match = true;

                // All words must be found (logical AND), and string.Contains compares ordinally,
                // so matching is case-sensitive: "Beatles" does not match "beatles".
                foreach (string st in words)
                {
                    //指定したテキスト情報に「検索文字」が含まれているか
                    if (wordTarget.ToString().Contains(st) == false)
                    {
                        //含まれていなければ、次のセットに飛ばす
                        match = false;
                        break;
                    }
                }

                //含まれていれば
                if (match == true)
                {
                    // The same object from datas is added, not a copy, so edits through the result
                    // also change the source list.
                    AudioFileInfo af = datas[i];
                    al.Add(af);
                }
            }
            return al;
        }
        #endregion

        #region "リストの読み書き"
        /// <summary>
        /// リストの読み込み
        /// </summary>
        public static bool LoadXMLDatabase(string fileName, ref List<AudioFileInfo> audioFileList) 
        {
            // A missing file returns false and leaves the caller's list untouched.
            if (File.Exists(fileName) == false) return false;

            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs referenced by
            // the document.
            document.XmlResolver = null;
            try
            {
                //XMLファイルを読み込む
                document.Load(fileName);
                //XMLの最上位ノードを取得
                XmlNode root = document.FirstChild;

                // The first node is skipped; SaveXMLDatabase writes the XML declaration there. The
                // loop then walks the siblings, past the "Playlist Data" comment, until it reaches
                // the playlist element.
                root = root.NextSibling;

                //root以下のノードを取得
                for (; root != null; root = root.NextSibling)
                {
                    // If no playlist element exists, root ends as null and root.FirstChild below
                    // throws; the catch turns that into false before the list is cleared.
                    if (root.LocalName == "playlist") { break; }
                }

                XmlNode setting = root.FirstChild;
                // The list is cleared only once a playlist element has been found; a later parse
                // error returns false with the list cleared and partly refilled.
                audioFileList.Clear();
                // Every child node of playlist becomes one record, whatever its name;
                // SaveXMLDatabase writes them as data elements.
                for (; setting != null; setting = setting.NextSibling)
                {
                    AudioFileInfo afi = new AudioFileInfo();
                    afi.ImageIndex = -1;

                    XmlElement element;
                    // Each lookup returns null for an absent child element, so a missing field
                    // keeps the AudioFileInfo default (empty text, FileSize -1, Date set to now,
                    // zeros).
                    element = setting["filename"];
                    if (element != null)
                    {
                        afi.FileName = element.InnerText;
                    }

                    element = setting["filesize"];
                    if (element != null)
                    {
                        // The Parse calls throw on malformed text, and the outer catch returns
                        // false. Date and Duration are parsed with the current culture, the same
                        // culture SaveXMLDatabase used to format them.
                        afi.FileSize = long.Parse(element.InnerText);
                    }

                    element = setting["date"];
                    if (element != null)
                    {
                        afi.Date = DateTime.Parse(element.InnerText);
                    }

                    element = setting["formatname"];
                    if (element != null)
                    {
                        afi.FormatName = element.InnerText;
                    }

                    element = setting["bit"];
                    if (element != null)
                    {
                        // bit is parsed as an int, matching the field type.
                        afi.Bit = int.Parse(element.InnerText);
                    }

                    element = setting["rate"];
                    if (element != null)
                    {
                        afi.Rate = int.Parse(element.InnerText);
                    }

                    element = setting["channel"];
                    if (element != null)
                    {
                        // byte.Parse accepts only 0 to 255; a larger channel count makes the whole
                        // load fail.
                        afi.Channel = byte.Parse(element.InnerText);
                    }

                    element = setting["duration"];
                    if (element != null)
                    {
                        afi.Duration = double.Parse(element.InnerText);
                    }

                    element = setting["tagtitle"];
                    if (element != null)
                    {
                        afi.TagTitle = element.InnerText;
                    }

                    element = setting["tagartist"];
                    if (element != null)
                    {
                        afi.TagArtist = element.InnerText;
                    }

                    element = setting["tagalbum"];
                    if (element != null)
                    {
                        afi.TagAlbum = element.InnerText;
                    }

                    element = setting["tagyear"];
                    if (element != null)
                    {
                        afi.TagYear = element.InnerText;
                    }

                    element = setting["tagcomment"];
                    if (element != null)
                    {
                        afi.TagComment = element.InnerText;
                    }

                    audioFileList.Add(afi);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// リストの保存
        /// </summary>
        public static bool SaveXMLDatabase(string fileName, List<AudioFileInfo> audioFileList)
        {
            // The target folder is created when absent; a failure to create it returns false
            // before any file is opened.
            string directory = Path.GetDirectoryName(fileName);

            // ディレクトリが無ければ作成する
            if (Directory.Exists(directory) == false)
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch
                {
                    return false;
                }
            }

            // The writer is created before the try, so an error opening the file reaches the
            // caller as an exception instead of false. The file is written as UTF-16.
            XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.Unicode);

            try
            {
                writer.WriteStartDocument();
                //書き出すXMLを自動的に改行してインデントする
                writer.Formatting = Formatting.Indented;
                writer.WriteComment("Playlist Data");

                // These element names must match the ones LoadXMLDatabase looks up, or the loaded
                // fields keep their defaults.
                writer.WriteStartElement("playlist");

                int num = audioFileList.Count;
                for (int i = 0; i < num; i++)
                {
                    writer.WriteStartElement("data");

                    writer.WriteElementString("filename", audioFileList[i].FileName);
                    writer.WriteElementString("filesize", audioFileList[i].FileSize.ToString());
                    // Date and Duration are formatted with the current culture; reading the file
                    // under a different culture can make LoadXMLDatabase fail or misread the
                    // values.
                    writer.WriteElementString("date", audioFileList[i].Date.ToString());
                    writer.WriteElementString("formatname", audioFileList[i].FormatName);
                    writer.WriteElementString("bit", audioFileList[i].Bit.ToString());
                    writer.WriteElementString("rate", audioFileList[i].Rate.ToString());
                    writer.WriteElementString("channel", audioFileList[i].Channel.ToString());
                    writer.WriteElementString("duration", audioFileList[i].Duration.ToString());
                    writer.WriteElementString("tagtitle", audioFileList[i].TagTitle);
                    writer.WriteElementString("tagartist", audioFileList[i].TagArtist);
                    writer.WriteElementString("tagalbum", audioFileList[i].TagAlbum);
                    writer.WriteElementString("tagyear", audioFileList[i].TagYear);
                    writer.WriteElementString("tagcomment", audioFileList[i].TagComment);

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                // Ends the document and closes any still-open elements.
                writer.WriteEndDocument();
            }
            catch
            {
                if(writer!=null){writer.Close();}
                return false;
            }
            finally
            {
                // The finally block also closes the writer on the success path, which flushes the
                // written XML to the file.
                if (writer != null) { writer.Close(); }
            }
            return true;
        }
        #endregion

        #region "フォーマット文字列返還関数"
        /// <summary>
        /// チャンネル数から文字列を返す
        /// </summary>
        static string GetChannelText(int channels)
        {
            // Only 1 gives "Mono"; 2 and every other value, including 0, give "Stereo".
            switch(channels)
            {
                case 1:
                    return "Mono";
                case 2:
                    return "Stereo";
                default:
                    return "Stereo";
            }
        }

        /// <summary>
        /// オーディオファイルの情報に応じた文字列を返す
        /// </summary>
        /// <param name="afi"></param>
        /// <returns></returns>
        public static string GetFormatText(AudioFileInfo afi)
        {
            string strOut="";

            //trackInfoタブ先に情報を表示
            string strExt = Path.GetExtension(afi.FileName).ToLower();
            // The layout is chosen by the extension of afi.FileName, not by FormatName; an
            // unlisted extension returns an empty string. A WAVE record with Channel 2, Bit 16 and
            // Rate 44100 gives "WAVE  -  Stereo 16Bit @ 44100Hz".
            switch (strExt) { 
                case ".wav":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".aif":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".aiff":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".mp3":
                // For MP3, Bit holds a bitrate, so a record of 128 at 44100 Hz reads "MPEG3 Audio
                // LayerIII  -  Stereo 128kbps @ 44100Hz".
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "kbps @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".m4a":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".ogg":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".wma":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;

                case ".cda":
                // CD tracks always show fixed values, whatever the record's fields hold.
                strOut = afi.FormatName + "  -  " + "Stereo" + " " + "16Bit" + " @ " + "44100Hz";
                break;

                case ".mdx":
                // MDX records show only the format name.
                strOut = afi.FormatName;
                break;

                case ".adx":
                strOut = afi.FormatName + "  -  " + GetChannelText(afi.Channel) + " " + afi.Bit.ToString() + "Bit @ " + afi.Rate.ToString() + "Hz";
                break;
            }
            return strOut;
        }
        #endregion

        #region "プロパティ取得関数"
        /// <summary>
        /// 波形ファイルのプロパティを取得
        /// </summary>
        static bool GetWavInfo(string FileName, out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "WAVE";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            // The out parameter must be assigned before any return. Because af and af_out are the
            // same object, the writes through af below fill af_out.
            af = af_out;

            int fmtOffset = 0;
            int bps = 0;
            int dataSize = 0;
            byte[] buffer4 = new byte[4];
            byte[] buffer2 = new byte[2];

            FileStream fsRead = null;

            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //RIFFチェック
                    fsRead.Position = 0;
                    fsRead.Read(buffer4, 0, 4);
                    // The stream must start with the RIFF marker, followed later by WAVE; anything
                    // else is rejected.
                    if (MyUtil.ConvertChar(buffer4) != "RIFF")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //サイズを飛ばす
                    fsRead.Read(buffer4, 0, 4);
                    // The result is discarded; the read only advances past the four-byte RIFF
                    // size.
                    MyUtil.ConvertInt(buffer4);

                    //WAVEチェック
                    fsRead.Read(buffer4, 0, 4);
                    if (MyUtil.ConvertChar(buffer4) != "WAVE")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //fmtタグが来るまで読み飛ばす
                    fsRead.Read(buffer4, 0, 4);
                    // Caps the chunk walk at 100 skipped chunks, so a damaged file cannot keep the
                    // loop running indefinitely.
                    int n = 0; //無限ループ防止
                    // For each chunk that is not "fmt ", its size is read, its body skipped, and
                    // the next chunk id read. For example, a LIST chunk of size 26 skips 26 bytes.
                    while (MyUtil.ConvertChar(buffer4) != "fmt ")
                    {
                        fsRead.Read(buffer4, 0, 4);
                        fsRead.Position += MyUtil.ConvertInt(buffer4);
                        fsRead.Read(buffer4, 0, 4);
                        n++;
                        if (n > 100)
                        {
                            fsRead.Close();
                            return false;
                        }
                    }

                    //サイズ
                    fsRead.Read(buffer4, 0, 4);
                    // End offset of the fmt chunk. In a plain file the size is read at position 20
                    // (12 bytes of RIFF header plus 8 of chunk header), so a size of 16 gives an
                    // offset of 36.
                    fmtOffset = (int)fsRead.Position + MyUtil.ConvertInt(buffer4);

                    //フォーマットID飛ばす
                    fsRead.Read(buffer2, 0, 2);
                    MyUtil.ConvertInt(buffer2);

                    //チャンネル数
                    fsRead.Read(buffer2, 0, 2);
                    af.Channel = (byte)MyUtil.ConvertInt(buffer2);

                    //サンプルレート
                    fsRead.Read(buffer4, 0, 4);
                    af.Rate = MyUtil.ConvertInt(buffer4);

                    //バイト/秒
                    fsRead.Read(buffer4, 0, 4);
                    // Bytes per second, used as the divisor for Duration, so zero or negative
                    // values are rejected here.
                    bps = MyUtil.ConvertInt(buffer4);
                    if (bps <= 0)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //ブロックサイズ飛ばす
                    fsRead.Read(buffer2, 0, 2);
                    MyUtil.ConvertInt(buffer2);

                    //ビットレート
                    fsRead.Read(buffer2, 0, 2);
                    af.Bit = (byte)MyUtil.ConvertInt(buffer2);

                    //fact,optやcueタグ来ても対応できる。dataタグが来るまで読み飛ばす
                    fsRead.Position = fmtOffset;
                    fsRead.Read(buffer4, 0, 4);
                    n = 0; //無限ループ防止
                    while (MyUtil.ConvertChar(buffer4) != "data")
                    {
                        fsRead.Read(buffer4, 0, 4);
                        fsRead.Position += MyUtil.ConvertInt(buffer4);
                        fsRead.Read(buffer4, 0, 4);
                        n++;
                        if (n > 100)
                        {
                            fsRead.Close();
                            return false;
                        }
                    }

                    //データサイズ
                    fsRead.Read(buffer4, 0, 4);
                    dataSize = MyUtil.ConvertInt(buffer4);
                    // The data size must be positive, or the file is rejected.
                    if (dataSize <= 0)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //トータル秒数
                    af.Duration = (float)dataSize / (float)bps;
                }
            }
            catch
            {
                if (fsRead != null) { fsRead.Close(); }
                return false;
            }
            finally
            {
                if (fsRead != null) { fsRead.Close(); }
            }

            af = af_out;
            return true;
        }
        /// <summary>
        /// AIFファイルのプロパティを取得
        /// </summary>
        static bool GetAifInfo(string FileName, out AudioFileInfo af)
        {
            // Same setup as GetWavInfo: af is assigned up front to satisfy out, and af and af_out
            // share one object.
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "AIFF";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            af = af_out;

            byte[] buffer4 = new byte[4];
            byte[] buffer2 = new byte[2];
            int chunkLen = 0;
            int dataLen = 0;
            int hz1 = 0;
            int hz2 = 0;
            FileStream fsRead = null;
            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //FORMタグチェック
                    fsRead.Position = 0;
                    fsRead.Read(buffer4, 0, 4);
                    // AIFF uses a FORM container that must carry the AIFF type; all sizes here are
                    // read with ConvertBigEndian.
                    if (MyUtil.ConvertChar(buffer4) != "FORM")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //サイズを飛ばす
                    fsRead.Position += 4;

                    //AIFFチェック
                    fsRead.Read(buffer4, 0, 4);
                    if (MyUtil.ConvertChar(buffer4) != "AIFF")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //COMMタグが来るまで読み飛ばす
                    fsRead.Read(buffer4, 0, 4);
                    int n = 0; //無限ループ防止
                    // Chunks are skipped as in GetWavInfo, with the same limit of 100.
                    while (MyUtil.ConvertChar(buffer4) != "COMM")
                    {
                        fsRead.Read(buffer4, 0, 4);
                        fsRead.Position += MyUtil.ConvertBigEndian(buffer4);
                        fsRead.Read(buffer4, 0, 4);
                        n++;
                        if (n > 100)
                        {
                            fsRead.Close();
                            return false;
                        }
                    }

                    //バイト数飛ばす
                    fsRead.Position += 4;

                    //チャンネル数
                    fsRead.Read(buffer2, 0, 2);
                    // COMM body order: channels (2 bytes), sample frame count (4 bytes, read as
                    // two halves into hz1 and hz2), sample size (2 bytes), then the 80-bit sample
                    // rate.
                    af.Channel = (byte)(MyUtil.ConvertBigEndian(buffer2));

                    //総サンプル数
                    fsRead.Read(buffer2, 0, 2);
                    hz1 = MyUtil.ConvertBigEndian(buffer2);
                    fsRead.Read(buffer2, 0, 2);
                    hz2 = MyUtil.ConvertBigEndian(buffer2);

                    //量子化ビット数
                    fsRead.Read(buffer2, 0, 2);
                    af.Bit = (byte)MyUtil.ConvertBigEndian(buffer2);

                    //指数部
                    fsRead.Read(buffer2, 0, 2);
                    // The first two bytes of the 80-bit sample rate hold its exponent.
                    chunkLen = MyUtil.ConvertBigEndian(buffer2);

                    //仮数部
                    fsRead.Read(buffer2, 0, 2);
                    // The top two mantissa bytes are placed in the low half of a four-byte buffer
                    // whose high bytes are zero, giving a value up to 65535.
                    buffer4[0] = 0;
                    buffer4[1] = 0;
                    buffer4[2] = buffer2[0];
                    buffer4[3] = buffer2[1];
                    dataLen = MyUtil.ConvertBigEndian(buffer4);

                    //サンプリング周波数
                    if (chunkLen == 0 | dataLen == 0)
                    {
                        fsRead.Close();
                        return false;
                    }
                    // Rate is the mantissa scaled by two to the power of the exponent minus 16398.
                    // An exponent of 16398 with mantissa 44100 gives 44100; an exponent of 16397
                    // halves it to 22050.
                    af.Rate = (int)((double)dataLen * Math.Pow(2, chunkLen - 16398));

                    //トータル秒数
                    af.Duration = (float)(hz1 * 65535 + hz2) / (float)af.Rate;
                }
            }
            catch { 
                if(fsRead!=null){fsRead.Close();}
                return false;
            }
            finally
            {
                if (fsRead!=null){fsRead.Close();}
            }
            af = af_out;
            return true;
        }
        /// <summary>
        /// MP3ファイルのプロパティを取得
        /// </summary>
        static bool GetMp3Info(string FileName, out AudioFileInfo af)
        {
            //mp3オーディオ層ビットレート設定テーブル
            int[] mp3_1_3_bit = {0,  32, 40, 48, 56,  64,  80,  96,  112, 128, 160, 192, 224, 256, 320, 0};
            int[] mp3_2_bit =   {0,  32, 48, 56, 64,  80,  96,  112, 128, 160, 192, 224, 256, 320, 384, 0};
            int[] mp3_1_bit =   {0,  32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448, 0};
            
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "MPEG3 Audio";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            af=af_out;

            //id3v2タグ、無ければid3v1タグ
            if (GetID3Tag2(FileName, ref af_out) == false)
            {
                GetID3Tag1(FileName, ref af_out);
            }

            byte[] ByteArray3 = new byte[3];
            byte[] ByteArray4 = new byte[4];
            // 1152 bytes are read at a time; the extra space is never filled.
            byte[] ByteArray1152 = new byte[1152 + sizeof(int)];

            FileStream fsRead = null;
            try
            {
                fsRead=new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //id3v2データ保存用
                    int id3v2offset = 0;

                    //id3v2タグがあれば取得
                    fsRead.Position = 0;
                    fsRead.Read(ByteArray3, 0, 3);
                    // If an ID3v2 tag starts the file, the frame search begins after it.
                    if (MyUtil.ConvertChar(ByteArray3) == "ID3")
                    {
                            fsRead.Position += 3;
                            fsRead.Read(ByteArray4, 0, 4);

                            //無圧縮整数　[0xxxxxx][0xxxxxxx][0xxxxxxx][0xxxxxxx] => xxxxxxx xxxxxxx xxxxxxx xxxxxxx
                            id3v2offset = (ByteArray4[0] * 2097152 + ByteArray4[1] * 16384 + ByteArray4[2] * 128 + ByteArray4[3]) + 10;
                    }

                    //データスタート設定
                    fsRead.Position = id3v2offset;

                    //mp3ファイル解析
                    bool flag = false;
                    while (flag == false)
                    {
                        // At end of file the search stops. When no frame was found, the method
                        // still returns true with Bit and Duration at 0 and FormatName "MPEG3
                        // Audio".
                        if (fsRead.Read(ByteArray1152, 0, 1152) <= 0) { break; }
                        // Stopping at 1148 keeps the reads of id+1 to id+3 inside the 1152 bytes
                        // just read.
                        for (int id = 0; id < 1148; id++)
                        {
                            // A 0xFF byte followed by a byte of 250 or more is taken as the start
                            // of a frame header.
                            if ((ByteArray1152[id] == 255) && (ByteArray1152[id + 1] >= 250))
                            {
                                int bit;

                                bit = ByteArray1152[id + 2];
                                // Shifting right by four keeps the bitrate index; a third byte of
                                // 0x90 gives 9.
                                bit = bit >> 4;
                                // A second byte of 250 or 251 selects the first table, 252 or 253
                                // the second, and 254 or 255 the third.
                                if (ByteArray1152[id + 1] <= 251)
                                {
                                    af.FormatName = "MPEG3 Audio LayerIII";
                                    af.Bit = mp3_1_3_bit[bit];
                                }
                                else if (ByteArray1152[id + 1] <= 253)
                                {
                                    af.FormatName = "MPEG3 Audio LayerII";
                                    af.Bit = mp3_2_bit[bit];
                                }
                                else
                                {
                                    af.FormatName = "MPEG3 Audio LayerI";
                                    af.Bit = mp3_1_bit[bit];
                                }


                                bit = ByteArray1152[id + 2];
                                bit = bit << 28;
                                // Shifting left 28 then right 30 keeps bits 3 and 2 of the third
                                // byte: 0x90 gives 0 (44100) and 0x94 gives 1 (48000).
                                bit = bit >> 30;
                                switch (bit)
                                {
                                    case 0:
                                        af.Rate = 44100;
                                        break;
                                    case 1:
                                        af.Rate = 48000;
                                        break;
                                    case 2:
                                        af.Rate = 32000;
                                        break;
                                }


                                //チャンネル数2になっている場合がある　固定する
                                bit = ByteArray1152[id + 3];
                                bit = bit >> 30;
                                switch (bit)
                                {
                                    case 0:
                                        af.Channel = 2;
                                        break;
                                    case 1:
                                        af.Channel = 2;
                                        break;
                                    case 2:
                                        af.Channel = 2;
                                        break;
                                    case 3:
                                        af.Channel = 1;
                                        break;
                                }

                                // A bitrate of 0 would divide by zero, so Duration is left at 0.
                                // Otherwise a 4,000,000-byte stream after the tag at 128 kbps
                                // gives 4,000,000 × 8 / 128,000 = 250 seconds.
                                if (af.Bit != 0)
                                {
                                    af.Duration = (fsRead.Length - id3v2offset) * 8 / (double)(af.Bit * 1000);
                                }

                                // The flag ends the outer while loop and the break ends the scan,
                                // so only the first frame found is used.
                                flag = true;

                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                if (fsRead != null) { fsRead.Close(); }
                return false;
            }
            finally
            {
                if (fsRead != null) { fsRead.Close(); }
            }

            af = af_out;
            return true;
        }
        /// <summary>
        /// MP3ファイルのアイディー3タグver2を取得
        /// </summary>
        static bool GetID3Tag2(string FileName, ref AudioFileInfo af)
        {
            byte[] ByteArray1 = new byte[1];
            byte[] ByteArray2 = new byte[2];
            byte[] ByteArray3 = new byte[3];
            byte[] ByteArray4 = new byte[4];


            FileStream fsRead = null;
            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //ヘッダ取得
                    fsRead.Position = 0;
                    fsRead.Read(ByteArray3, 0, 3);

                    //タグチェック
                    if (MyUtil.ConvertChar(ByteArray3) != "ID3")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //ヘッダデータサイズ
                    fsRead.Read(ByteArray2, 0, 2);
                    // The first byte after "ID3" is the major version; only 2, 3 and 4 are
                    // accepted, and the revision byte is ignored.
                    int ver = ByteArray2[0];
                    if (ver < 2 | ver > 4)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //ヘッダフラグをとばす
                    fsRead.Position += 1;

                    //サイズ取得
                    fsRead.Read(ByteArray4, 0, 4);

                    //無圧縮整数　[0xxxxxx][0xxxxxxx][0xxxxxxx][0xxxxxxx] => xxxxxxx xxxxxxx xxxxxxx xxxxxxx
                    int size = ByteArray4[0] * 2097152 + ByteArray4[1] * 16384 + ByteArray4[2] * 128 + ByteArray4[3] + 10;
                    // The size excludes the 10-byte header, so adding 10 gives the tag's end
                    // offset; a tag claiming to extend past the file is rejected.
                    if (size > fsRead.Length)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //サイズが取得できれば、ここで*必要*なid3情報を読み取っていく
                    string strTag = "";
                    int dataSize = 0;
                    int cCode = 0;
                    string strResult = "";
                    // Frames start right after the 10-byte header.
                    fsRead.Position = 10;

                    while (fsRead.Position < size)
                    {
                        if (ver > 2)
                        {
                            //無圧縮整数
                            fsRead.Read(ByteArray4, 0, 4);
                            strTag = MyUtil.ConvertChar(ByteArray4);

                            //タグ識別チェック(strTagの内容が意味不明ならば処理をループから抜ける)
                            if (strTag[0] < 65 | strTag[0] > 90) { break; }

                            fsRead.Read(ByteArray4, 0, 4);
                            // Version 3 frame sizes are plain 32-bit big-endian, while version 4
                            // uses seven bits per byte: bytes 00 00 01 00 give 256 in version 3
                            // and 128 in version 4.
                            dataSize = (ver == 3)
                                ? ((ByteArray4[0] << 24) | (ByteArray4[1] << 16) | (ByteArray4[2] << 8) | ByteArray4[3])
                                : (ByteArray4[0] * 2097152 + ByteArray4[1] * 16384 + ByteArray4[2] * 128 + ByteArray4[3]);
                            // Frames whose id starts with T or C are decoded as text: two flag
                            // bytes, one encoding byte, then dataSize-1 bytes. This consumes the
                            // frame exactly, so continue resumes at the next frame header.
                            if (strTag[0] == 'T' | strTag[0] == 'C')
                            {
                                fsRead.Position += 2;

                                fsRead.Read(ByteArray1, 0, 1);
                                cCode = ByteArray1[0];

                                byte[] temp = new byte[dataSize - 1];
                                fsRead.Read(temp, 0, dataSize - 1);

                                // Encoding byte 1 is decoded as UTF-16 and 3 as UTF-8; every other
                                // value goes to ConvertChar.
                                if (cCode == 1)
                                {
                                    strResult = MyUtil.ConvertCharUTF16(temp);
                                }
                                else if (cCode == 3)
                                {
                                    strResult = MyUtil.ConvertCharUTF8(temp);
                                }
                                else
                                {
                                    strResult = MyUtil.ConvertChar(temp);
                                }

                                //文字列の後ろにNULLキャラクタが存在した場合NULLから後ろ
                                int nullFrom = (strTag == "COMM") ? Math.Min(4, strResult.Length) : 0;
                                if (strResult.IndexOf("\0", nullFrom) != -1)
                                {
                                    strResult = strResult.Remove(strResult.IndexOf("\0", nullFrom));
                                }

                                //必要なもの
                                switch (strTag)
                                {
                                    case "TIT2":
                                        af.TagTitle = strResult;
                                        break;
                                    case "TPE1":
                                        af.TagArtist = strResult;
                                        break;
                                    case "TALB":
                                        af.TagAlbum = strResult;
                                        break;
                                    // Both the version 4 date frame and the version 3 year frame
                                    // fill TagYear; whichever appears later in the tag wins.
                                    case "TDRC":
                                        af.TagYear = strResult;
                                        break;
                                    case "TYER":
                                        af.TagYear = strResult;
                                        break;
                                    case "COMM":
                                        af.TagComment = strResult.Remove(0, 4);
                                        break;
                                }

                                continue;
                            }
                            // Frames not decoded as text are skipped: two flag bytes plus the
                            // body.
                            fsRead.Position += 2 + dataSize;
                        }
                        else
                        {
                            //無圧縮整数
                            fsRead.Read(ByteArray3, 0, 3);
                            strTag = MyUtil.ConvertChar(ByteArray3);

                            //タグ識別チェック(strTagの内容が意味不明ならば処理をループから抜ける)
                            if (strTag[0] < 65 | strTag[0] > 90) { break; }

                            fsRead.Read(ByteArray3, 0, 3);
                            dataSize = (ByteArray3[0] * 16384 + ByteArray3[1] * 128 + ByteArray3[2]);
                            if (strTag[0] == 'T' | strTag[0] == 'C')
                            {
                                fsRead.Read(ByteArray1, 0, 1);
                                cCode = ByteArray1[0];

                                byte[] temp = new byte[dataSize - 1];
                                fsRead.Read(temp, 0, dataSize - 1);

                                if (cCode == 1)
                                {
                                    strResult = MyUtil.ConvertCharUTF16(temp);
                                }
                                else if (cCode == 3)
                                {
                                    strResult = MyUtil.ConvertCharUTF8(temp);
                                }
                                else
                                {
                                    strResult = MyUtil.ConvertChar(temp);
                                }

                                //文字列の後ろにNULLキャラクタが存在した場合NULLから後ろ
                                if (strResult.IndexOf("\0") != -1)
                                {
                                    strResult = strResult.Remove(strResult.IndexOf("\0"));
                                }

                                //必要なもの
                                switch (strTag)
                                {
                                    case "TT2":
                                        af.TagTitle = strResult;
                                        break;
                                    case "TP1":
                                        af.TagArtist = strResult;
                                        break;
                                    case "TAL":
                                        af.TagAlbum = strResult;
                                        break;
                                    case "TYE":
                                        af.TagYear = strResult;
                                        break;
                                    case "COM":
                                        af.TagComment = strResult.Remove(0, 4);
                                        break;
                                }

                                continue;
                            }
                            // Skips the body of a version 2 frame that is not decoded as text.
                            fsRead.Position += dataSize;
                        }
                    }
                }
            }
            catch
            {
                if (fsRead != null) { fsRead.Close(); }
                return false;
            }
            finally
            {
                if (fsRead != null) { fsRead.Close(); }
            }

            // True even when no wanted frame was found, so GetMp3Info then does not try the ID3v1
            // tag.
            return true;
        }
        /// <summary>
        /// MP3ファイルのアイディー3タグver1を取得
        /// </summary>
        static bool GetID3Tag1(string FileName, ref AudioFileInfo af)
        {
            byte[] ByteArray3 = new byte[3];
            byte[] ByteArray4 = new byte[4];
            byte[] ByteArray30 = new byte[30];
            string str = "";

            FileStream fsRead = null;

            try
            {
            fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            // Files shorter than 128 bytes skip the read and still return true with empty tags.
            if (fsRead.CanRead == true && fsRead.CanSeek == true && fsRead.Length >= 128)
            {
                //128ファイルの終わりから128戻ったポジション
                fsRead.Position = fsRead.Length - 128;

                //前3バイトは、id3v1があれば "TAG"　が入っている
                fsRead.Read(ByteArray3, 0, 3);
                if (MyUtil.ConvertChar(ByteArray3) != "TAG")
                {
                    fsRead.Close();
                    return false;
                }

                //30バイトずつ情報を取得
                fsRead.Read(ByteArray30, 0, 30);
                str = MyUtil.ConvertChar(ByteArray30);
                // Each field is cut at its first null character and then trimmed, which removes
                // both null and space padding.
                if (str.IndexOf("\0") != -1)
                {
                    str = str.Remove(str.IndexOf("\0"));
                }
                af.TagTitle = str.Trim();

                fsRead.Read(ByteArray30, 0, 30);
                str = MyUtil.ConvertChar(ByteArray30);
                if (str.IndexOf("\0") != -1)
                {
                    str = str.Remove(str.IndexOf("\0"));
                }
                af.TagArtist = str.Trim();

                fsRead.Read(ByteArray30, 0, 30);
                str = MyUtil.ConvertChar(ByteArray30);
                if (str.IndexOf("\0") != -1)
                {
                    str = str.Remove(str.IndexOf("\0"));
                }
                af.TagAlbum = str.Trim();

                fsRead.Read(ByteArray4, 0, 4);
                str = MyUtil.ConvertChar(ByteArray4);
                if (str.IndexOf("\0") != -1)
                {
                    str = str.Remove(str.IndexOf("\0"));
                }
                af.TagYear = str.Trim();

                fsRead.Read(ByteArray30, 0, 30);
                str = MyUtil.ConvertChar(ByteArray30);
                if (str.IndexOf("\0") != -1)
                {
                    str = str.Remove(str.IndexOf("\0"));
                }
                af.TagComment = str.Trim();
            }
            }
            catch
            {
                if(fsRead!=null){fsRead.Close();}
                return false;
            }
            finally
            {
                if(fsRead!=null){fsRead.Close();}
            }
            return true;
        }
        /// <summary>
        /// M4Aファイルのプロパティを取得
        /// </summary>
        static bool GetM4aInfo(string FileName, out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "MPEG4-Audio";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            af = af_out;

            byte[] ByteArrayTemp4 = new byte[4];
            byte[] ByteArrayTemp256 = new byte[256];
            int boxSize = 0;
            int moovSize = 0;
            int trakSize = 0;
            int mdiaSize = 0;
            int ilstSize=0;
            string meta_name = "";
            bool isM4A = false;

            FileStream fsRead = null;
            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //ftyp チャンクのチェック
                    fsRead.Position = 0;
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    // Each box starts with a four-byte size (which includes the eight header
                    // bytes) followed by a four-byte type; the ftyp size is kept to jump past that
                    // box.
                    boxSize = MyUtil.ConvertBigEndian(ByteArrayTemp4);
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    if (MyUtil.ConvertChar(ByteArrayTemp4) != "ftyp")
                    {
                        fsRead.Close();
                        return false;

                    }
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    // The brand "M4A " makes tag text decode as UTF-8; "mp42" is accepted with
                    // ConvertChar decoding; any other brand is rejected.
                    if (MyUtil.ConvertChar(ByteArrayTemp4) == "M4A ")
                    {
                        isM4A = true;
                    }else if (MyUtil.ConvertChar(ByteArrayTemp4) != "mp42")
                    {
                        fsRead.Close();
                        return false;
                    }
                    // moov must be the box directly after ftyp, or the file is rejected.
                    fsRead.Position = boxSize;


                    //moov チャンク取得
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    moovSize = MyUtil.ConvertBigEndian(ByteArrayTemp4);
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    if (MyUtil.ConvertChar(ByteArrayTemp4) != "moov")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //trak チャンク取得
                    if (SeachM4aTag(ref fsRead, "trak", moovSize, ref boxSize) == false)
                    {
                        fsRead.Close();
                        return false;
                    }
                    // End offset of trak: for a trak header at 100 with size 5000, the position
                    // after the header is 108, and 108 + 5000 - 8 = 5100.
                    trakSize = (int)fsRead.Position + boxSize - 8;
                    if (SeachM4aTag(ref fsRead, "mdia", moovSize, ref boxSize) == false)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //mdia チャンク取得
                    if (SeachM4aTag(ref fsRead, "mdhd", moovSize, ref boxSize) == false)
                    {
                        fsRead.Close();
                        return false;
                    }
                    // Despite its name, this holds the end offset of the mdhd box, computed the
                    // same way.
                    mdiaSize = (int)fsRead.Position + boxSize - 8;
                    byte[] ByteArrayTemp1 = new byte[1];
                    fsRead.Read(ByteArrayTemp1, 0, 1);
                    // Version 1 of mdhd uses 64-bit time fields, which this reader does not parse,
                    // so such files are rejected.
                    if (ByteArrayTemp1[0] == 0x01)
                    {
                        //64bitのサイズの場合
                        fsRead.Close();
                        return false;
                    }

                    //mdiaサイズ分飛ばし->mdhdデータ
                    fsRead.Position += 11;

                    //サンプルレート
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    // The mdhd timescale is stored as Rate and must be positive, since it divides
                    // the duration next.
                    af.Rate = MyUtil.ConvertBigEndian(ByteArrayTemp4);
                    if (af.Rate <= 0)
                    {
                        fsRead.Close();
                        return false;
                    }

                    //概算シークエント
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    // Duration is in timescale units: 2,646,000 at a timescale of 44100 gives 60
                    // seconds.
                    af.Duration = MyUtil.ConvertBigEndian(ByteArrayTemp4) / (double)af.Rate;


                    //stbl-mdiaSizeの線まで全部探索
                    fsRead.Position = mdiaSize;
                    // The search resumes at the end of mdhd and walks minf, then stbl, then stsd,
                    // each nested inside the previous box.
                    if (SeachM4aTag(ref fsRead, "minf", moovSize, ref boxSize) == false) { fsRead.Close(); return false; }
                    if (SeachM4aTag(ref fsRead, "stbl", moovSize, ref boxSize) == false) { fsRead.Close(); return false; }
                    if (SeachM4aTag(ref fsRead, "stsd", moovSize, ref boxSize) == false) { fsRead.Close(); return false; }

                    //stsd - mp4a情報
                    fsRead.Position += 12;
                    fsRead.Read(ByteArrayTemp4, 0, 4);
                    if (MyUtil.ConvertChar(ByteArrayTemp4) != "mp4a") { fsRead.Close(); return false; }
                    // Skips six reserved bytes, the two-byte data reference index and eight more
                    // bytes to reach the channel count and sample size.
                    fsRead.Position += 16;

                    //最後にチャンネル数、ビット数取得
                    byte[] ByteArrayTemp2 = new byte[2];
                    byte[] ByteArrayTemp22 = new byte[2];
                    fsRead.Read(ByteArrayTemp2, 0, 2);
                    fsRead.Read(ByteArrayTemp22, 0, 2);
                    af.Channel = (byte)MyUtil.ConvertBigEndian(ByteArrayTemp2);
                    af.Bit = (byte)MyUtil.ConvertBigEndian(ByteArrayTemp22);

                    
                    //trakの終端まで戻る
                    fsRead.Position = trakSize;
                    // Having no udta box is not an error: the technical fields are returned with
                    // empty tags and true.
                    if (SeachM4aTag(ref fsRead, "udta", moovSize, ref boxSize) == false) { fsRead.Close(); af = af_out; return true; }
                    if (SeachM4aTag(ref fsRead, "meta", moovSize, ref boxSize) == false) { fsRead.Close(); return false; }
                    // meta carries four bytes of version and flags before its children.
                    fsRead.Position += 4;


                    //データ性格な位置を捕捉->ilst内の寸法を取得
                    if (SeachM4aTag(ref fsRead, "ilst", moovSize, ref boxSize) == false) { fsRead.Close(); return false; }
                    // End offset of ilst; every tag item lies before it.
                    ilstSize = (int)fsRead.Position + boxSize - 8;
                    while (fsRead.Position < ilstSize)
                    {
                        fsRead.Read(ByteArrayTemp4, 0, 4);  //データーサイズ記録
                        boxSize = MyUtil.ConvertBigEndian(ByteArrayTemp4);

                        fsRead.Read(ByteArrayTemp4, 0, 4);
                        meta_name = MyUtil.ConvertChar(ByteArrayTemp4);   //このディレクトリに何の情報があるか // 注意 先頭が文字コード 0xa9 が付いている

                        // An item whose payload is out of range stops the tag walk. The upper
                        // bound keeps boxSize-24 at 240 or less, so the text and its terminator
                        // fit in the 256-byte buffer.
                        if (boxSize - 8 < 0 | boxSize - 8 > 264) { break; }
                        // Skips the inner data box header (8 bytes) and its type and locale fields
                        // (8 bytes) to reach the text.
                        fsRead.Position += 16;  //データ中の位置捕捉

                        //ディレクトリサイズから文章サイズ計算
                        fsRead.Read(ByteArrayTemp256, 0, boxSize - 8 - 16);
                        // Writes a zero byte after the text; later items reuse the same buffer,
                        // and cutting at the first null drops the leftover bytes of earlier items.
                        ByteArrayTemp256[boxSize - 24] = Encoding.Unicode.GetBytes("\0")[0];

                        // The first character of the name is ignored, so only the last three
                        // characters are compared; names not listed are skipped, because their
                        // bytes were already read.
                        if (meta_name.Substring(1, meta_name.Length - 1) == "nam")
                        {   //文字列は UTF-8 で保存されている
                            if (isM4A)
                            {
                                af.TagTitle = MyUtil.ConvertCharUTF8(ByteArrayTemp256);
                            }
                            else
                            {
                                af.TagTitle = MyUtil.ConvertChar(ByteArrayTemp256);
                            }
                            if (af.TagTitle.IndexOf("\0") != -1)
                            {
                                af.TagTitle = af.TagTitle.Remove(af.TagTitle.IndexOf("\0"));
                            }
                        }
                        else if (meta_name.Substring(1, meta_name.Length - 1) == "ART")
                        {
                            if (isM4A)
                            {
                                af.TagArtist = MyUtil.ConvertCharUTF8(ByteArrayTemp256);
                            }
                            else
                            {
                                af.TagArtist = MyUtil.ConvertChar(ByteArrayTemp256);
                            }
                            if (af.TagArtist.IndexOf("\0") != -1)
                            {
                                af.TagArtist = af.TagArtist.Remove(af.TagArtist.IndexOf("\0"));
                            }
                        }
                        else if (meta_name.Substring(1, meta_name.Length - 1) == "alb")
                        {
                            if (isM4A)
                            {
                                af.TagAlbum = MyUtil.ConvertCharUTF8(ByteArrayTemp256);
                            }
                            else
                            {
                                af.TagAlbum = MyUtil.ConvertChar(ByteArrayTemp256);
                            }
                            if (af.TagAlbum.IndexOf("\0") != -1)
                            {
                                af.TagAlbum = af.TagAlbum.Remove(af.TagAlbum.IndexOf("\0"));
                            }
                        }
                        else if (meta_name.Substring(1, meta_name.Length - 1) == "day")
                        {
                            if (isM4A)
                            {
                                af.TagYear = MyUtil.ConvertCharUTF8(ByteArrayTemp256);
                            }
                            else
                            {
                                af.TagYear = MyUtil.ConvertChar(ByteArrayTemp256);
                            }
                            if (af.TagYear.IndexOf("\0") != -1)
                            {
                                af.TagYear = af.TagYear.Remove(af.TagYear.IndexOf("\0"));
                            }
                        }
                        else if (meta_name.Substring(1, meta_name.Length - 1) == "cmt")
                        {
                            if (isM4A)
                            {
                                af.TagComment = MyUtil.ConvertCharUTF8(ByteArrayTemp256);
                            }
                            else
                            {
                                af.TagComment = MyUtil.ConvertChar(ByteArrayTemp256);
                            }
                            if (af.TagComment.IndexOf("\0") != -1)
                            {
                                af.TagComment = af.TagComment.Remove(af.TagComment.IndexOf("\0"));
                            }
                        }
                        continue;
                    }
                }
            }
            catch
            {
                if(fsRead!=null){fsRead.Close();}
                return false;
            }
            finally
            {
                if(fsRead!=null){fsRead.Close();}
            }

            af = af_out;
            return true;
        }
        /// <summary>
        /// m4aファイル内の指定タグを検索する
        /// </summary>
        public static bool SeachM4aTag(ref FileStream fs,string tag,int limitSize,ref int BoxSize){
            // Reads a box header at the current position. On a match, the position is just past
            // that header and BoxSize holds the found box's size.
            byte[] ByteArrayTemp4 = new byte[4];
            fs.Read(ByteArrayTemp4, 0, 4);
            BoxSize = MyUtil.ConvertBigEndian(ByteArrayTemp4);
            fs.Read(ByteArrayTemp4, 0, 4);
            while (MyUtil.ConvertChar(ByteArrayTemp4) != tag)
            {
                // A box whose size reaches limitSize stops the search with false; only box sizes
                // are compared, not the position in the file.
                if (BoxSize >= limitSize) { return false; }
                // Skips the body of the box just read, since its eight header bytes are already
                // consumed.
                fs.Position += BoxSize - 8;
                fs.Read(ByteArrayTemp4, 0, 4);
                BoxSize = MyUtil.ConvertBigEndian(ByteArrayTemp4);
                fs.Read(ByteArrayTemp4, 0, 4);
            }
            return true;
        }
        /// <summary>
        /// Oggファイルのプロパティを取得
        /// </summary>
        static bool GetOggInfo(string FileName, out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "Ogg Vorbis";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";

            // BassEngine.GetFileInfo receives the prepared record to fill; this method returns
            // true whatever that call finds.
            BassEngine.GetFileInfo(FileName, ref af_out);
            af = af_out;
            return true;


        }

        /// <summary>
        /// WMAファイルのプロパティを取得
        /// </summary>
        static bool GetWmaInfo(string FileName, out AudioFileInfo af) 
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "Windows Media Audio";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";

            // Same delegation as GetOggInfo: true is returned whatever BassEngine.GetFileInfo
            // fills in.
            BassEngine.GetFileInfo(FileName, ref af_out);
            af = af_out;
            return true;
        }

        /// <summary>
        /// CDAファイルのプロパティを取得
        /// </summary>
        static bool GetCdaInfo(string FileName,out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "CD Audio";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            // Channel, Bit and Rate are fixed, not read from the file; only Duration comes from
            // the file.
            af_out.Channel = 2;
            af_out.Bit = 16;
            af_out.Rate = 44100;
            af=af_out;

            byte[] ByteArray8 = new byte[8];
            byte[] ByteArray4 = new byte[4];

            FileStream fsRead = null;
            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //RIFFチェック
                    fsRead.Position = 0;
                    fsRead.Read(ByteArray4, 0, 4);
                    if (MyUtil.ConvertChar(ByteArray4) != "RIFF") {
                        fsRead.Close();
                        return false;
                    }

                    //CDDAチェック
                    fsRead.Position = 8;
                    fsRead.Read(ByteArray8, 0, 8);
                    // The eight bytes at offset 8 must read "CDDAfmt ", which rejects ordinary
                    // WAVE files.
                    if (MyUtil.ConvertChar(ByteArray8) != "CDDAfmt ")
                    {
                        fsRead.Close();
                        return false;
                    }

                    //データサイズ
                    fsRead.Position = 32;
                    fsRead.Read(ByteArray4, 0, 4);
                    int dataSize = MyUtil.ConvertInt(ByteArray4);
                    // The four bytes at offset 32 are divided by 75: 4500 gives 60 seconds.
                    af_out.Duration = dataSize/(double)75;
                }
            }
            catch
            {
                if (fsRead != null) { fsRead.Close(); }
                return false;
            }
            finally
            {
                if (fsRead != null) { fsRead.Close(); }
            }

            af=af_out;
            return true;
        }
        /// <summary>
        /// MDXファイルのプロパティを取得
        /// </summary>
        static bool GetMdxInfo(string FileName, out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "MDX";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            af=af_out;

            byte[] ByteArray256 = new byte[256];
            
            FileStream fsRead = null;
            try
            {
            fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
            if (fsRead.CanRead == true && fsRead.CanSeek == true) {
                fsRead.Position = 0;
                // Reads up to 256 bytes from the start of the file.
                fsRead.Read(ByteArray256, 0, 256);
                // Stopping at 252 keeps the reads of i+1 to i+3 inside the buffer.
                for (int i = 0; i < 252; i++)
                {
                    // At each match of the four-byte sequence 0D 0A 1A 00, the first byte is
                    // zeroed and the whole buffer is converted to the title. The scan continues,
                    // so the last match wins; with no match the title stays empty and true is
                    // still returned.
                    if (ByteArray256[i] == 0x0d && ByteArray256[i + 1] == 0x0a && ByteArray256[i + 2] == 0x1a && ByteArray256[i + 3] == 0x00)
                    {
                        ByteArray256[i] = Encoding.Unicode.GetBytes("\0")[0];
                        af_out.TagTitle = MyUtil.ConvertChar(ByteArray256);
                    }
                }
            }
            }
            catch
            {
                if(fsRead!=null){fsRead.Close();}
                return false;
            }
            finally
            {
                if(fsRead!=null){fsRead.Close();}
            }

            af=af_out;
            return true;
        }
        /// <summary>
        /// GetAdxInfoファイルのプロパティを取得
        /// </summary>
        static bool GetAdxInfo(string FileName,out AudioFileInfo af)
        {
            AudioFileInfo af_out = new AudioFileInfo();
            af_out.FormatName = "ADX";
            af_out.TagAlbum = "";
            af_out.TagArtist = "";
            af_out.TagComment = "";
            af_out.TagTitle = "";
            af_out.TagYear = "";
            af=af_out;

            byte[] ByteArray6 = new byte[6];
            byte[] ByteArray4 = new byte[4];
            byte[] ByteArray2 = new byte[2];

            FileStream fsRead = null;
            try
            {
                fsRead = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                if (fsRead.CanRead == true && fsRead.CanSeek == true)
                {
                    //ADXf3ag
                    fsRead.Position = 0;
                    fsRead.Read(ByteArray2, 0, 2);
                    // The file must begin with the bytes 0x80 0x00.
                    if (ByteArray2[0] != 0x80 | ByteArray2[1] != 0x00) {
                        fsRead.Close();
                        return false;
                    }

                    //ADX offset
                    fsRead.Position = 4;
                    fsRead.Read(ByteArray2, 0, 2);
                    if (ByteArray2[0] != 0x03 | ByteArray2[1] != 0x12) {
                        fsRead.Close();
                        return false;
                    }

                    //ADX KEY MsgOff-2 Seek
                    fsRead.Position = 2;
                    fsRead.Read(ByteArray2, 0, 2);
                    // The two bytes at offset 2 give an offset; the six bytes starting two before
                    // it must read "(c)CRI".
                    fsRead.Position = MyUtil.ConvertBigEndian(ByteArray2) - 2;
                    fsRead.Read(ByteArray6, 0, 6);
                    if (MyUtil.ConvertChar(ByteArray6) != "(c)CRI") {
                        fsRead.Close();
                        return false;
                    }

                    //チャンネル数
                    fsRead.Position = 6;
                    fsRead.Read(ByteArray2, 0, 2);
                    // Bytes 04 02 at offset 6 give two channels; any other value gives one.
                    if (ByteArray2[0] == 0x04 && ByteArray2[1] == 0x02)
                    {
                        af_out.Channel = 2;
                    }
                    else
                    {
                        af_out.Channel = 1;
                    }

                    //ビット
                    af_out.Bit = 16;

                    //サンプルレート
                    fsRead.Position = 10;
                    fsRead.Read(ByteArray2, 0, 2);
                    // The rate comes from a two-byte field, so it is at most 65535. A rate of 0
                    // leaves Duration at 0, and the method still returns true.
                    af_out.Rate = MyUtil.ConvertBigEndian(ByteArray2);
                    if (af_out.Rate > 0)
                    {
                        //サウンド概算秒数計算に使うサンプルブロック数
                        fsRead.Position = 12;
                        fsRead.Read(ByteArray4, 0, 4);
                        // The four bytes at offset 12 are divided by the rate: 2,646,000 at 44100
                        // Hz gives 60 seconds.
                        af_out.Duration = MyUtil.ConvertBigEndian(ByteArray4) / (double)af_out.Rate;
                    }
                }
            }
            catch
            {
                if (fsRead != null) { fsRead.Close(); }
                return false;
            }
            finally
            {
                if (fsRead != null) { fsRead.Close(); }
            }

            af=af_out;
            return true;
        }
        #endregion
    }
}
