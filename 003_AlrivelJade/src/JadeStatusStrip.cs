/*
 * A status strip that reports changes to Enabled, Text, Visible and its item collection through
 * PropertyChanged, each time after the base handler runs. Adding and removing items both report
 * the single name "Items", so listeners learn that the collection changed but not which item. The
 * constructor sets a custom toolstrip renderer and turns on double buffering.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Alrivel.Menhir.Binding;

namespace Alrivel.Jade
{
    /// <summary>
    /// 状态条控件.
    /// </summary>
    public class JadeStatusStrip : StatusStrip, IBindingPropertyChanged
    {
        #region IBindingPropertyChanged 成员
        /// <summary>
        /// 属性值改变时响应.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// 构造一个新的状态条控件.
        /// </summary>
        public JadeStatusStrip()
        {
            // Assigned in the constructor so the strip is painted with this renderer from its
            // first paint.
            Renderer = new JadeToolStripRenderer();
            // Painting to an offscreen buffer first reduces flicker when the strip repaints.
            DoubleBuffered = true;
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

        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            base.OnItemAdded(e);
            // Removal below reports the same name, so a listener must reread Items to tell the two
            // cases apart.
            OnPropertyChanged("Items");
        }

        protected override void OnItemRemoved(ToolStripItemEventArgs e)
        {
            base.OnItemRemoved(e);
            OnPropertyChanged("Items");
        }
    }
}
