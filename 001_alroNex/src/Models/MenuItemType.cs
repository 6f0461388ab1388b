namespace alroNex.Models
{
    public enum MenuItemType
    {
        /// <summary>
        /// Member order sets the numeric values, so reordering changes any stored or compared
        /// value.
        /// </summary>
        Hero,
        Profile,
        About
    }
}
