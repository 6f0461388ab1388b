/*
 * Boolean flags only; the sign-up view model passes an instance to SerializeJsonStore.
 */
namespace alroNex.Models
{
    public class StoreSett
    {
        public bool ContactInfo { get; set; }
        public bool NameLastname { get; set; }
        public bool Email { get; set; }
        public bool Birthday { get; set; }
        public bool StoreStamp { get; set; }
    }
}
