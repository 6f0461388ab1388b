// Stand-in for Syncfusion.SfPopupLayout.XForms (not the real library): when opened, builds the popup's header, content and footer views and announces them to the console screen.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public enum OverlayMode
    {
        Transparent,
        Blur
    }

    // The settings and templates of the popup; it takes the BindingContext of its SfPopupLayout.
    public class PopupView : View
    {
        public static readonly BindableProperty ShowHeaderProperty = Create(nameof(ShowHeader), typeof(bool), true);
        public static readonly BindableProperty ShowFooterProperty = Create(nameof(ShowFooter), typeof(bool), true);
        public static readonly BindableProperty ShowCloseButtonProperty = Create(nameof(ShowCloseButton), typeof(bool), false);
        public static readonly BindableProperty HeaderTitleProperty = Create(nameof(HeaderTitle), typeof(string), null);
        public static readonly BindableProperty ContentTemplateProperty = Create(nameof(ContentTemplate), typeof(DataTemplate), null);
        public static readonly BindableProperty AcceptButtonTextProperty = Create(nameof(AcceptButtonText), typeof(string), null);
        public static readonly BindableProperty AcceptCommandProperty = Create(nameof(AcceptCommand), typeof(ICommand), null);

        public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty); set => SetValue(ShowHeaderProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public bool ShowCloseButton { get => (bool)GetValue(ShowCloseButtonProperty); set => SetValue(ShowCloseButtonProperty, value); }
        public string HeaderTitle { get => (string)GetValue(HeaderTitleProperty); set => SetValue(HeaderTitleProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
        public string AcceptButtonText { get => (string)GetValue(AcceptButtonTextProperty); set => SetValue(AcceptButtonTextProperty, value); }
        public ICommand AcceptCommand { get => (ICommand)GetValue(AcceptCommandProperty); set => SetValue(AcceptCommandProperty, value); }

        static BindableProperty Create(string name, Type type, object value)
        {
            return BindableProperty.Create(name, type, typeof(PopupView), value);
        }
    }

    // Content is the page part the layout wraps; the popup itself is shown apart from it while IsOpen.
    public class SfPopupLayout : ContentView
    {
        public static readonly BindableProperty PopupViewProperty = BindableProperty.Create(nameof(PopupView), typeof(PopupView), typeof(SfPopupLayout), null,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).ShareBindingContext());
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopupLayout), false,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).OnIsOpenChanged((bool)n));
        /// <summary>
        /// StaysOpen and OverlayMode are only stored here, so nothing dims or blurs the page and no
        /// outside tap closes the popup. Syncfusion's popup draws the overlay and closes on an
        /// outside tap unless StaysOpen is true.
        /// </summary>
        public static readonly BindableProperty StaysOpenProperty = BindableProperty.Create(nameof(StaysOpen), typeof(bool), typeof(SfPopupLayout), false);
        public static readonly BindableProperty OverlayModeProperty = BindableProperty.Create(nameof(OverlayMode), typeof(OverlayMode), typeof(SfPopupLayout), OverlayMode.Transparent);

        View popup;

        public event EventHandler Opened;
        public event EventHandler Closed;

        public PopupView PopupView { get => (PopupView)GetValue(PopupViewProperty); set => SetValue(PopupViewProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public bool StaysOpen { get => (bool)GetValue(StaysOpenProperty); set => SetValue(StaysOpenProperty, value); }
        public OverlayMode OverlayMode { get => (OverlayMode)GetValue(OverlayModeProperty); set => SetValue(OverlayModeProperty, value); }

        public void Show()
        {
            IsOpen = true;
        }

        /// <summary>
        /// The argument is ignored, so this opens exactly as Show() does, while Syncfusion's
        /// Show(bool) opens the popup full screen when it is true.
        /// </summary>
        public void Show(bool option)
        {
            Show();
        }

        public void Dismiss()
        {
            IsOpen = false;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ShareBindingContext();
        }

        void ShareBindingContext()
        {
            if (PopupView != null)
                SetInheritedBindingContext(PopupView, BindingContext);
            if (popup != null)
                popup.BindingContext = PopupView?.BindingContext ?? BindingContext;
        }

        void OnIsOpenChanged(bool open)
        {
            if (open)
            {
                popup = Build(PopupView ?? new PopupView());
                // This stub does not draw the popup over the page; it only sends it through
                // MessagingCenter for a subscriber to show. Syncfusion's SfPopupLayout places the
                // popup over the page itself.
                MessagingCenter.Send<object, View>(this, "StandIn.PopupOpened", popup);
                Opened?.Invoke(this, EventArgs.Empty);
            }
            else if (popup != null)
            {
                var closed = popup;
                popup = null;
                MessagingCenter.Send<object, View>(this, "StandIn.PopupClosed", closed);
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }

        View Build(PopupView settings)
        {
            var view = new StackLayout { BindingContext = settings.BindingContext ?? BindingContext };
            if (settings.ShowHeader && !string.IsNullOrEmpty(settings.HeaderTitle))
                view.Children.Add(new Label { Text = settings.HeaderTitle, FontAttributes = FontAttributes.Bold });
            if (settings.ShowHeader && settings.ShowCloseButton)
                view.Children.Add(NewButton("Close", null));
            if (settings.ContentTemplate?.CreateContent() is View content)
                view.Children.Add(content);
            if (settings.ShowFooter)
                view.Children.Add(NewButton(settings.AcceptButtonText ?? "OK", settings));
            return view;
        }

        // A footer button runs the accept command (read at click time) and then closes the popup.
        Button NewButton(string text, PopupView acceptFrom)
        {
            var button = new Button { Text = text };
            button.Clicked += (s, e) =>
            {
                var command = acceptFrom?.AcceptCommand;
                if (command != null && command.CanExecute(null))
                    command.Execute(null);
                Dismiss();
            };
            return button;
        }
    }
}
