/*
 * Lets a property grid expand a SingleColor into its six state colors and rebuild a new
 * SingleColor from the edited values. The conversion overrides only pass through to
 * ExpandableObjectConverter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace Alrivel.Jade.Design
{
	public class SingleColorExpandableObjectConverter : ExpandableObjectConverter
	{
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			// Returning true makes the designer build a new instance through CreateInstance after
			// a sub-property edit, instead of changing the existing value in place.
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// Each of the six keys must map to a Color, or the lookup or cast throws.
			return new SingleColor(
				(Color) propertyValues["Normal"],
				(Color) propertyValues["Selected"],
				(Color) propertyValues["Checked"],
				(Color) propertyValues["Hovered"],
				(Color) propertyValues["Pushed"],
				(Color) propertyValues["Disabled"]);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
