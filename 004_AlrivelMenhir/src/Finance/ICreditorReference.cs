namespace Alrivel.Menhir.Finance
{
    /// <summary>
    /// A structured creditor reference that a payer quotes with the payment.
    /// </summary>
    public interface ICreditorReference
    {
        /// <summary> The reference as it is written into a payment, without spaces. </summary>
        string Text { get; }

        /// <summary> The reference in groups, for display. </summary>
        string Formatted { get; }

        /// <summary> Whether the check digits fit the reference. </summary>
        bool IsValid { get; }
    }
}
