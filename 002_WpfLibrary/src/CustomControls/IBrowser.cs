using System.Collections.Generic;

namespace WpfLibrary.CustomControls
{
    /// <summary>
    /// Common contract for file-browser views, so commands can act on whichever view is active.
    /// </summary>
    public interface IBrowser
    {
        /// <summary>
        /// 現在選択されているファイル名を取得します
        /// </summary>
        string GetSelectedFile();

        /// <summary>
        /// 複数選択されているファイル名を取得します
        /// </summary>
        List<string> GetSelectedFiles();

        /// <summary>
        /// フォーカスが合っているアイテムのファイル名を取得します
        /// </summary>
        string GetFocusedFile();

        /// <summary>
        /// サムネイルビューにフォーカスがあるかどうかを取得します
        /// </summary>
        bool GetHasFocus();

        /// <summary>
        /// Moves keyboard focus to the view.
        /// </summary>
        void SetFocus();

        /// <summary>
        /// ファイルを開きます
        /// </summary>
        void Open();

        /// <summary>
        /// 指定した実行ファイルでファイルを開きます
        /// </summary>
        void Open(string exeName);

        /// <summary>
        /// ファイルのある場所を開く
        /// </summary>
        void ShowInExplorer();

        /// <summary>
        /// 新しいファイルの作成
        /// </summary>
        void CreateFile(string newName);

        /// <summary>
        /// フォルダ作成
        /// </summary>
        void CreateDirectory(string newName);

        /// <summary>
        /// Renames the current item to the given name.
        /// </summary>
        void Rename(string newName);

        /// <summary>
        /// Shows the file property dialog.
        /// </summary>
        void ShowProperty();

        /// <summary>
        /// Copies the selected files to the clipboard.
        /// </summary>
        void CopyToClipboard();

        /// <summary>
        /// Copies the paths of the selected files as text.
        /// </summary>
        void CopyPathToClipboard();

        /// <summary>
        /// Pastes clipboard files here as copies.
        /// </summary>
        void PasteFromClipboard();

        /// <summary>
        /// Moves clipboard files here.
        /// </summary>
        void MoveFromClipboard();

        /// <summary>
        /// Deletes the selected files.
        /// </summary>
        void Delete();

        // すべて選択
        void SelectAll();

        // 選択反転
        void InvertSelection();

        // 拡張子を指定して選択
        void SelectExtention(List<string> extentions);


        // 更新
        void Update();
    }
}
