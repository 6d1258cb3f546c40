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
        /// <summary>The target fills from the model (the source) once; then only the target's
        /// changes are carried, into the model.</summary>
        ModelOnly
    }
}
