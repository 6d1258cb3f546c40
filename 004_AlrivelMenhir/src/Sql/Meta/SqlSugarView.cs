using Alrivel.Menhir.Sql.Query;
using System.Diagnostics;
namespace Alrivel.Menhir.Sql.Meta;

/// <summary>
/// The debugger display reads Schema.Name directly, so a view with no schema shows an evaluation
/// error in the debugger instead of a name.
/// </summary>
[DebuggerDisplay("View: Schema:{Schema.Name} | Name:{Name}")]
public class SqlSugarView
{
    #region Properties

    /// <summary>
    /// Get the schema to which this view belongs.
    /// </summary>
    /// <value>The schema to which this view belongs.</value>
    public SqlSugarSchema? Schema { get; protected internal set; }

    /// <summary>
    /// Get the name of this view.
    /// </summary>
    /// <value>The name of this view.</value>
    public string? Name { get; protected internal set; }

    /// <summary>
    /// Get or set the prefix to prepend when finding and inserting the view in a schema.
    /// </summary>
    /// <value>The prefix to prepend when finding and inserting the view in a schema.</value>
    public string? Prefix { get; set; }

    /// <summary>
    /// Get the prefixed name of this view.
    /// </summary>
    /// <value>The prefixed name of this view.</value>
    public string? PrefixedName => Prefix + Name;

    /// <summary>
    /// Gets the select query that defines this view. It may be null.
    /// </summary>
    public SqlSelectSugar? Select { get; protected internal set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a view with the specified name.
    /// </summary>
    /// <param name="name">The name of this view.</param>
    protected SqlSugarView(string? name) :
        this(null, name, null)
    {
    }

    /// <summary>
    /// Creates a view with the specified name and select query.
    /// </summary>
    /// <param name="name">The name of this view.</param>
    /// <param name="select">The select query.</param>
    public SqlSugarView(string? name, SqlSelectSugar? select) :
        this(null, name, select)
    {
    }

    /// <summary>
    /// Creates a view with the specified schema, name and select query.
    /// </summary>
    /// <param name="schema">The schema to which this view belongs.</param>
    /// <param name="name">The name of this view.</param>
    /// <param name="select">The select query.</param>
    public SqlSugarView(SqlSugarSchema? schema, string? name, SqlSelectSugar? select)
    {
        // Prefix is not set by any constructor and starts null, so PrefixedName equals Name until
        // a prefix is assigned. Concatenation treats null as empty, so a view with prefix "tmp_"
        // and name "Orders" yields "tmp_Orders", and a null Name yields just the prefix.
        Schema = schema;
        Name = name;
        Select = select;
    }

    #endregion

}
