// What a generated AboutPage.xaml.g.cs would hold (there is no AboutPage.xaml): the named fields that
// InitializeComponent (AboutPage.cs) assigns, and the template loaders it and AboutPage.StoreDetailsTemplate.cs create.
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;

namespace alroNex.Views
{
    public partial class AboutPage
    {
        private CollectionView CollectionvwStore;
        private Span txtversion;
        private SfButton btnTermsabout;
        private SfPopupLayout TermsPopupAbout;
        private StackLayout Termlayoutabout;
        private Xamarin.Forms.Button termabout;
        private SfPopupLayout PopupstoreDetails;
        private StackLayout layoutopening;
        private Xamarin.Forms.Button openingstores;

        private class TemplateLoader
        {
            internal object[] parentValues;
            internal AboutPage root;
        }

        // store card
        private sealed class LocationItemTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => root.CreateLocationItem();
        }

        // terms text
        private sealed class TermsTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => root.LoadTermsTemplate();
        }

        // store details popup (AboutPage.StoreDetailsTemplate.cs)
        private sealed partial class StoreDetailsTemplate : TemplateLoader
        {
        }

        // store hours rows
        private sealed class StoreHoursTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => new Templates.OpeningHoursTemplate().LoadDataTemplate();
        }

        // pharmacy hours rows
        private sealed class PharmacyHoursTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => new Templates.AlternateOpeningHoursTemplate().LoadDataTemplate();
        }
    }
}
