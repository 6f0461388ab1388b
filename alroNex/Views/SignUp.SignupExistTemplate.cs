/*
 * Builds, in code, the view tree for a sign-up state where the profile already exists. The tree is
 * a fixed-height stack holding a scrollable column with a title, an explanatory message, a
 * four-character numeric code entry, a VERIFY button and a hidden PROCEED button. The code entry
 * is bound two-way to ValidationCode on whatever binding context the tree inherits. Both buttons
 * forward clicks to handlers on root and are registered in a name scope attached to the returned
 * layout.
 */
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace alroNex.Views
{
	public partial class SignUp : ContentPage
	{
		private sealed partial class SignupExistTemplate
		{
			/// <summary>
			/// Each call builds a new tree with its own name scope and returns the outer
			/// StackLayout typed as object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var rootLayout = new StackLayout
				{
					HeightRequest = 400d
				};

				INameScope nameScope = new NameScope();
				// Attaching the scope to the root lets the two buttons registered below be looked
				// up by name within this tree only.
				NameScope.SetNameScope(rootLayout, nameScope);

				var contentLayout = new StackLayout
				{
					Margin = new Thickness(20d, 30d, 20d, 20d)
				};

				var titleLabel = new Label
				{
					Text = "alroNex Rewards",
					HorizontalOptions = LayoutOptions.Center,
					FontSize = 18d,
					FontAttributes = FontAttributes.Bold,
					TextColor = Color.Black,
					FontFamily = "RobotoB"
				};
				contentLayout.Children.Add(titleLabel);

				var verifyLayout = new StackLayout
				{
					Margin = new Thickness(0d, 10d, 0d, 0d)
				};

				var messageLabel = new Label
				{
					Text = "Your profile exists. Please check your email for a verification code to confirm your email address.",
					HorizontalTextAlignment = TextAlignment.Center,
					TextColor = Color.Black,
					FontSize = 16d,
					FontFamily = "Roboto"
				};
				verifyLayout.Children.Add(messageLabel);

				var codeLayout = new StackLayout
				{
					HorizontalOptions = LayoutOptions.Center
				};

				var codeEntry = new Entry
				{
					WidthRequest = 100d,
					HorizontalTextAlignment = TextAlignment.Center,
					MaxLength = 4,
					FontSize = 26d,
					Keyboard = Keyboard.Numeric,
					BackgroundColor = Color.White,
					TextColor = Color.Black,
					FontFamily = "Roboto"
				};
				// The binding has no source, so it resolves against the inherited BindingContext,
				// and TwoWay pushes typed digits back into ValidationCode.
				codeEntry.SetBinding(Entry.TextProperty, new Binding("ValidationCode", BindingMode.TwoWay));
				codeLayout.Children.Add(codeEntry);

				var codeLabel = new Label
				{
					Text = "ENTER CODE",
					FontSize = 16d,
					HorizontalOptions = LayoutOptions.Center,
					Margin = new Thickness(0d, -5d, 0d, 0d),
					TextColor = Color.Black,
					FontFamily = "Roboto"
				};
				codeLayout.Children.Add(codeLabel);
				verifyLayout.Children.Add(codeLayout);

				var btnValidatePhone = new SfButton
				{
					CornerRadius = new Thickness(5d),
					Margin = new Thickness(0d, 5d, 0d, 0d),
					TextColor = Color.White,
					Text = "VERIFY",
					WidthRequest = 100d,
					FontSize = 16d,
					HorizontalOptions = LayoutOptions.Center,
					FontFamily = "Roboto"
				};
				btnValidatePhone.Clicked += root.btnValidatePhone_Clicked;
				var verifyGradient = new SfLinearGradientBrush();
				// Both stops share one colour at offsets 0 and 1, so the gradient renders as a
				// flat fill.
				verifyGradient.GradientStops.Add(new SfGradientStop { Color = Color.FromHex("#003E7E"), Offset = 0d });
				verifyGradient.GradientStops.Add(new SfGradientStop { Color = Color.FromHex("#003E7E"), Offset = 1d });
				btnValidatePhone.BackgroundGradient = verifyGradient;
				nameScope.RegisterName("btnValidatePhone", btnValidatePhone);
				// StyleId is filled with the registered name only when nothing has set it already.
				if (btnValidatePhone.StyleId == null) btnValidatePhone.StyleId = "btnValidatePhone";
				verifyLayout.Children.Add(btnValidatePhone);

				var btnproceed = new SfButton
				{
					Margin = new Thickness(0d, 20d, 0d, 0d),
					Text = "PROCEED",
					IsVisible = false,
					TextColor = Color.White,
					HorizontalOptions = LayoutOptions.Center,
					FontSize = 14d,
					WidthRequest = 100d,
					CornerRadius = new Thickness(20d),
					FontFamily = "Roboto"
				};
				btnproceed.Clicked += root.btnproceed_Clicked;
				var proceedGradient = new SfLinearGradientBrush();
				proceedGradient.GradientStops.Add(new SfGradientStop { Color = Color.FromHex("#003E7E"), Offset = 0d });
				proceedGradient.GradientStops.Add(new SfGradientStop { Color = Color.FromHex("#003E7E"), Offset = 1d });
				btnproceed.BackgroundGradient = proceedGradient;
				nameScope.RegisterName("btnproceed", btnproceed);
				if (btnproceed.StyleId == null) btnproceed.StyleId = "btnproceed";
				verifyLayout.Children.Add(btnproceed);

				contentLayout.Children.Add(verifyLayout);

				// The scroll view lets the content scroll when it is taller than the 400-unit
				// root.
				var scrollView = new ScrollView
				{
					Content = contentLayout
				};
				rootLayout.Children.Add(scrollView);
				return rootLayout;
			}
		}
	}
}
