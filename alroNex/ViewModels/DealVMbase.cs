namespace alroNex.ViewModels
{
    /// <summary>
    /// Deals screen state: the store, customer and banner offers all come from CustomerBase.
    /// </summary>
    public class DealVMbase : CustomerBase
    {
    }
}
