namespace Alrivel.Menhir.Sql.Query
{
    public enum OrderDirection
    {
        Ascending,
        Descending
    }
}
