/*
 * Holds bindable state for recovering a customer record: two customer objects, the customer
 * number, name and email entered for recovery, an error message and a progress flag. Setters go
 * through SetProperty, so PropertyChanged is raised only when a value actually changes.
 */
using alroNex.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace alroNex.ViewModels
{
    public class CustProfileBase : INotifyPropertyChanged
    {
        private CustLoyalty recoveruser;

        public CustLoyalty RecoveryCust
        {
            get => recoveruser;
            set => SetProperty(ref recoveruser, value);
        }

        private CustLoyalty2 recoveruser2;
        public CustLoyalty2 RecoveryCust2
        {
            get => recoveruser2;
            set => SetProperty(ref recoveruser2, value);
        }
        /// <summary>
        /// Error and the three recovery strings start as empty strings rather than null, so readers
        /// get an empty string before the first assignment.
        /// </summary>
        private string error = string.Empty;
        public string Error
        {
            get => error;
            set => SetProperty(ref error, value);
        }
        private string custno = string.Empty;
        public string CustNoRecov
        {
            get => custno;
            set => SetProperty(ref custno, value);
        }

        private string namerecov = string.Empty;
        public string NameRecov
        {
            get => namerecov;
            set => SetProperty(ref namerecov, value);
        }
        private string emailrecov = string.Empty;
        public string EmailRecov
        {
            get => emailrecov;
            set => SetProperty(ref emailrecov, value);
        }

        /// <summary>
        /// Starts false. Setting it to true twice in a row raises only one event.
        /// </summary>
        private bool progbar;
        public bool ProgBar
        {
            get => progbar;
            set => SetProperty(ref progbar, value);
        }

        /// <summary>
        /// Uses EqualityComparer&lt;T&gt;.Default, so strings are compared by content: setting
        /// Error to an equal string raises nothing.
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
            // The local copy guards against the handler list changing between the null check and
            // the invoke.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
