/*
 * Static helpers grouped by use: reading typed values from XML settings elements and attributes
 * with a fallback default, converting byte arrays, formatting times and sizes, and opening files.
 * It also walks WPF trees, converts images, and offers small numeric, encoding and list utilities.
 * Each settings reader goes through ParseStringElement or ParseStringAttribute, so a missing node
 * and unparsable text both give the default. Several members only pass through to UtilityLibrary.
 */
namespace WpfLibrary.Components
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml.Linq;
    using UtilityLibrary;

    /// <summary>
    /// 設定XMLの読み込み、バイナリデータの変換、表示用の文字列などの共通処理です。
    /// バイト列・文字列の変換と時間・サイズの表示はUtilityLibrary.MyUtil、ファイルを開く処理は
    /// UtilityLibrary.ShellAPIのものを使います。
    /// </summary>
    public static class Utility
    {
        #region 設定XML
        /// <summary>
        /// Returns the first child element with that name, or the default when there is none; an
        /// empty element gives an empty string, not the default.
        /// </summary>
        public static string ParseStringElement(XElement element, string name, string defaultValue)
        {
            XElement child = element.Element(name);
            return child == null ? defaultValue : child.Value;
        }

        public static double ParseDoubleElement(XElement element, string name, double defaultValue)
        {
            double value;
            // Invariant culture means "1.5" reads the same under any locale; a missing element
            // passes null, which TryParse rejects, so the default is returned.
            return double.TryParse(ParseStringElement(element, name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float ParseFloatElement(XElement element, string name, float defaultValue)
        {
            float value;
            return float.TryParse(ParseStringElement(element, name, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static int ParseIntElement(XElement element, string name, int defaultValue)
        {
            int value;
            // Integer style allows only an optional sign and surrounding whitespace, so "1.0" or
            // "1,000" fall back to the default.
            return int.TryParse(ParseStringElement(element, name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static bool ParseBoolElement(XElement element, string name, bool defaultValue)
        {
            bool value;
            // bool.TryParse accepts "true" and "false" in any case; anything else, including "1",
            // gives the default.
            return bool.TryParse(ParseStringElement(element, name, null), out value) ? value : defaultValue;
        }

        public static object ParseEnumElement(XElement element, Type enumType, string name, object defaultValue)
        {
            return ParseEnum(enumType, ParseStringElement(element, name, null), defaultValue);
        }

        public static string ParseStringAttribute(XElement element, string name, string defaultValue)
        {
            XAttribute attribute = element.Attribute(name);
            // Same fallback rule as the element reader, applied to an attribute on the element
            // itself.
            return attribute == null ? defaultValue : attribute.Value;
        }

        public static int ParseIntAttribute(XElement element, string name, int defaultValue)
        {
            int value;
            return int.TryParse(ParseStringAttribute(element, name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static object ParseEnumAttribute(XElement element, Type enumType, string name, object defaultValue)
        {
            return ParseEnum(enumType, ParseStringAttribute(element, name, null), defaultValue);
        }

        /// <summary>
        /// A defined name of the enum, else the default.
        /// </summary>
        private static object ParseEnum(Type enumType, string text, object defaultValue)
        {
            // IsDefined with a string matches declared names only, with exact case, so numeric
            // text such as "1" gives the default rather than a value.
            if (text != null && Enum.IsDefined(enumType, text))
            {
                return Enum.Parse(enumType, text);
            }
            return defaultValue;
        }
        #endregion

        #region バイナリデータ
        public static byte[] ConvertByte(string value)
        {
            return MyUtil.ConvertByte(value);
        }

        public static string ConvertChar(byte[] value)
        {
            return MyUtil.ConvertChar(value);
        }

        public static string ConvertCharUTF16(byte[] value)
        {
            return MyUtil.ConvertCharUTF16(value);
        }

        public static int ConvertInt(byte[] value)
        {
            return MyUtil.ConvertInt(value);
        }

        public static long ConvertLong(byte[] value)
        {
            // Reads the first 8 bytes in the machine's byte order; a shorter array throws.
            return BitConverter.ToInt64(value, 0);
        }

        public static double ConvertDouble(byte[] value)
        {
            return BitConverter.ToDouble(value, 0);
        }
        #endregion

        #region 表示
        /// <summary>
        /// 秒数を「m:ss.s」で返します。
        /// </summary>
        /// <param name="isMillisecond">trueならミリ秒まで「m:ss.fff」で返します。</param>
        public static string GetTimeString(double time, bool isMillisecond)
        {
            if (isMillisecond && time > 0)
            {
                // Example: 125.5 gives (int)(125.5 / 60) = 2 and 125.5 % 60 = 5.5, formatted as
                // "2:05.500"; the decimal separator follows the current culture. Zero and negative
                // times go to MyUtil.ConvertTime even when isMillisecond is set.
                return ((int)(time / 60)).ToString() + ":" + (time % 60).ToString("00.000");
            }
            return MyUtil.ConvertTime(time);
        }

        /// <summary>
        /// サイズをKB・MB・GBで返します。
        /// </summary>
        /// <param name="isByte">trueならバイト数で返します。</param>
        public static string GetSizeString(long size, bool isByte)
        {
            return MyUtil.ConvertSize(size, isByte ? MyUtil.SiseStyle.ssByte : MyUtil.SiseStyle.ssAuto);
        }
        #endregion

        #region シェル
        /// <summary>
        /// ファイルを関連付けられたプログラムで開きます。
        /// </summary>
        public static void FileOpen(string filename)
        {
            ShellAPI.OpenFile(filename);
        }

        /// <summary>
        /// ファイルを指定のプログラムで開きます。
        /// </summary>
        public static void FileOpen(List<string> filenames, string exeName)
        {
            // Each name is quoted so that paths with spaces stay one argument; for example, ["a
            // b.txt", "c.txt"] becomes "a b.txt" "c.txt".
            Process.Start(exeName, string.Join(" ", filenames.Select(x => "\"" + x + "\"")));
        }

        /// <summary>
        /// ファイルを選択した状態でエクスプローラーを開きます。
        /// </summary>
        public static void ShowInExplorer(string filename)
        {
            ShellAPI.ShowInFileManager(filename);
        }
        #endregion

        #region WPF
        /// <summary>
        /// ビジュアルツリーを遡り、指定の型の親を返します。無ければnullです。
        /// </summary>
        public static DependencyObject GetParentDependencyObject(DependencyObject obj, Type type)
        {
            // Starts with obj itself, so an object already of the type is returned unchanged.
            while (obj != null && !type.IsInstanceOfType(obj))
            {
                // Non-visual elements such as content elements have no visual parent, so the
                // logical tree is used for them; the loop ends with null at a root.
                obj = (obj is Visual || obj is System.Windows.Media.Media3D.Visual3D) ? VisualTreeHelper.GetParent(obj) : LogicalTreeHelper.GetParent(obj);
            }
            return obj;
        }

        /// <summary>
        /// System.Drawing.ImageをBitmapSourceに変換します。
        /// </summary>
        public static BitmapSource ToBitmapSource(System.Drawing.Image image)
        {
            if (image == null)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                // The image is round-tripped through PNG in memory. OnLoad decodes during EndInit,
                // so the stream can be disposed on return, and Freeze lets the result be used on
                // other threads.
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }

        /// <summary>
        /// 256色のハーフトーンパレット（赤3ビット・緑3ビット・青2ビット）での色のインデックスです。
        /// For example (31,157,21) gives R=0, G=4, B=0, so index 16.
        /// </summary>
        public static byte GetColorIndex256(Color color)
        {
            // R and G each map to 0..7 and B to 0..3, so the index stays within 0..255; for
            // example, white (255,255,255) gives 7*32 + 7*4 + 3 = 255.
            return (byte)(color.R / 36 * 32 + color.G / 36 * 4 + color.B / 85);
        }
        #endregion

        #region その他
        public static float Clamp(float value, float min, float max)
        {
            // NaN fails both comparisons and is returned as is.
            return value < min ? min : (value > max ? max : value);
        }

        /// <summary>
        /// 振幅（1.0 = 0dB）をデシベルに変換します。
        /// </summary>
        public static float GetDecibel(float value)
        {
            // Example: 0.5 gives about -6.02 dB; the sign is ignored, and 0 gives negative
            // infinity.
            return (float)(20.0 * Math.Log10(Math.Abs(value)));
        }

        /// <summary>
        /// テキストファイルの文字コードを判定します（BOM、UTF-8、無ければShift_JIS）。
        /// </summary>
        public static Encoding GetCode(string filename)
        {
            byte[] bytes = File.ReadAllBytes(filename);
            // Only the byte-order marks FF FE and FE FF are checked first; the whole file is read
            // into memory.
            if (bytes.Length >= 2 && bytes[0] == 0xFF && bytes[1] == 0xFE)
            {
                return Encoding.Unicode;
            }
            if (bytes.Length >= 2 && bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode;
            }
            try
            {
                // A strict decoder throws on any invalid UTF-8 sequence; pure ASCII, a UTF-8 BOM
                // and an empty file all pass and return UTF-8.
                new UTF8Encoding(false, true).GetString(bytes);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                // Text that is not valid UTF-8 is taken as code page 932.
                return Encoding.GetEncoding(932);
            }
        }

        /// <summary>
        /// リストから重複した文字列を取り除きます（最初のものを残します）。
        /// </summary>
        public static void RemoveSameString(List<string> list, bool ignoreCase)
        {
            HashSet<string> seen = new HashSet<string>(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            // HashSet.Add returns false for a repeat, so RemoveAll drops later duplicates in one
            // pass; for example, ["a","A","b"] with ignoreCase gives ["a","b"].
            list.RemoveAll(x => !seen.Add(x));
        }
        #endregion
    }
}
