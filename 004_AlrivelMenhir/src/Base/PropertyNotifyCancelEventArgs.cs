/*
 * Cancelable event data carrying a property name with its old and proposed values. A handler sets
 * Cancel to veto the change, and the values can be set only through the constructor.
 */
using System.ComponentModel;

namespace Alrivel.Menhir.Base
{
    public class PropertyNotifyCancelEventArgs : CancelEventArgs
    {
        public PropertyNotifyCancelEventArgs(string propertyName, object oldValue, object newValue)
        {
            PropertyName = propertyName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public virtual string PropertyName { get; private set; }
        public virtual object OldValue { get; private set; }
        public virtual object NewValue { get; private set; }
    }
}
