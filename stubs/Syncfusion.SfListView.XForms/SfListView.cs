// Stand-in for Syncfusion.SfListView.XForms (not the real library): one view per item from ItemTemplate in a StackLayout; a tap selects the item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Syncfusion.DataSource;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        None,
        Single
    }

    /// <summary>
    /// These args carry nothing in this stub, while Syncfusion's ItemSelectionChangedEventArgs
    /// lists the added and removed items.
    /// </summary>
    public class ItemSelectionChangedEventArgs : EventArgs
    {
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).RefreshView());
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(global::Syncfusion.DataSource.DataSource), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).RefreshView());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        /// <summary>
        /// SelectionBackgroundColor, ItemSize and ItemSpacing are never read by this stub, so items
        /// take their own height and gap and the selected item is not highlighted, unlike in
        /// Syncfusion's SfListView.
        /// </summary>
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));

        /// <summary>
        /// Items sit in a plain StackLayout with no scrolling, while Syncfusion's SfListView
        /// scrolls its items.
        /// </summary>
        readonly StackLayout items = new StackLayout();

        public SfListView()
        {
            Content = items;
        }

        // Raised when a tap on an item changes SelectedItem.
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public global::Syncfusion.DataSource.DataSource DataSource { get => (global::Syncfusion.DataSource.DataSource)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }

        // Makes the item views again from ItemsSource, DataSource sorting and ItemTemplate.
        public void RefreshView()
        {
            items.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in Sort(ItemsSource.Cast<object>()))
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template?.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View;
                if (view == null)
                    continue;
                view.BindingContext = item;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => OnItemTapped(item);
                view.GestureRecognizers.Add(tap);
                items.Children.Add(view);
            }
        }

        IEnumerable<object> Sort(IEnumerable<object> source)
        {
            IOrderedEnumerable<object> sorted = null;
            foreach (var descriptor in DataSource?.SortDescriptors ?? Enumerable.Empty<SortDescriptor>())
            {
                Func<object, object> key = item => item?.GetType().GetProperty(descriptor.PropertyName)?.GetValue(item);
                bool descending = descriptor.Direction == ListSortDirection.Descending;
                if (sorted == null)
                    sorted = descending ? source.OrderByDescending(key) : source.OrderBy(key);
                else
                    sorted = descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key);
            }
            return sorted ?? source;
        }

        void OnItemsSourceChanged(INotifyCollectionChanged oldSource, INotifyCollectionChanged newSource)
        {
            if (oldSource != null)
                oldSource.CollectionChanged -= OnCollectionChanged;
            if (newSource != null)
                newSource.CollectionChanged += OnCollectionChanged;
            RefreshView();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshView();
        }

        void OnItemTapped(object item)
        {
            if (SelectionMode == SelectionMode.None || Equals(SelectedItem, item))
                return;
            SelectedItem = item;
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs());
        }
    }
}
