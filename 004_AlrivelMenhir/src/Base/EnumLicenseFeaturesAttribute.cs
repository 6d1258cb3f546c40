/*
 * Attaches lists of feature names to an enum field; AllowMultiple lets one field carry several
 * such lists.
 */
using System;

namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// The enums custom license features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumLicenseFeaturesAttribute : Attribute
    {
        public EnumLicenseFeaturesAttribute(params string[] features)
        {
            Features = features;
        }

        public string[] Features { get; set; }
    }
}
