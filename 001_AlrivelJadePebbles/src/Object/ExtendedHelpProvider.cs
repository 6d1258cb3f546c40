/*
 * Attaches four design-time properties (topic, text, link and tag) to ordinary controls as a
 * Windows Forms extender provider. The designer calls CanExtend to decide which controls get them,
 * then reads and writes each value through the matching GetHelpX and SetHelpX pair. Every pair
 * goes through EnsureControlItem. It keeps one ControlHelpItem per control in a dictionary keyed
 * by the control reference, so the values live in this component and not in the controls.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace Alrivel.Jade.Pebbles.Object
{
    [ProvideProperty("HelpTopic", typeof(Control))]
    [ProvideProperty("HelpText", typeof(Control))]
    [ProvideProperty("HelpLink", typeof(Control))]
    [ProvideProperty("HelpTag", typeof(Control))]
    public class ExtendedHelpProvider : System.ComponentModel.Component, IExtenderProvider
    {
        /// <summary>
        /// Holds one control's values. The three strings start empty and the tag starts null,
        /// matching the DefaultValue attributes on the getters, so the designer does not write
        /// untouched properties.
        /// </summary>
        internal class ControlHelpItem
        {
            private string _topic = string.Empty;
            private string _text = string.Empty;
            private string _link = string.Empty;
            private ExtendedHelpProvider _provider = null;
            private Control _control = null;
            private object _tag = null;

            public string Topic { get { return _topic; } set { _topic = value; } }
            public string Text { get { return _text; } set { _text = value; } }
            public string Link { get { return _link; } set { _link = value; } }
            public object Tag { get { return _tag; } set { _tag = value; } }

            public ControlHelpItem(ExtendedHelpProvider provider, Control control)
            {
                this._control = control;
                this._provider = provider;
            }
        }

        public ExtendedHelpProvider()
        {
        }

        /// <summary>
        /// Adding itself to the container lets the designer-managed container dispose this
        /// component together with the other components it holds.
        /// </summary>
        public ExtendedHelpProvider(IContainer container)
        {
            container.Add(this);
        }

        public ExtendedHelpProvider(ContainerControl parentControl)
        {
            this._parentControl = parentControl;
        }

        private Dictionary<Control, ControlHelpItem> _items = new Dictionary<Control, ControlHelpItem>();

        /// <summary>
        /// Every control except forms and ToolBar instances gets the four properties, and anything
        /// that is not a Control gets none.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return extendee is Control &&
                !(extendee is Form) && !(extendee is ToolBar);
        }

        /// <summary>
        /// Drops every stored entry. Later getters recreate blank items and return empty strings or
        /// a null tag.
        /// </summary>
        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Creates the entry on first use, so even a getter call adds one. A null control throws
        /// ArgumentNullException before it can reach the dictionary.
        /// </summary>
        private ControlHelpItem EnsureControlItem(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (!_items.ContainsKey(control))
            {
                _items[control] = new ControlHelpItem(this, control);
            }
            return _items[control];
        }

        [Category("Appearance")]
        [DefaultValue("")]
        [Localizable(true)]
        public string GetHelpTopic(Control control)
        {
            return EnsureControlItem(control).Topic;
        }

        [Category("Appearance")]
        [DefaultValue("")]
        [Localizable(true)]
        public string GetHelpText(Control control)
        {
            return EnsureControlItem(control).Text;
        }

        [Category("Appearance")]
        [DefaultValue("")]
        [Localizable(true)]
        public string GetHelpLink(Control control)
        {
            return EnsureControlItem(control).Link;
        }

        /// <summary>
        /// StringConverter lets the tag be typed as text in the property grid, though code can
        /// store any object.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [Localizable(true), TypeConverter(typeof(StringConverter))]
        public object GetHelpTag(Control control)
        {
            return EnsureControlItem(control).Tag;
        }

        /// <summary>
        /// Setters store the value as given, including null, which replaces the empty-string
        /// default.
        /// </summary>
        public void SetHelpTopic(Control control, string value)
        {
            EnsureControlItem(control).Topic = value;
        }

        public void SetHelpText(Control control, string value)
        {
            EnsureControlItem(control).Text = value;
        }

        public void SetHelpLink(Control control, string value)
        {
            EnsureControlItem(control).Link = value;
        }

        public void SetHelpTag(Control control, object value)
        {
            EnsureControlItem(control).Tag = value;
        }

        private ContainerControl _parentControl;
        private object _tag;

        [Category("Data"), DefaultValue((string)null)]
        public ContainerControl ContainerControl
        {
            [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.LinkDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
            [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.InheritanceDemand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
            get
            {
                return _parentControl;
            }
            set
            {
                _parentControl = value;
            }
        }

        [Category("Data"), DefaultValue((string)null), Localizable(false), TypeConverter(typeof(StringConverter)), Bindable(true)]
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }
    }
}
