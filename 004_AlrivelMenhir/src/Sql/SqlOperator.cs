namespace Alrivel.Menhir.Sql
{
    /// <summary>
    /// Operators of a condition. Like..NotLike and Like_i..NotLike_i are contiguous ranges
    /// (the Pervasive formatter tests them as ranges).
    /// </summary>
    public enum SqlOperator
    {
        None,
        Equal,
        NotEqual,
        LowerThan,
        LowerThanEqual,
        GreaterThan,
        GreaterThanEqual,
        /// <summary>Like with the value taken as the pattern.</summary>
        PureLike,
        /// <summary>Like with the value searched anywhere: its wildcards are escaped and it is enclosed in %.</summary>
        DynamicLike,
        Like,
        NotLike,
        /// <summary>Like that ignores the case of both sides.</summary>
        Like_i,
        NotLike_i,
        In,
        Between,
        Exists
    }
}
