namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// The kind of statement an element is written for: a select list qualifies fields and
    /// adds aliases, insert, update and create lists name the bare columns.
    /// </summary>
    public enum StatementType
    {
        Select,
        Insert,
        Update,
        Delete,
        Create
    }
}
