// Stand-in for CarouselView.FormsPlugin.Abstractions (not the real library): one tappable slide per item, made from ItemTemplate.
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }

    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null, propertyChanged: (b, o, n) => ((CarouselViewControl)b).Rebuild());

        /// <summary>
        /// All slides are shown at once, one under another in a StackLayout, unlike the real
        /// control, which pages through them one at a time by swiping.
        /// </summary>
        readonly StackLayout slides = new StackLayout();

        public CarouselViewControl()
        {
            Content = slides;
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// Indicators, arrows, infinite scrolling, autoplay and Position are plain stored values
        /// here that change nothing on screen, and Position cannot be bound, unlike the real
        /// control's bindable properties.
        /// </summary>
        public bool ShowIndicators { get; set; }
        public bool ShowArrows { get; set; }
        public bool InfiniteScrolling { get; set; }
        public int AutoplayInterval { get; set; }
        public int Position { get; set; }

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            if (oldValue is INotifyCollectionChanged oldList)
                oldList.CollectionChanged -= carousel.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newList)
                newList.CollectionChanged += carousel.OnCollectionChanged;
            carousel.Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        void Rebuild()
        {
            slides.Children.Clear();
            if (ItemsSource == null)
                return;
            int index = 0;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                var view = (content as ViewCell)?.View ?? content as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                int position = index++;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) =>
                {
                    Position = position;
                    PositionSelected?.Invoke(this, new PositionSelectedEventArgs { NewValue = position });
                };
                view.GestureRecognizers.Add(tap);
                slides.Children.Add(view);
            }
            if (Position >= index)
                Position = Math.Max(0, index - 1);
        }
    }
}
