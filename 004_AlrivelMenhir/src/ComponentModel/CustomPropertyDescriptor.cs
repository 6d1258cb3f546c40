using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Alrivel.Menhir.ComponentModel
{
	/// <summary>
	/// Describes a property of the component with the given display name, description and
	/// category; its own attributes are kept, the given ones are added.
	/// </summary>
	public class CustomPropertyDescriptor : PropertyDescriptor
	{
		private readonly PropertyInfo _propertyInfo;
		private readonly string _displayName;
		private readonly string _description;
		private readonly string _category;

		public CustomPropertyDescriptor(PropertyInfo propertyInfo, string displayName, string description, string category, Attribute[] attributes)
			: base(propertyInfo.Name, propertyInfo.GetCustomAttributes(true).Cast<Attribute>().Concat(attributes ?? new Attribute[0]).ToArray())
		{
			_propertyInfo = propertyInfo;
			_displayName = displayName;
			_description = description;
			_category = category;
		}

		/// <summary>
		/// The first attribute of the given type on the property (inherited ones too), else null.
		/// </summary>
		public static Attribute FindFirstAttribute(PropertyInfo propertyInfo, Type attributeType)
		{
			return propertyInfo.GetCustomAttributes(attributeType, true).Cast<Attribute>().FirstOrDefault();
		}

		public override string DisplayName
		{
			get { return _displayName; }
		}

		public override string Description
		{
			get { return _description; }
		}

		public override string Category
		{
			get { return _category ?? base.Category; }
		}

		public override Type ComponentType
		{
			get { return _propertyInfo.DeclaringType; }
		}

		public override bool IsReadOnly
		{
			get { return !_propertyInfo.CanWrite; }
		}

		public override Type PropertyType
		{
			get { return _propertyInfo.PropertyType; }
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue(object component)
		{
			return _propertyInfo.GetValue(component);
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
			_propertyInfo.SetValue(component, value);
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
