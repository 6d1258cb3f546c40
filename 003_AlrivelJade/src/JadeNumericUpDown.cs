using System;
using System.ComponentModel;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// Raises PropertyChanged after the base handler for Enabled, Text, Visible and Value, so bound
    /// targets read the updated value.
    /// </summary>
    public class JadeNumericUpDown : System.Windows.Forms.NumericUpDown, IBindingPropertyChanged
    {
        #region Event

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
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
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }
        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            OnPropertyChanged("Value");
        }
        #endregion
    }
}
