/*
 * Both handlers take the ShoppingListViewModel from BindingContext and save its
 * SelectedShopListNew only when that list has a nickname and items: the button calls SaveShopList,
 * while finishing the editor awaits SaveShopListQuiet.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using alroNex.ViewModels;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopListMain
    {
        public ShopListMain()
        {
            InitializeComponent();

        }

        public void btnsavelist_Clicked(object sender, EventArgs e)
        {


            ShoppingListViewModel vm = BindingContext as ShoppingListViewModel;

            if (vm == null)
            {
                return;
            }

            // Only null is rejected here, so an empty nickname or an empty item collection still
            // gets saved.
            if (vm.SelectedShopListNew.ListNickName == null || vm.SelectedShopListNew.Items == null)
            {
                return;
            }

            vm.SaveShopList();
        }

        /// <summary>
        /// The handler is async void because the event expects a void handler.
        /// </summary>
        private async void Editor_Completed(object sender, EventArgs e)
        {
            ShoppingListViewModel vm = BindingContext as ShoppingListViewModel;

            if (vm == null)
            {
                return;
            }

            if (vm.SelectedShopListNew.ListNickName == null || vm.SelectedShopListNew.Items == null)
            {
                return;
            }

            await vm.SaveShopListQuiet();
        }
    }
}
