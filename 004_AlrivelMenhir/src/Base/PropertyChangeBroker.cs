/*
 * Raises cancelable property notifications on behalf of an owner object. A change first raises
 * PropertyNotify, which any handler can cancel, then PropertyChanging. After that it stores the
 * value and raises PropertyChanged for the property and each depending property. ChangeField
 * writes a caller's backing field passed by ref, and ChangeProperty reads and writes a public
 * property of the owner through reflection. Every event uses the owner as sender; a derived class
 * built with the protected constructor is its own owner.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Alrivel.Menhir.Base
{
    public class PropertyChangeBroker : IPropertyNotifyable, INotifyPropertyChanging, INotifyPropertyChanged, IDisposable
    {
        public event PropertyNotifyEventHandler PropertyNotify;
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sender for every event and target object for the reflection in ChangeProperty.
        /// </summary>
        private object _owner;
        private Type _ownerType;
        private bool _disposed;

        protected PropertyChangeBroker()
        {
            _owner = this;
        }

        public PropertyChangeBroker(object owner)
        {
            _owner = owner;
        }

        ~PropertyChangeBroker()
        {
            Dispose(false);
        }

        /// <summary>
        /// Looks up the owner's runtime type on first use and caches it, since _owner is assigned
        /// only in the constructors.
        /// </summary>
        private Type OwnerType
        {
            get
            {
                if (_ownerType == null)
                    _ownerType = _owner.GetType();
                return _ownerType;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing runs at most once, and only through an explicit Dispose. The finalizer passes
        /// false and only marks the broker disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                    Disposing();

                _disposed = true;
            }
        }

        protected virtual void Disposing()
        {
        }

        protected virtual void OnPropertyNotify(PropertyNotifyCancelEventArgs args)
        {
            PropertyNotify?.Invoke(_owner, args);
        }

        protected void OnPropertyNotify(string propertyName, object oldValue, object newValue)
        {
            OnPropertyNotify(new PropertyNotifyCancelEventArgs(propertyName, oldValue, newValue));
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs args)
        {
            PropertyChanging?.Invoke(_owner, args);
        }

        protected void OnPropertyChanging(string propertyName)
        {
            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(_owner, args);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected bool BeginChanging(string propertyName, object oldValue, object newValue)
        {
            var args = new PropertyNotifyCancelEventArgs(propertyName, oldValue, newValue);
            OnPropertyNotify(args);

            // When any PropertyNotify handler sets Cancel, PropertyChanging is never raised and
            // the caller leaves the value unchanged.
            if (args.Cancel)
                return false;

            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
            return true;
        }

        /// <summary>
        /// Depending properties get PropertyChanged after the main property, in the order given.
        /// </summary>
        protected void EndChanging(string propertyName, params string[] dependingProperties)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

            if (dependingProperties != null && dependingProperties.Length > 0)
            {
                foreach (string pn in dependingProperties)
                {
                    OnPropertyChanged(new PropertyChangedEventArgs(pn));
                }
            }
        }

        public bool ChangeField<T>(string propertyName, ref T field, T newValue, params string[] dependingProperties)
        {
            // An equal value returns false before any event is raised.
            if (Equals(field, newValue))
                return false;

            if (!BeginChanging(propertyName, field, newValue))
                return false;

            // The assignment falls between PropertyChanging and PropertyChanged, so
            // PropertyChanging handlers still see the old value.
            field = newValue;

            EndChanging(propertyName, dependingProperties);

            return true;
        }

        public T ChangeProperty<T>(string propertyName, T newValue, params string[] dependingProperties)
        {
            // GetProperty looks up a public property by exact name. Its value is cast to T, so T
            // must match the property's type or the cast throws.
            PropertyInfo property = OwnerType.GetProperty(propertyName);
            T oldValue = (T) property.GetValue(_owner, null);

            // Returns the unchanged value when nothing differs or the change is canceled, and
            // newValue after a successful set.
            if (Equals(oldValue, newValue))
                return oldValue;

            if (!BeginChanging(propertyName, oldValue, newValue))
                return oldValue;

            property.SetValue(_owner, newValue, null);

            EndChanging(propertyName, dependingProperties);

            return newValue;
        }
    }
}
