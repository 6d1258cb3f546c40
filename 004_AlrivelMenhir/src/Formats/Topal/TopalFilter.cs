using System;

namespace Alrivel.Menhir.Formats.Topal
{
    /// <summary>
    /// A filter of the invoice routes: its text becomes one path segment after ".../invoices/".
    /// </summary>
    public class TopalFilter
    {
        public TopalFilter(string value)
        {
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Value { get; }

        public override string ToString()
        {
            return Uri.EscapeDataString(Value);
        }
    }
}
