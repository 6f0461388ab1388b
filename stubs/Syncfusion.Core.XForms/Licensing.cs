// Stand-in for Syncfusion.Core.XForms (not the real library): the licensing namespace that a using names; no licence check here.
namespace Syncfusion.Licensing
{
    internal static class LicensingNamespace
    {
    }
}
