/*
 * Empty base class for view models, adding nothing to ObservableObject.
 */
using TriMobile.Common;

namespace TriMobile.ViewModels
{
    public class ViewModelBase : ObservableObject
    {
        public ViewModelBase()
        {
        }
    }
}
