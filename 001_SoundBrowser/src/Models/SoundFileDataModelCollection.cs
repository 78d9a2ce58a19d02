/*
 * An observable list of SoundFileDataModel items that adds nothing to ObservableCollection beyond
 * its own type name.
 */
using System.Collections.ObjectModel;

namespace SoundBrowser.Models
{
    public class SoundFileDataModelCollection : ObservableCollection<SoundFileDataModel>
    {
        public SoundFileDataModelCollection()
            : base()
        {

        }
    }
}
