using System.Reflection;

namespace Alrivel.Menhir.Binding
{
    /// <summary>
    /// One transfer of a binding: whether it must take place and the value it writes. A manipulator
    /// may change both.
    /// </summary>
    public class BindingInfo
    {
        public BindingInfo(PropertyInfo sourceProperty, object sourceValue, PropertyInfo targetProperty, object targetValue)
        {
            TransferValue = sourceValue;
            MustTransfer = !Equals(sourceValue, targetValue);
        }

        /// <summary>
        /// True when the source value differs from the target value.
        /// </summary>
        public bool MustTransfer { get; set; }

        /// <summary>
        /// The value written to the target: the source value unless a manipulator sets another.
        /// </summary>
        public object TransferValue { get; set; }
    }
}
