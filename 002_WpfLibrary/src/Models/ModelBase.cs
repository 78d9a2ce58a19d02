/*
 * Raises PropertyChanged with a given property name for subclasses whose setters call
 * OnPropertyChanged.
 */
namespace WpfLibrary.Models
{
    using System.ComponentModel;

    /// <summary>
    /// データモデルの基底クラスです。プロパティの変更をバインディングに通知します。
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// プロパティ変更イベントです。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティの変更を通知します。
        /// </summary>
        /// <param name="propertyName">プロパティ名です。</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Reading the delegate into a local once means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
