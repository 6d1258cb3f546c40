/*
 * Base class for INotifyPropertyChanged. A derived property setter calls ChangeField, which stores
 * the new value only when it differs. It then raises PropertyChanged for the calling property,
 * named through CallerMemberName, and for any related properties passed in.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alrivel.Menhir.Base
{
    public class NotifyPropertyBase : INotifyPropertyChanged
    {
        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of the serialized
        /// object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool ChangeField<T>(ref T field, T newValue, [CallerMemberName] string memberName = "")
        {
            return ChangeField(ref field, newValue, null, memberName);
        }

        protected virtual bool ChangeField<T>(ref T field, T newValue, string[] relatedProperties, [CallerMemberName] string memberName = "")
        {
            // Compares with object.Equals, so an equal value, including null over null, stores
            // nothing, raises nothing and returns false.
            if (Equals(field, newValue))
                return false;

            field = newValue;
            // With an empty member name the value is still stored, but no event is raised, for the
            // property or for related ones.
            if (memberName != string.Empty)
            {
                OnPropertyChanged(memberName);

                if (relatedProperties != null)
                    OnPropertiesChanged(relatedProperties);
            }

            return true;
        }

        protected virtual void OnPropertiesChanged(params string[] propertyNames)
        {
            if (propertyNames == null)
                return;

            foreach (string propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Null or empty names are ignored, so no event is raised with a blank property name.
            if (string.IsNullOrEmpty(propertyName))
                return;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
