/*
 * Holds one Item for a detail view; Title is the item's Text, or null without an item.
 */
using alroNex.Models;

namespace alroNex.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        public Item Item { get; set; }
        public ItemDetailViewModel(Item item = null)
        {
            Title = item?.Text;
            Item = item;
        }
    }
}
