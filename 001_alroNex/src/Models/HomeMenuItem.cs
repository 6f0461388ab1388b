namespace alroNex.Models
{
    /// <summary>
    /// The order of the members fixes their integer values, so reordering changes any persisted or
    /// compared ids.
    /// </summary>
    public enum MenuItemType
    {
        Browse,
        MyCard,
        About
    }
    /// <summary>
    /// Entry in the app's home menu.
    /// </summary>
    public class HomeMenuItem
    {
        public MenuItemType Id { get; set; }

        public string Title { get; set; }
    }
}
