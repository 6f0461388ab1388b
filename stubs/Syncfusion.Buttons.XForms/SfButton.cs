// Stand-in for Syncfusion.Buttons.XForms (not the real library): a Xamarin.Forms Button that can also hold a Content view.
using System;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        // The pages also set SfBorder.CornerRadiusProperty on buttons, so both names are one property.
        public static new readonly BindableProperty CornerRadiusProperty = SfBorder.CornerRadiusProperty;
        public static readonly BindableProperty BorderThicknessProperty = Create(nameof(BorderThickness), typeof(Thickness), default(Thickness));
        public static readonly BindableProperty HasShadowProperty = Create(nameof(HasShadow), typeof(bool), false);
        public static readonly BindableProperty BackgroundGradientProperty = Create(nameof(BackgroundGradient), typeof(SfGradientBrush), null);
        public static readonly BindableProperty VerticalTextAlignmentProperty = Create(nameof(VerticalTextAlignment), typeof(TextAlignment), TextAlignment.Center);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfButton), null,
            propertyChanged: (b, o, n) => ((SfButton)b).OnContentChanged((View)o, (View)n));

        public SfButton()
        {
            base.Clicked += (s, e) => Clicked?.Invoke(this, e);
            // A tap on a view inside Content walks up to the button and clicks it.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => SendClicked();
            GestureRecognizers.Add(tap);
        }

        public new event EventHandler<EventArgs> Clicked;

        public new Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Thickness BorderThickness { get => (Thickness)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public SfGradientBrush BackgroundGradient { get => (SfGradientBrush)GetValue(BackgroundGradientProperty); set => SetValue(BackgroundGradientProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }

        // The view shown instead of Text; its Parent is this button and it shares the button's BindingContext.
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null)
                SetInheritedBindingContext(Content, BindingContext);
        }

        void OnContentChanged(View oldView, View newView)
        {
            if (oldView != null)
                oldView.Parent = null;
            if (newView != null)
                newView.Parent = this;
        }

        static BindableProperty Create(string name, Type type, object value)
        {
            return BindableProperty.Create(name, type, typeof(SfButton), value);
        }
    }
}
