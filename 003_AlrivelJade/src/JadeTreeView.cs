using System;
using System.ComponentModel;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// Raises PropertyChanged after the base handler for Enabled, Text, Visible and SelectedNode, so bound
    /// targets read the updated value.
    /// </summary>
    public class JadeTreeView : System.Windows.Forms.TreeView, IBindingPropertyChanged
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
        protected override void OnAfterSelect(System.Windows.Forms.TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            OnPropertyChanged("SelectedNode");
        }
        #endregion
    }
}
