// What the page built in ShopListMain.Layout.cs expects besides itself: the template loaders of its list rows
// (ShopListMain.ShopListItem.cs/.ShopListCell.cs) and popups; the popups' content is ShopListNewView.xaml (new
// list) and ShopListCheckView.xaml (checklist, its rows the check boxes of ShopListMain.ShopItemTemplate.cs),
// whose handlers are the page's.
using System;
using Xamarin.Forms;

namespace alroNex.Views
{
    public partial class ShopListMain
    {
        private class TemplateLoader
        {
            internal ShopListMain root;
        }

        private sealed class ShopListItemTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => root.CreateShopListItem();
        }

        private sealed class ShopListCellTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => root.CreateShopListItemTemplate().CreateContent();
        }

        private sealed class NewListPopupTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => new ShopListNewView(root);
        }

        private sealed class CheckListPopupTemplate : TemplateLoader
        {
            internal object LoadDataTemplate() => new ShopListCheckView(root, root.CreateShopItemTemplate());
        }
    }

    public partial class ShopListNewView : ContentView
    {
        readonly ShopListMain root;

        public ShopListNewView(ShopListMain root)
        {
            this.root = root;
            InitializeComponent();
        }

        void Editor_Completed(object sender, EventArgs e) => root.Editor_Completed(sender, e);

        void btnsavelist_Clicked(object sender, EventArgs e) => root.btnsavelist_Clicked(sender, e);
    }

    public partial class ShopListCheckView : ContentView
    {
        readonly ShopListMain root;

        public ShopListCheckView(ShopListMain root, DataTemplate rows)
        {
            this.root = root;
            InitializeComponent();
            BindableLayout.SetItemTemplate(checkItems, rows);
        }

        void btnDelOrder_Clicked(object sender, EventArgs e) => root.btnDelOrder_Clicked(sender, e);
    }
}
