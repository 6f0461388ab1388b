/*
 * Menu entry pairing a title with a MenuItemType, whose values run from Browse=0 to About=4.
 */
namespace alroNex.Models
{
    public enum MenuItemType
    {
        Browse,
        MyCard,
        Hero,
        Profile,
        About
    }
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
