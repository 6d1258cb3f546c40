/*
 * Exposes one named property of a fixed object to the component-model property system, using
 * reflection for its type, read-only state and value. GetValue and SetValue ignore the component
 * argument and always act on the object given to the constructor.
 */
using System.ComponentModel;
using System.Reflection;
using System;

namespace Alrivel.Menhir.ComponentModel
{
	public class ReflectionPropertyDescriptor : PropertyDescriptor
	{
		private readonly object _propertyObject;
		private readonly PropertyInfo _propertyInfo;

		public ReflectionPropertyDescriptor(object propertyObject, string propertyName, Attribute[] attributes)
			: this(propertyObject, propertyName, propertyName, attributes)
		{
		}
		public ReflectionPropertyDescriptor(object propertyObject, string propertyName, string displayName, Attribute[] attributes)
			: base(displayName, attributes)
		{
			_propertyObject = propertyObject;
			// Looks up the public property by name on the object's runtime type, while the base
			// descriptor shows the display name, which may differ.
			_propertyInfo = _propertyObject.GetType().GetProperty(propertyName);
		}

		public override Type ComponentType
		{
			get { return _propertyInfo.PropertyType; }
		}

		public override bool IsReadOnly
		{
			// A property without a setter reports read-only, so editors do not offer to change it.
			get { return !_propertyInfo.CanWrite; }
		}

		public override Type PropertyType
		{
			get { return _propertyInfo.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			// Resetting is not supported: this returns false and ResetValue does nothing.
			return false;
		}

		public override object GetValue(object component)
		{
			return _propertyInfo.GetValue(_propertyObject);
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			_propertyInfo.SetValue(_propertyObject, value);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
