/*
 * Collects database administration actions through chained calls and renders them as one SQL text.
 * The actions are backups, restores, shrinks, index or constraint reorganizing, and existence
 * checks. Each fluent method builds a SqlAdminAction that records its kind, stores its arguments
 * in a string-keyed dictionary, and appends it to _actions in call order. ToSqlStatements later
 * walks that list, casts the stored values back using the same keys, and passes them to the
 * matching formatter method. The keys and value types each fluent method writes must therefore
 * match what the rendering reads.
 */
using System.Collections.Generic;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Sql.Meta;

namespace Alrivel.Menhir.Sql.Action
{
    public class SqlActionSugar : SqlSugarBase
    {
        #region Constants

        /// <summary>
        /// Dictionary keys shared by the fluent methods that store action arguments and by
        /// ToSqlStatements, which reads them back; renaming a key on one side only makes the
        /// dictionary lookup throw.
        /// </summary>
        private const string DatabaseActionDataName = "Database";
        private const string FileActionDataName = "File";
        private const string IndexActionDataName = "Index";
        private const string ConstraintActionDataName = "Constraint";
        private const string BackupMethodeActionDataName = "BackupMethod";
        private const string ElementActionDataName = "Element";
        private const string ElementNameActionDataName = "ElementName";

        #endregion

        /// <summary>
        /// Pending actions in the order they were added; this is also the order of the rendered
        /// statements.
        /// </summary>
        protected List<SqlAdminAction> _actions = new List<SqlAdminAction>();

        #region SqlAdminAction
        /// <summary>
        /// One queued action: its kind plus its arguments, kept as untyped objects and read back by
        /// casts when rendering.
        /// </summary>
        protected class SqlAdminAction
        {
            public enum ActionType
            {
                Backup,
                Restore,
                ReorganizeIndex,
                ReorganizeConstraint,
                Shrink,
                Existance
            }

            public SqlAdminAction(ActionType type)
            {
                Type = type;
                Data = new Dictionary<string, object>();
            }

            public ActionType Type { get; private set; }
            public Dictionary<string, object> Data { get; private set; }
        }

        #endregion
        #region FluentInterface

        /// <summary>
        /// Queues a backup. The method defaults to a full backup and is stored as a BackupMethod
        /// value, so the cast in ToSqlStatements succeeds.
        /// </summary>
        public SqlActionSugar Backup(string database, string file, BackupMethod method = BackupMethod.Full)
        {
            var action = new SqlAdminAction(SqlAdminAction.ActionType.Backup);
            action.Data[DatabaseActionDataName] = database;
            action.Data[FileActionDataName] = file;
            action.Data[BackupMethodeActionDataName] = method;
            _actions.Add(action);
            return this;
        }

        public SqlActionSugar Restore(string database, string file)
        {
            var action = new SqlAdminAction(SqlAdminAction.ActionType.Restore);
            action.Data[DatabaseActionDataName] = database;
            action.Data[FileActionDataName] = file;
            _actions.Add(action);
            return this;
        }

        public SqlActionSugar Shrink(string database)
        {
            var action = new SqlAdminAction(SqlAdminAction.ActionType.Shrink);
            action.Data[DatabaseActionDataName] = database;
            _actions.Add(action);
            return this;
        }

		public SqlActionSugar ReorganizeIndex(SqlSugarIndex index)
		{
			SqlAdminAction action = new SqlAdminAction(SqlAdminAction.ActionType.ReorganizeIndex);
			action.Data[IndexActionDataName] = index;
			_actions.Add(action);
			return this;
		}

		public SqlActionSugar ReorganizeConstraint(SqlSugarConstraint constraint)
		{
			SqlAdminAction action = new SqlAdminAction(SqlAdminAction.ActionType.ReorganizeConstraint);
			action.Data[ConstraintActionDataName] = constraint;
			_actions.Add(action);
			return this;
		}

        /// <summary>
        /// Queues a check whether an element of the given kind and name exists, stored under the
        /// Existance kind.
        /// </summary>
        public SqlActionSugar ElementExists(DatabaseElements element, string name)
        {
            var action = new SqlAdminAction(SqlAdminAction.ActionType.Existance);
            action.Data[ElementActionDataName] = element;
            action.Data[ElementNameActionDataName] = name;
            _actions.Add(action);
            return this;
        }

        #endregion
        #region ISqlStatementFormattable

        public override IEnumerable<string> ToSqlStatements(ISqlSugarFormatter formatter)
        {
            var sb = new System.Text.StringBuilder();

            if(_actions.Count != 0)
            {
                foreach(var action in _actions)
                {
                    // Each action starts with a line break, so actions end up on separate lines;
                    // the Trim at the end removes the leading break of the first one.
                    sb.AppendLine();
                    if(action.Type == SqlAdminAction.ActionType.Backup)
                    {
                        sb.Append(formatter.FormatBackup((string)action.Data[DatabaseActionDataName], (string)action.Data[FileActionDataName], (BackupMethod)action.Data[BackupMethodeActionDataName]));
                    }
                    else if(action.Type == SqlAdminAction.ActionType.Restore)
                    {
                        sb.Append(formatter.FormatRestore((string)action.Data[DatabaseActionDataName], (string)action.Data[FileActionDataName]));
                    }
                    else if(action.Type == SqlAdminAction.ActionType.Shrink)
                    {
                        sb.Append(formatter.FormatShrink((string)action.Data[DatabaseActionDataName]));
                    }
                    else if(action.Type == SqlAdminAction.ActionType.ReorganizeIndex)
                    {
                        sb.Append(formatter.FormatReorganizeIndex((SqlSugarIndex)action.Data[IndexActionDataName]));
                    }
					else if(action.Type == SqlAdminAction.ActionType.ReorganizeConstraint)
					{
						sb.Append(formatter.FormatReorganizeConstraint((SqlSugarConstraint)action.Data[ConstraintActionDataName]));
					}
                    else if(action.Type == SqlAdminAction.ActionType.Existance)
                    {
                        sb.Append(formatter.FormatCheckExistance((DatabaseElements)action.Data[ElementActionDataName], (string)action.Data[ElementNameActionDataName]));
                    }
                }
            }

            // All actions are returned as a single statement string. With no actions queued this
            // is an empty string, still wrapped in a one-element array.
            return new[] { sb.ToString().Trim() };
        }

        #endregion
    }
}
