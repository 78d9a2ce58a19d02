/*
 * Keeps only one copy of the program running. At startup it looks for another process with the
 * same name. If it finds one, it brings that process's main window forward through two User32
 * calls and shuts this copy down before any window is created. Otherwise it creates and shows the
 * main window itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace SoundBrowser
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        // ウィンドウを表示するAPIをインポート
        [DllImport("User32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);
        // アクティブにするAPIをインポート
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 複数の起動をさせない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            System.Diagnostics.Process cur = System.Diagnostics.Process.GetCurrentProcess();
            // The match key is the process name, not the executable path, so any process that
            // shares the name counts as an already running copy.
            System.Diagnostics.Process[] proc =
                System.Diagnostics.Process.GetProcessesByName(cur.ProcessName);
            
            // すでに同じプロセス名のものが立ち上がっているかどうかを検索
            foreach (System.Diagnostics.Process p in proc)
            {
                // 自分自身のプロセスIDは除外する
                if (p.Id != cur.Id)
                {
                    // プロセスのメインウィンドウハンドルを取得
                    var hWnd = p.MainWindowHandle;

                    // 元のウィンドウの表示状態を復元し、アクティブにする
                    ShowWindow(hWnd, 1);
                    // Restoring and then foregrounding the other process's main window handle lets
                    // the user land in the copy that is already open.
                    SetForegroundWindow(hWnd);

                    // 新しいウィンドウを閉じる
                    this.Shutdown();
                    // Returning here stops the loop at the first other process found and skips
                    // creating MainWindow, so the copy that is shutting down shows no window.
                    return;
                }
            }
            
            // 新規でﾒｲﾝｳｨﾝﾄﾞｳを作成し開始
            var main = new MainWindow();
            // This point is reached only when no other process with this name was found.
            main.Show();
        }
    }
}
