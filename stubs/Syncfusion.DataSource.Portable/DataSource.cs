// Stand-in for Syncfusion.DataSource.Portable (not the real library): the sort settings a list view applies to its items.
using System.Collections.ObjectModel;

namespace Syncfusion.DataSource
{
    public enum ListSortDirection
    {
        Ascending,
        Descending
    }

    public class SortDescriptor
    {
        public string PropertyName { get; set; }
        public ListSortDirection Direction { get; set; }
    }

    public class DataSource
    {
        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new ObservableCollection<SortDescriptor>();
    }
}
