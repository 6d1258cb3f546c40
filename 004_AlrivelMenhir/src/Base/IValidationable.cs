namespace Alrivel.Menhir.Base
{
    /// <summary>
    /// An object that can check its own state.
    /// </summary>
    public interface IValidationable
    {
        ValidationIssue Validate();
    }
}
