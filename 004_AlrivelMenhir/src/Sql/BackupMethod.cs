namespace Alrivel.Menhir.Sql
{
    public enum BackupMethod
    {
        Full,
        Differencial
    }
}
