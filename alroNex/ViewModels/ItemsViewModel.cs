/*
 * Declares an Items collection and a LoadItemsCommand for a list view; the constructor assigns
 * neither, so both start null, and ExecuteLoadItemsCommand does nothing.
 */
using alroNex.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        public ObservableCollection<Item> Items { get; set; }
        public Command LoadItemsCommand { get; set; }

        public ItemsViewModel()
        {           
        }

        async Task ExecuteLoadItemsCommand()
        {            
        }
    }
}
