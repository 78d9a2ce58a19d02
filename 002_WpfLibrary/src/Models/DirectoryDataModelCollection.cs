/*
 * An observable collection of directory nodes, bound as each node's child list.
 */
namespace WpfLibrary.Models
{
    using System.Collections.ObjectModel;

    public class DirectoryDataModelCollection : ObservableCollection<DirectoryDataModel>
    {
    }
}
