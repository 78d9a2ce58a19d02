namespace WpfLibrary.Models
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// ファイルデータモデルのコレクションです。
    /// </summary>
    public class FileDataModelCollection : ObservableCollection<FileDataModel>
    {
    }
}
