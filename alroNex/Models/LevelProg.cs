/*
 * Holds one progress level's display data for binding: a title, a Syncfusion step status, an
 * integer progress value and two description strings. Each setter stores a new value and then
 * calls RaisePropertyChange with that property's name, so bound views refresh. Assigning a value
 * equal to the stored one raises nothing.
 */
using Syncfusion.XForms.ProgressBar;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace alroNex.Models
{
    public class LevelProg : INotifyPropertyChanged
    {
        private string title;
        private StepStatus detailstatus;
        private int progresval;
        private string desc;
        private string pointdesc;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    title = value;
                    this.RaisePropertyChange("Title");
                }

            }
        }
        /// <summary>
        /// The notification name passed below is spelled exactly like this property, so bindings
        /// and listeners must use the same spelling.
        /// </summary>
        public StepStatus DeatilStepStatus
        {
            get
            {
                return detailstatus;
            }
            set
            {
                if (detailstatus != value)
                {
                    detailstatus = value;
                    this.RaisePropertyChange("DeatilStepStatus");
                }
            }
        }

        /// <summary>
        /// Stored as a plain int with no range check, so any bounds come from whoever sets or
        /// displays it.
        /// </summary>
        public int ProgressValue
        {
            get
            {
                return progresval;
            }
            set
            {
                if (progresval != value)
                {
                    progresval = value;
                    this.RaisePropertyChange("ProgressValue");
                }
            }
        }

       
        public string Description
        {
            get
            {
                return desc;
            }
            set
            {
                if (desc != value)
                {
                    desc = value;
                    this.RaisePropertyChange("Description");
                }

            }
        }

        public string PointDesc
        {
            get
            {
                return pointdesc;
            }
            set
            {
                if (pointdesc != value)
                {
                    pointdesc = value;
                    this.RaisePropertyChange("PointDesc");
                }

            }

        }

        #region PropertyChange
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The caller-name attribute fills propertyname only when no argument is given. Every
        /// setter here passes an explicit string, so renaming a property means updating its string
        /// too.
        /// </summary>
        public void RaisePropertyChange([CallerMemberName] string propertyname = null)
        {
            // Skipped when nothing has subscribed, so properties can be set before any view binds
            // without raising.
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
        }
        #endregion

    }
}
