using alroNex.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace alroNex.Views
{
    /// <summary>
    /// The menu MasterPage lists: one entry per MenuItemType.
    /// </summary>
    public class MasterViewModel : ViewModels.BaseViewModel
    {
        public ObservableCollection<HomeMenuItem> MenuItems { get; } = new ObservableCollection<HomeMenuItem>(
            Enum.GetValues(typeof(MenuItemType)).Cast<MenuItemType>().Select(t => new HomeMenuItem { Id = t, Title = t.ToString() }));
    }
}
