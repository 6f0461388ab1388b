namespace alroNex.Views
{
	using System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Threading.Tasks;
	using global::Xamarin.Forms;
	using global::Firebase.Auth;
	using global::Syncfusion.XForms.Buttons;
	using global::Xamarin.Essentials;
	using global::System.CodeDom;
	using global::ZXing.Common;
	using global::ZXing.Net.Mobile.Forms;
	
	public partial class HeroPg : global::Xamarin.Forms.ContentPage
	{
		
		private void __InitComponentRuntime()
		{
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::alroNex.Views.HeroPg));
			btnProfile = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnProfile");
			btpProios = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btpProios");
			gridBackgroud = this.FindByName<global::Xamarin.Forms.Grid>("gridBackgroud");
			addressStack = this.FindByName<global::Xamarin.Forms.StackLayout>("addressStack");
			busyindicator = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("busyindicator");
			btnTW = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnTW");
			popupbarcode = this.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>("popupbarcode");
			barcodelayout = this.FindByName<global::Xamarin.Forms.StackLayout>("barcodelayout");
			barcodeData = this.FindByName<global::Xamarin.Forms.Button>("barcodeData");
			popupbarcodesf = this.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>("popupbarcodesf");
			barcodelayoutsf = this.FindByName<global::Xamarin.Forms.StackLayout>("barcodelayoutsf");
			barcodeDatasf = this.FindByName<global::Xamarin.Forms.Button>("barcodeDatasf");
			popupitemprice = this.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>("popupitemprice");
			popitemprice = this.FindByName<global::Xamarin.Forms.StackLayout>("popitemprice");
			myitemprice = this.FindByName<global::Xamarin.Forms.Button>("myitemprice");
			popupsocial = this.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>("popupsocial");
			popsocialm = this.FindByName<global::Xamarin.Forms.StackLayout>("popsocialm");
			socialm = this.FindByName<global::Xamarin.Forms.Button>("socialm");
			popupsError = this.FindByName<global::Syncfusion.XForms.PopupLayout.SfPopupLayout>("popupsError");
			poppopupsErroritem = this.FindByName<global::Xamarin.Forms.StackLayout>("poppopupsErroritem");
			popupsErroritem = this.FindByName<global::Xamarin.Forms.Button>("popupsErroritem");
			bannerStack = this.FindByName<global::Syncfusion.XForms.Border.SfBorder>("bannerStack");
			heroStack = this.FindByName<global::Syncfusion.XForms.Border.SfBorder>("heroStack");
			socialStack = this.FindByName<global::Xamarin.Forms.StackLayout>("socialStack");
			btnShop = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnShop");
			btnemail = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnemail");
			GetProductPrice = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("GetProductPrice");
			btnFB = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnFB");
			btnIG = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnIG");
			btnTiktok = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnTiktok");
			btnYT = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnYT");
			btnTWw = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnTWw");
			btnPhone = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnPhone");
			cardkeyPanel = this.FindByName<global::Syncfusion.XForms.Border.SfBorder>("cardkeyPanel");
			barcodeimg = this.FindByName<global::Xamarin.Forms.Image>("barcodeimg");
			downloadedImage = this.FindByName<global::Xamarin.Forms.Image>("downloadedImage");
			progressPanel = this.FindByName<global::Xamarin.Forms.StackLayout>("progressPanel");
			stepProgress = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfStepProgressBar>("stepProgress");
			custbarcodeStack = this.FindByName<global::Xamarin.Forms.StackLayout>("custbarcodeStack");
			btnCustkey = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("btnCustkey");
			nameStack = this.FindByName<global::Xamarin.Forms.StackLayout>("nameStack");
			pointStack = this.FindByName<global::Xamarin.Forms.StackLayout>("pointStack");
			TgoStack = this.FindByName<global::Syncfusion.XForms.Border.SfBorder>("TgoStack");
			priceCheckStack = this.FindByName<global::Xamarin.Forms.StackLayout>("priceCheckStack");
		}
		
		private async void ScanItemSafely()
		{
			try
			{
				ScanItem();
			}
			catch (Exception)
			{
				_ = DisplayAlert("Message", "Error. Try again", "OK");
			}
		}
		
		private DataTemplate CreateBarcodeTemplate()
		{
			return new DataTemplate(() =>
			{
				var barcodeView = new ZXingBarcodeImageView
				{
					Margin = new Thickness(5),
					BarcodeFormat = global::ZXing.BarcodeFormat.UPC_A,
					IsVisible = true,
					HeightRequest = 500,
					WidthRequest = 600,
					BarcodeOptions = new EncodingOptions { Width = 600, Height = 500 }
				};
				barcodeView.SetBinding(ZXingBarcodeImageView.BarcodeValueProperty, "myBarcodeFormat");
				
				var innerStack = new StackLayout
				{
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				innerStack.Children.Add(barcodeView);
				
				var outerStack = new StackLayout
				{
					HeightRequest = 500,
					WidthRequest = 600
				};
				outerStack.Children.Add(innerStack);
				return outerStack;
			});
		}
		
		private DataTemplate CreateBarcodeSfTemplate()
		{
			return new DataTemplate(() =>
			{
				var barcode = new global::Syncfusion.SfBarcode.XForms.SfBarcode
				{
					Symbology = global::Syncfusion.SfBarcode.XForms.BarcodeSymbolType.UpcBarcode,
					DarkBarColor = Color.Black,
					HeightRequest = 500,
					WidthRequest = 600
				};
				barcode.SetBinding(global::Syncfusion.SfBarcode.XForms.SfBarcode.TextProperty, "myBarcodeFormat");
				
				var innerStack = new StackLayout
				{
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				innerStack.Children.Add(barcode);
				
				var outerStack = new StackLayout
				{
					HeightRequest = 500,
					WidthRequest = 600
				};
				outerStack.Children.Add(innerStack);
				return outerStack;
			});
		}
	}
}
