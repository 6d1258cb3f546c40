/*
 * Extends the WinForms DateTimePicker so that each change to Enabled, Text, Value or Visible also
 * raises PropertyChanged with that property's name, which lets binding code observe the control
 * through IBindingPropertyChanged. Each override calls the base handler first, so the normal
 * WinForms events fire before the binding notification.
 */
using System;
using System.ComponentModel;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    public class JadeDateTimePicker : System.Windows.Forms.DateTimePicker, IBindingPropertyChanged
    {
        #region Event

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the event field is null and nothing is raised. Derived pickers can
        /// override this to add notifications for other properties.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OnPropertyChanged("Enabled");
        }
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnPropertyChanged("Text");
        }
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            OnPropertyChanged("Value");
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }

        #endregion
    }
}
