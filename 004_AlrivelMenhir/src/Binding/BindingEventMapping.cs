/*
 * Pairs an exact runtime type and property name with the name of an extra event; BindingEntry
 * subscribes to that event so that raising it transfers the property's value.
 */
namespace Alrivel.Menhir.Binding {
    using System;

    [System.Diagnostics.DebuggerDisplay("Type: {Type} | PropertyName: {PropertyName} | EventName: {EventName}")]
    public class BindingEventMapping {
        public Type Type { get; private set; }
        public string PropertyName { get; private set; }
        public string EventName { get; private set; }

        public BindingEventMapping(Type type, string propertyName, string eventName) {
            Type = type;
            PropertyName = propertyName;
            EventName = eventName;
        }
    }
}
