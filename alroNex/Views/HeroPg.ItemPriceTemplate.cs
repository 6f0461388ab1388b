using alroNex.ViewModels;
using System;
using System.Diagnostics;
using Syncfusion.XForms.ProgressBar;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace alroNex.Views
{
    public partial class HeroPg : ContentPage
    {
        dynamic holdSender;
        ContentView contentViewClass;
        StackLayout[] hold_ctrls;

        bool isCardsOpen;
        bool isColBuilt;
        bool isAnimationDone;

#if false // another app's view model (HeroPgViewModel) and a second constructor; the page's own is in HeroPg.xaml.cs
        HeroPgViewModel vm;
        public HeroPg()
        {
            InitializeComponent();

            System.Diagnostics.Debug.WriteLine("Building HeroPg");
        }
#endif

        /// <summary>
        /// Builds the price card in code; every binding path reads from the binding context, mostly
        /// under ItemPrice2.
        /// </summary>
        private sealed class ItemPriceTemplate
        {
            internal object LoadDataTemplate()
            {
                // The root has a fixed size of 300 by 420, so the card keeps that size whatever is
                // bound into it.
                var root = new StackLayout { HeightRequest = 420, WidthRequest = 300 };

                var content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(3)
                };

                var tagPanel = new StackLayout { HorizontalOptions = LayoutOptions.Center };
                tagPanel.Children.Add(new Image { Source = "tag.png", HeightRequest = 80, WidthRequest = 80 });
                content.Children.Add(tagPanel);

                var itemPanel = new StackLayout { HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(5) };

                var itemName = new Label
                {
                    FontSize = 24,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold
                };
                itemName.SetBinding(Label.TextProperty, "ItemPrice2.ItemName");
                itemPanel.Children.Add(itemName);

                var pricePanel = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(0, 20, 0, 0)
                };

                var price = new Label { FontSize = 26, TextColor = Color.Black, Margin = new Thickness(5, 0, 0, 0) };
                // The "{0:c}" format shows the price as currency in the current culture, so
                // ActivePrice 2.5 reads as $2.50 under a US culture.
                price.SetBinding(Label.TextProperty, new Binding("ItemPrice2.ActivePrice", stringFormat: "{0:c}"));
                pricePanel.Children.Add(price);

                pricePanel.Children.Add(new Label { Text = "/", FontSize = 26, TextColor = Color.Black });

                var quantity = new Label { FontSize = 26, TextColor = Color.Black };
                quantity.SetBinding(Label.TextProperty, "ItemPrice2.ActiveQty");
                pricePanel.Children.Add(quantity);

                itemPanel.Children.Add(pricePanel);

                var levelPanel = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Horizontal
                };

                var priceLevel = new Label { FontSize = 18, TextColor = Color.Gray };
                priceLevel.SetBinding(Label.TextProperty, "ItemPrice2.PriceLvl");
                // SALE and TPR both turn the level red and REG turns it black; any other level
                // keeps the gray set on the label.
                priceLevel.Triggers.Add(CreateTrigger("ItemPrice2.PriceLvl", "SALE", Label.TextColorProperty, Color.Red));
                priceLevel.Triggers.Add(CreateTrigger("ItemPrice2.PriceLvl", "TPR", Label.TextColorProperty, Color.Red));
                priceLevel.Triggers.Add(CreateTrigger("ItemPrice2.PriceLvl", "REG", Label.TextColorProperty, Color.Black));
                levelPanel.Children.Add(priceLevel);

                itemPanel.Children.Add(levelPanel);
                content.Children.Add(itemPanel);

                var attrStack = new Grid { HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(5) };
                attrStack.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
                attrStack.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
                attrStack.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
                attrStack.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(16, GridUnitType.Star) });
                // Four equal 16-star columns hold the flags and a wider 36-star column stays
                // empty, so with 300 wide the flag columns get about 48 each and the spare column
                // about 108.
                attrStack.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(36, GridUnitType.Star) });
                attrStack.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

                attrStack.Children.Add(CreateFlagLabel("SC", 14, 0, "ItemPrice2.IS_SCALABLE"));
                attrStack.Children.Add(CreateFlagLabel("FS", 14, 1, "ItemPrice2.IsFoodStamp"));
                attrStack.Children.Add(CreateFlagLabel("WIC", 14, 2, "ItemPrice2.IsWIC"));
                // TAX1 is set in a smaller font than the other flags, likely so its longer text
                // fits a 16-star column.
                attrStack.Children.Add(CreateFlagLabel("TAX1", 12, 3, "ItemPrice2.IsTaxable"));
                content.Children.Add(attrStack);

                var notePanel = new StackLayout
                {
                    Margin = new Thickness(5, 15, 0, 5),
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                notePanel.Children.Add(new Label
                {
                    Text = "**Note: Prices may be subject to changes, if you have questions contact a store representative.",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    LineBreakMode = LineBreakMode.WordWrap,
                    TextColor = Color.Gray
                });
                content.Children.Add(notePanel);

                var busyindicator = new SfLinearProgressBar
                {
                    IsIndeterminate = true,
                    TrackColor = Color.FromHex("#33FFBE06"),
                    ProgressColor = Color.FromHex("#FFFFBE06"),
                    Progress = 25,
                    SecondaryProgress = 75
                };
                // The bar shows only while ProgBarItemPrice is true; with IsIndeterminate set,
                // Progress and SecondaryProgress only shape the bar and do not report a real
                // amount.
                busyindicator.SetBinding(VisualElement.IsVisibleProperty, "ProgBarItemPrice");
                content.Children.Add(busyindicator);

                root.Children.Add(content);

                // The name scope lets code holding the root find pricePanel, attrStack and
                // busyindicator by name; each StyleId repeats the same name so the view can also
                // be matched by StyleId.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(root, nameScope);
                nameScope.RegisterName("pricePanel", pricePanel);
                pricePanel.StyleId = "pricePanel";
                nameScope.RegisterName("attrStack", attrStack);
                attrStack.StyleId = "attrStack";
                nameScope.RegisterName("busyindicator", busyindicator);
                busyindicator.StyleId = "busyindicator";

                return root;
            }

            /// <summary>
            /// Makes a green flag label in the given grid column, shown or hidden by the value at
            /// flagPath.
            /// </summary>
            static Label CreateFlagLabel(string text, double fontSize, int column, string flagPath)
            {
                var label = new Label
                {
                    Text = text,
                    FontSize = fontSize,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Green,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetColumn(label, column);
                // A trigger applies only while the bound value equals "1" or "0"; any other value
                // leaves the label at its default, which is visible.
                label.Triggers.Add(CreateTrigger(flagPath, "1", VisualElement.IsVisibleProperty, true));
                label.Triggers.Add(CreateTrigger(flagPath, "0", VisualElement.IsVisibleProperty, false));
                return label;
            }

            /// <summary>
            /// Builds a Label data trigger that sets property to setterValue while the value at
            /// path equals value.
            /// </summary>
            static DataTrigger CreateTrigger(string path, object value, BindableProperty property, object setterValue)
            {
                var trigger = new DataTrigger(typeof(Label)) { Binding = new Binding(path), Value = value };
                trigger.Setters.Add(new Setter { Property = property, Value = setterValue });
                return trigger;
            }
        }
    }
}
