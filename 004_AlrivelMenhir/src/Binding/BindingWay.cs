namespace Alrivel.Menhir.Binding
{
    /// <summary>
    /// The direction in which a binding carries changes.
    /// </summary>
    public enum BindingWay
    {
        /// <summary>Source to target and target to source.</summary>
        Bidirectional,
        /// <summary>Source to target only.</summary>
        Unidirectional,
        /// <summary>From the model (the source) to the target only.</summary>
        ModelOnly
    }
}
