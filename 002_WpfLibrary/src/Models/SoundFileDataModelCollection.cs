namespace WpfLibrary.Models
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// SoundFileDataModelクラスの複数モデルを束ねる、ObservableCollection<T>モデルを継承した（データバインド用の）モデルです。
    /// </summary>
    public class SoundFileDataModelCollection : ObservableCollection<SoundFileDataModel>
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public SoundFileDataModelCollection()
        {
        }
    }
}
