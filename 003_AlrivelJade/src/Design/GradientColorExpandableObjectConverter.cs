namespace Alrivel.Jade.Design
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Provides a type converter to convert <see cref="GradientColor"/>
    /// objects to and from various other representations.
    /// </summary>
    public class GradientColorExpandableObjectConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Returns whether changing a value on this object requires a call to
        /// <see cref="CreateInstance"/> to create a new value.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <returns>
        /// <c>true</c> if changing a property on this object requires a call to
        /// <see cref="CreateInstance"/> to create a new value; otherwise,
        /// <c>false</c>.
        /// </returns>
        public override bool GetCreateInstanceSupported(
            ITypeDescriptorContext context)
        {
            // Always call CreateInstance to create a new GradientColor object
            return true;
        }

        /// <summary>
        /// Creates an instance of <see cref="GradientColor"/> using the
        /// <paramref name="propertyValues"/> specified.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <param name="propertyValues">
        /// A dictionary of new property values.
        /// </param>
        /// <returns>
        /// An initialized instance of <see cref="GradientColor"/>.
        /// </returns>
        /// <remarks>
        /// This method assumes that all property values are set.
        /// </remarks>
        public override object CreateInstance(
            ITypeDescriptorContext context,
            System.Collections.IDictionary propertyValues)
        {
            // The dictionary keys must match the GradientColor property names exactly, and the
            // argument order must match the constructor: six start colours, then six end colours.
            // A missing key yields null, and unboxing null to Color throws.
            return new GradientColor(
                (System.Drawing.Color)propertyValues["NormalStart"],
                (System.Drawing.Color)propertyValues["SelectedStart"],
                (System.Drawing.Color)propertyValues["CheckedStart"],
                (System.Drawing.Color)propertyValues["HoveredStart"],
                (System.Drawing.Color)propertyValues["PushedStart"],
                (System.Drawing.Color)propertyValues["DisabledStart"],
                (System.Drawing.Color)propertyValues["NormalEnd"],
                (System.Drawing.Color)propertyValues["SelectedEnd"],
                (System.Drawing.Color)propertyValues["CheckedEnd"],
                (System.Drawing.Color)propertyValues["HoveredEnd"],
                (System.Drawing.Color)propertyValues["PushedEnd"],
                (System.Drawing.Color)propertyValues["DisabledEnd"]);
        }

        /// <summary>
        /// Determines whether this converter can convert an object of the
        /// given type to the type of this converter.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <param name="sourceType">
        /// A <see cref="Type"/> that indicates the type you want to convert
        /// from.
        /// </param>
        /// <returns>
        /// <c>true</c> if this converter can perform the conversion; otherwise,
        /// <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type sourceType)
        {
            // Adds no conversions of its own; whatever the base ExpandableObjectConverter accepts
            // is what this converter accepts.
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the conversion.
        /// </param>
        /// <param name="value">
        /// The object to convert.
        /// </param>
        /// <returns>
        /// An object that represents the converted value.
        /// </returns>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            // Conversion is left to the base converter; editing in the property grid goes through
            // CreateInstance instead.
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Determines whether this converter can convert the object to
        /// the specified type.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <param name="destinationType">
        /// A <see cref="Type"/> that indicates the type you want
        /// to convert to.
        /// </param>
        /// <returns>
        /// <c>true</c> if this converter can convert the object to the
        /// specified type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType)
        {
            // Left to the base converter, so no InstanceDescriptor conversion is offered here;
            // designer code comes from GradientColorCodeDomSerializer.
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts a given <paramref name="value"/> object
        /// to the specified type.
        /// </summary>
        /// <param name="context">
        /// A type descriptor through which additional context can be
        /// provided.
        /// </param>
        /// <param name="culture">
        /// The culture that is requested as the result of this conversion.
        /// </param>
        /// <param name="value">
        /// The <see cref="GradientColor"/> instance that is to be converted.
        /// </param>
        /// <param name="destinationType">
        /// The type to which <paramref name="value"/> needs to be converted.
        /// </param>
        /// <returns>
        /// An object that represents the
        /// converted value.
        /// </returns>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            // The base converter turns the value into its ToString text for display.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
