/*
 * Page that binds to a DealVM and re-runs its store-data command each time it appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using alroNex.ViewModels;

namespace alroNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealsPg : ContentPage
    {

        DealVM viewModel;
		private bool updateflag;
		
		
		public DealsPg()
        {
            InitializeComponent();
            // One instance serves as both field and BindingContext, so data loaded through the
            // field reaches the bindings.
            BindingContext = viewModel = new DealVM();
            
        }
      

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not just the first.
            viewModel.GetStoreDataCommand.Execute(null);
            updateflag = true;
        }



    }
}
