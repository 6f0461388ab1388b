/*
 * Holds an item as three strings: an id, text and a description.
 */
namespace alroNex.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
