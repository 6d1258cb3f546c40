/*
 * Wraps an object as a custom type descriptor that passes class, attribute, converter, editor and
 * event queries to TypeDescriptor but builds its own property list. For each public property not
 * marked non-browsable, it raises Translate with the property name as the default display name and
 * description, lets handlers replace those texts and the category, and wraps the results in
 * CustomPropertyDescriptor instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alrivel.Menhir.ComponentModel
{
	public class TranslationTypeDescriptor : ICustomTypeDescriptor
	{
		/// <summary>
		/// Carries one property's texts to Translate handlers, which overwrite DispalyName,
		/// Description and Category before GetProperties reads them back.
		/// </summary>
		public class TranslationEventArgs : EventArgs
		{
			public object Object { get; private set; }
			public System.Reflection.PropertyInfo Property { get; private set; }
			public string DispalyName { get; set; }
			public string Description { get; set; }
			public string Category { get; set; }

			public TranslationEventArgs(object obj, System.Reflection.PropertyInfo property)
			{
				Object = obj;
				Property = property;
				DispalyName = property.Name;
				Description = property.Name;
				// Category stays null when the property has no CategoryAttribute.
				CategoryAttribute category = CustomPropertyDescriptor.FindFirstAttribute(property, typeof(CategoryAttribute)) as CategoryAttribute;
				if (category != null)
					Category = category.Category;
			}
		}

		private object _object;

		/// <summary>
		/// Declared with EventArgs, so handlers must cast the argument to TranslationEventArgs to
		/// change the texts.
		/// </summary>
		public event EventHandler<EventArgs> Translate;

		public TranslationTypeDescriptor(object obj)
		{
			_object = obj;
		}

		public string GetClassName()
		{
			// Passing true makes TypeDescriptor skip custom type descriptor information and report
			// the object's own metadata.
			return TypeDescriptor.GetClassName(_object, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(_object, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(_object, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(_object, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(_object, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(_object, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(_object, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(_object, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(_object, true);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			foreach (System.Reflection.PropertyInfo property in _object.GetType().GetProperties())
			{
				BrowsableAttribute browsable = CustomPropertyDescriptor.FindFirstAttribute(property, typeof(BrowsableAttribute)) as BrowsableAttribute;
				// Only an explicit Browsable(false) hides a property, and a missing attribute
				// keeps it listed.
				if (browsable != null && !browsable.Browsable)
					continue;
				TranslationEventArgs args = new TranslationEventArgs(_object, property);
				OnTranslate(args);
				properties.Add(new CustomPropertyDescriptor(property, args.DispalyName, args.Description, args.Category, attributes));
			}
			return new PropertyDescriptorCollection(properties.ToArray());
		}
		public PropertyDescriptorCollection GetProperties()
		{
			// Passes null attributes down to each CustomPropertyDescriptor.
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return _object;
		}

		protected virtual void OnTranslate(TranslationEventArgs args)
		{
			if (Translate != null)
				Translate(this, args);
		}
	}
}
