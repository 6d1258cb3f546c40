/*
 * A property grid that raises PropertyChanged after each base handler for enabled, text, visible
 * and selected-objects changes has run, so binding code can follow these control properties by
 * name. The constructor hides the help pane.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// 属性面板.
    /// </summary>
    public class JadePropertyGrid : PropertyGrid, IBindingPropertyChanged
    {
        #region IBindingPropertyChanged 成员
        /// <summary>
        /// 属性值改变时响应.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name as sender this; when no handler is attached
        /// nothing happens.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// 构造一个新的属性面板.
        /// </summary>
        public JadePropertyGrid()
        {
            //默认隐藏帮助
            HelpVisible = false;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base call comes first so the standard EnabledChanged event fires before binding
            // listeners are told.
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

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            base.OnSelectedObjectsChanged(e);
            // Fires when the grid is given a different object or set of objects to show.
            OnPropertyChanged("SelectedObjects");
        }
    }
}
