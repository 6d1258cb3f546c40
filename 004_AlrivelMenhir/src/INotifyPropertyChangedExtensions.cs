/*
 * Helps classes that implement INotifyPropertyChanged set backing fields and raise change events.
 * ChangeField writes the field only when the value differs, then raises the event for the calling
 * property and any related names. The caller passes its own event delegate, because an event
 * cannot be raised from outside its declaring class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alrivel.Menhir
{
    public static class INotifyPropertyChangedExtensions
    {
        public static bool ChangeField<T>(this INotifyPropertyChanged sender, ref T field, T newValue, PropertyChangedEventHandler propertyChanged, [CallerMemberName] string memberName = "")
        {
            return ChangeField<T>(sender, ref field, newValue, null, propertyChanged, memberName);
        }

        public static bool ChangeField<T>(this INotifyPropertyChanged sender, ref T field, T newValue, string[] relatedProperties, PropertyChangedEventHandler propertyChanged, [CallerMemberName] string memberName = "")
        {
            // Object.Equals handles nulls; an equal value leaves the field unchanged, raises
            // nothing and returns false.
            if (Object.Equals(field, newValue))
            {
                return false;
            }
            field = newValue;
            // Passing an empty memberName explicitly suppresses the caller's own event, but
            // related properties are still raised. Example: a FirstName setter with related
            // {"FullName"} raises FirstName, then FullName.
            if (memberName != string.Empty)
            {
                OnPropertyChanged(propertyChanged, sender, memberName);
            }
            if (relatedProperties != null)
            {
                OnPropertiesChanged(propertyChanged, sender, relatedProperties);
            }
            return true;
        }

        public static void FirePropertyChanged(this INotifyPropertyChanged sender, PropertyChangedEventHandler propertyChanged, [CallerMemberName] string memberName = "")
        {
            if (memberName != string.Empty)
            {
                OnPropertyChanged(propertyChanged, sender, memberName);
            }
        }

        private static void OnPropertiesChanged(PropertyChangedEventHandler propertyChanged, INotifyPropertyChanged sender, params string[] propertyNames)
        {
            if (propertyNames == null)
                return;

            foreach (string propertyName in propertyNames)
            {
                OnPropertyChanged(propertyChanged, sender, propertyName);
            }
        }

        private static void OnPropertyChanged(PropertyChangedEventHandler propertyChanged, INotifyPropertyChanged sender, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;
            // A null handler means there are no subscribers, so nothing is raised.
            if (propertyChanged != null)
            {
                propertyChanged(sender, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
