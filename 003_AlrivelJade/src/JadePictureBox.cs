using System;
using System.ComponentModel;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// Raises PropertyChanged after the base handler for Enabled, Text and Visible, so bound
    /// targets read the updated value.
    /// </summary>
    public class JadePictureBox : System.Windows.Forms.PictureBox, IBindingPropertyChanged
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

        #endregion
    }
}
