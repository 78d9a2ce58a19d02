/*
 * Static helpers for a Windows Forms program: formatting times and byte sizes, fitting and
 * measuring text inside controls, reading integers from byte arrays, decoding bytes with fixed
 * code pages, and converting Japanese character width. Other helpers paint a gradient background,
 * set the top-level cursor, validate file names, bring an existing instance of the program to the
 * front, and test drives. The methods share no state, so they can be called in any order. Window
 * activation goes through ShellAPI.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using System.Diagnostics;
using VB = Microsoft.VisualBasic;

namespace UtilityLibrary
{
	public static class MyUtil
	{
		public enum SiseStyle
		{
			ssAuto,
			ssKB,
			ssByte
		}

		/// <summary>　秒数を「m:ss.s」で返す</summary>
		/// <param name="TimeLength">秒数</param>
		/// <returns></returns>
		public static string ConvertTime(double TimeLength)
		{
			double mm;
			double ss;

			// 変換処理
			mm = TimeLength / 60;
			// mm keeps its fraction, so the hour and day branches read it directly. For example,
			// 3725 seconds gives mm = 62.08 and ss = 5, which formats as "1.0 時間(62:05.0)".
			ss = TimeLength % 60;

			if (TimeLength <= 0) {
				return "0:00.0";
			}

			// When the seconds round to 60.0 in display, a minute is carried so the output never
			// shows ":60.0".
			if (ss.ToString("00.0") == "60.0") {
				mm++;
				ss -= 60;
			}

			// 1440 minutes is one day, so this branch starts at 86400 seconds and shows days
			// followed by total hours.
			if (mm >= 24 * 60) {
				var bb = (double)mm / (24 * 60);
				var aa = (double)mm / (60);
				return bb.ToString("##0.0") + " 日(" + aa.ToString("###0.0") + " 時間)";
			} else if (mm >= 60) {
				var hh = (double)mm / (60);
				mm = (int)mm;
				return hh.ToString("###0.0") + " 時間(" + mm + ":" + ss.ToString("00.0") + ")";
			} else {
				//文字列に変換して見た目を調整
				mm = (int)mm;
				return mm + ":" + ss.ToString("00.0");
			}

		} //func ConvertTime

		/// <summary>
		/// 「KB」を含めたサイズのFormatを行う
		/// </summary>
		/// <param name="fsize"> Long バイト</param>
		/// <returns></returns>
		public static string ConvertSize(long fsize, SiseStyle ss)
		{
			// -1 is treated as an unknown size and formats as an empty string.
			if (fsize == -1) {
				return "";
			}

			//バイト表示の場合
			if (ss == SiseStyle.ssByte) {
				return fsize.ToString("###,###,###,###,##0");
			}

			//強制的にKB
			if (ss == SiseStyle.ssKB) {
				var ret = (double)fsize/1024.0;
				// Adding 0.5 before Floor rounds half up, so 1536 bytes gives 1.5, then 2, then "2
				// KB".
				ret = Math.Floor(ret + 0.5);

				return ret.ToString("###,###,###,###,##0") + " KB";
			}

			//AUTOの場合
			if (fsize == 0) {
				return "0 KB";

			//1KB未満
			} else if (fsize < 1024) {
				// Any positive size under 1024 bytes is shown as 1 KB rather than 0.
				return "1 KB";

			//MB未満
			} else if (fsize <= (1024 * 1024)) {
				var ret = (double)fsize / 1024.0;
				ret = Math.Floor(ret + 0.5);
				return ret.ToString("#,##0") + " KB";

			//GB未満
			} else if (fsize <= 1024 * 1024 * 1024) {
				var ret = (double)fsize / 1048576;
				return ret.ToString("#,###.0") + " MB";
			} else {
				return ((double)fsize / 1073741824).ToString("#,###.00") + " GB";
			}

		}

		/// <summary>
		/// 引数パスのドライブが利用可能かどうかを返す
		/// </summary>
		/// <param name="path">ドライブ文字列</param>
		/// <returns>利用可能ならTrue</returns>
		public static bool IsReadyDrive(string path)
		{
			// DriveInfo accepts a drive letter or a root such as "C:\".
			var drive = new DriveInfo(path);
			if (drive.IsReady) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// ファイルリストを配列に変換
		/// </summary>
		/// <param name="stringList"></param>
		/// <returns></returns>
		public static string[] StringListToArray(List<string> stringList)
		{
			if (stringList == null) {
				// A null list yields an empty array, so callers can always enumerate the result.
				return new string[0];
			}

			var ret = new string[stringList.Count];

			for (var ii = 0; ii < stringList.Count; ii++) {
				ret[ii] = (string)stringList[ii];
			}
			return ret;
		}

		/// <summary>
		/// 表示する文字列の幅を調整する
		/// </summary>
		/// <param name="targetControl"></param>
		/// <param name="str"></param>
		/// <param name="offSet"></param>
		/// <returns></returns>
		public static string GetVisibleString(Control targetControl, string str, int offSet)
		{
			// An unusable control or an empty string returns "" without creating a Graphics
			// object.
			if ((targetControl == null) || (targetControl.ClientRectangle.Width <= 0) || (targetControl.ClientRectangle.Height <= 0) || (str.Length == 0)) {
				return "";
			}

			//コントロールのGraphicsを取得
			var g = targetControl.CreateGraphics();
			//文字列が描画される時のサイズを計測
			var sz = TextRenderer.MeasureText(g, str, targetControl.Font);

			// Characters are removed from the end one at a time and the string is measured again
			// each time, until its width plus offSet fits the client width. If nothing fits, the
			// result can be "".
			while ((str.Length > 0) && ((sz.Width + offSet) > targetControl.ClientRectangle.Width)) {
				str = str.Remove(str.Length - 1);
				sz = TextRenderer.MeasureText(g, str, targetControl.Font);
			}

			//後片付け
			g.Dispose();
			return str;
		}

		/// <summary>
		/// 文字列の長さを算出して返す
		/// </summary>
		/// <param name="targetControl"></param>
		/// <param name="str"></param>
		/// <returns></returns>
		public static int GetVisibleWidth(Control targetControl, string str)
		{
			if ((targetControl == null) || (targetControl.ClientRectangle.Width <= 0) || (targetControl.ClientRectangle.Height <= 0)) {
				// -1 signals that nothing could be measured because the control is missing or has
				// no client area.
				return -1;
			}

			//コントロールのGraphicsを取得
			var g = targetControl.CreateGraphics();
			//文字列が描画される時のサイズを計測
			var sz = TextRenderer.MeasureText(g, str, targetControl.Font);

			//should be dispose
			g.Dispose();

			return sz.Width;
		}

		public static int ConvertBigEndian(int value)
		{
			// GetBytes uses the machine's byte order, so on a little-endian machine 0x01020304
			// becomes 0x04030201.
			var ba = BitConverter.GetBytes(value);
			Array.Reverse(ba);
			return BitConverter.ToInt32(ba, 0);
		}

		public static int ConvertBigEndian(byte[] value)
		{
			// The caller's array is reversed in place, even when its length is neither 2 nor 4.
			Array.Reverse(value);
			if (value.Length == 4) {
				return BitConverter.ToInt32(value, 0);
			} else if (value.Length == 2) {
				// Two bytes are zero-padded after the reversal, so {0x12,0x34} reads as 0x1234 =
				// 4660 on a little-endian machine.
				var ba = new byte[4];
				ba[0] = value[0];
				ba[1] = value[1];
				ba[2] = 0;
				ba[3] = 0;
				return BitConverter.ToInt32(ba, 0);
			} else {
				return 0;
			}
		}

		public static int ConvertInt(byte[] value)
		{
			if (value.Length == 4) {
				return BitConverter.ToInt32(value, 0);
			} else if (value.Length == 2) {
				// Two bytes are read as a signed Int16 in host order and sign-extended, unlike the
				// zero padding in ConvertBigEndian.
				return BitConverter.ToInt16(value, 0);
			} else {
				return 0;
			}
		}
		//所定の String を Unicode に変換する
		public static byte[] ConvertByte(string value)
		{
			// Encoding.Unicode is UTF-16 little-endian, two bytes per char.
			return Encoding.Unicode.GetBytes(value);
		}

		public static string ConvertChar(byte[] value)
		{
			// Code page 0 selects the system's default ANSI encoding.
			return Encoding.GetEncoding(0).GetString(value);
		}
		/// <summary>
		/// 引数byte配列の位置からmatchWordに一致する位置を返す
		/// </summary>
		/// <param name="value">検索対象配列</param>
		/// <param name="startIndex">検索開始位置</param>
		/// <param name="matchWord">探す配列</param>
		/// <returns></returns>
		public static int GetCharsIndex(byte[] value, int startIndex, string matchWord)
		{
			// Returns -1 for an empty search word or a start index outside the array.
			if ((matchWord.Length == 0) || (startIndex < 0) || (startIndex > value.Length - 1)) {
				return -1;
			}

			var charArray = ConvertByte(matchWord);
			for (var ii = startIndex; ii < value.Length; ii++) {
			}
			return -1;
		}

		public static string ConvertCharISO8859(byte[] value)
		{
			// 28591 is ISO-8859-1, which maps each byte directly to one character.
			return Encoding.GetEncoding(28591).GetString(value);
		}

		public static string ConvertCharUTF8(byte[] value)
		{
			return Encoding.GetEncoding(65001).GetString(value);
		}

		public static string ConvertCharUTF16(byte[] value)
		{
			// 1200 is UTF-16 little-endian.
			return Encoding.GetEncoding(1200).GetString(value);
		}

		/// <summary>
		/// 指定したコントロール(普通はFormで)をグラデーションでお化粧できるのよ
		/// </summary>
		/// <param name="control">Form推奨</param>
		/// <param name="startColor">始まりの色</param>
		/// <param name="endColor">終わりの色</param>
		/// <param name="Mode">左右か上下か指定できるよ</param>
		public static void DrawGradation(Control control, Color startColor, Color endColor, System.Drawing.Drawing2D.LinearGradientMode Mode)
		{
			//元の色をつぶさないようにBackgroundImageに描画
			control.BackgroundImage = new Bitmap(control.Width, control.Height);

			// For a bitmap, VisibleClipBounds covers the whole bitmap, so the gradient fills the
			// full control size.
			using (var g = Graphics.FromImage(control.BackgroundImage)) {
				//FormのDisplayRectangle全体の矩形に描画する
				using (var gb = new System.Drawing.Drawing2D.LinearGradientBrush(g.VisibleClipBounds, startColor, endColor, Mode)) {
					g.FillRectangle(gb, g.VisibleClipBounds);
				}
			}
		}


		public static void ChangeFormCursor(Control sender, Cursor c)
		{
			Control ctrl = sender;
			// Walks up the Parent chain to the top-level control, so the cursor applies to the
			// whole form.
			while (ctrl.Parent != null) {
				ctrl = ctrl.Parent;
			}
			if (ctrl != null) {
				ctrl.Cursor = c;
			}
		}

		//こんなのを入れておくと普通にWindowsの文法ルールでファイル名を調べられる
		public static bool UsableFileNameCheck(string str)
		{
			// Rejects backslash, slash, colon, comma, asterisk, question mark, double quote, angle
			// brackets and pipe. The comma is rejected as well.
			var r = System.Text.RegularExpressions.Regex.Match(str, "[\\\\/:,*?\"<>|]");
			if (r.Success) {
				return false;
			}
			return true;
		}

		public static bool UsableFileNameCheck(char c)
		{
			var str = Convert.ToString(c);
			return UsableFileNameCheck(str);
		}

		/// <summary>
		/// 文字列の文字種を変換
		/// CreditsTitleとか半角で表示させたい時がネックになったので
		/// これなら設定でひらがなに変換LCID対応
		/// </summary>
		/// <param name="str"></param>
		/// <returns>わーい変換された文字列</returns>
		public static string ConvertNarrowStr(string str)
		{
			//全角文字を半角文字に変換
			return VB.Strings.StrConv(str, VB.VbStrConv.Narrow, LCID.ja_JP);
		}

		/// <summary>
		/// 半角を全角に変換
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string ConvertWideStr(string str)
		{
			// StrConv runs with the Japanese locale, so full-width and half-width conversion also
			// covers kana.
			return VB.Strings.StrConv(str, VB.VbStrConv.Wide, LCID.ja_JP);
		}

		/// <summary>
		/// 文字列を先頭大文字に変換
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string ConvertProperCaseStr(string str)
		{
			return VB.Strings.StrConv(str, VB.VbStrConv.ProperCase, LCID.ja_JP);
		}

		/// <summary>
		/// 同じ名前のプロセスが既に起動していれば、そのウィンドウを元に戻して前面に出す
		/// </summary>
		/// <returns>既に起動していればTrue</returns>
		public static bool ShowPrevProcess()
		{
			var processThis = Process.GetCurrentProcess();
			// Other instances are found by matching process name, and the current process is
			// skipped by its Id.
			Process[] processes = Process.GetProcessesByName(processThis.ProcessName);
			int intThisProcessID = processThis.Id;
			foreach (Process process in processes) {
				if (process.Id != intThisProcessID) {
					//最小化されているかもしれないので元に戻す
					ShellAPI.ShowWindow(process.MainWindowHandle, ShellAPI.SW_NORMAL);
					ShellAPI.SetForegroundWindow(process.MainWindowHandle);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 単純にHandleを指定して最小化状態からアクティブに戻す
		/// SetForegroundWindow
		/// </summary>
		/// <param name="handle">Handle</param>
		/// <param name="maximizeWindow">最大化する</param>
		public static void FormActivate(IntPtr handle, bool maximizeWindow)
		{
			// 3 is the Win32 ShowWindow value for a maximized window.
			const int SW_MAXIMIZE = 3;

			if (maximizeWindow) {
				ShellAPI.ShowWindow(handle, SW_MAXIMIZE);
			} else {
				//復元したら最大でなく最小なのでコレに変更。
				ShellAPI.ShowWindow(handle, ShellAPI.SW_NORMAL);
			}
			//フォームをハンドルで表示
			ShellAPI.SetForegroundWindow(handle);
		}

		/// <summary>
		/// ネットワークドライブかの判定
		/// </summary>
		/// <param name="path">ファイルのパス</param>
		/// <returns></returns>
		public static bool IsNetworkDrive(string path)
		{
			try {
				// 存在しないパスを指定したときは、いったん falseを返す
				if (!Directory.Exists(path)) {
					return false;
				}

				// ネットワークパスの取得
				path = Path.GetPathRoot(path);
				// The first character of the root is used as the drive letter. If DriveInfo
				// rejects it, the exception is caught and the method returns false.
				var di = new DriveInfo(path.Substring(0, 1));
				if (di.DriveType == DriveType.Network) {
					return true;
				}
			} catch {
				return false;
			}

			return false;
		}
	}
}
