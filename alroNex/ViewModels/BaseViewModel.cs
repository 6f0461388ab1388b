/*
 * Holds the bindable state for store screens: a store record, the selected store contact, lists of
 * day hours and of store and pharmacy contacts, a busy flag, a title and two stack visibility
 * flags. Every setter routes through SetProperty, which stores a value only when it differs, runs
 * an optional callback, then raises PropertyChanged with the calling property's name. Replacing a
 * collection instance is reported here, while items added to or removed from an
 * ObservableCollection are reported by the collection itself.
 */
using alroNex.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace alroNex.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        //All observable objects

        private StoreLyt2 mainstore2;
        public StoreLyt2 MainStore2
        {
            get => mainstore2;
            set => SetProperty(ref mainstore2, value);
        }

        private bool isBusy = false;
        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>
        /// Starts true, while PharmacyHoursStack starts false. Nothing here keeps the two opposite,
        /// so code that switches between them must set both.
        /// </summary>
        bool storehoursstack = true;
        public bool StoreHoursStack
        {
            get => storehoursstack;
            set => SetProperty(ref storehoursstack, value);
        }

        private bool pharmhoursstack = false;

        public bool PharmacyHoursStack
        {
            get => pharmhoursstack;
            set => SetProperty(ref pharmhoursstack, value);
        }


        private string title = string.Empty;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }


        private StoresContact selstore;

        public StoresContact SelectedStore
        {
            get => selstore;
            set => SetProperty(ref selstore, value);
        }

        /// <summary>
        /// Null until assigned. Assigning a new collection raises PropertyChanged, while item
        /// changes come through the collection's own CollectionChanged.
        /// </summary>
        private ObservableCollection<DayHours> dayhours;
        public ObservableCollection<DayHours> ListDaysHours
        {
            get => dayhours;
            set => SetProperty(ref dayhours, value);
        }

        private ObservableCollection<StoresContact> contact;
        public ObservableCollection<StoresContact> ListStoreContact
        {
            get => contact;
            set => SetProperty(ref contact, value);
        }

        private ObservableCollection<StoresContact> pharmacycontact;

        public ObservableCollection<StoresContact> PharmacyListStoreContact
        {
            get => pharmacycontact;
            set => SetProperty(ref pharmacycontact, value);
        }

        /// <summary>
        /// Returns whether the value changed. For example, with IsBusy false, assigning false finds
        /// the values equal and returns false with no event. Assigning true stores it, runs
        /// onChanged, then raises PropertyChanged for "IsBusy".
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
           [CallerMemberName]string propertyName = "",
           Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
