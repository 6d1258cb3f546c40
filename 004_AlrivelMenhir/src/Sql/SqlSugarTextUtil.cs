/*
 * Cuts one clause out of SQL text by keyword search. It takes the text after the first occurrence
 * of the keyword, up to the nearest later keyword from a fixed list, or to the end of the text.
 * The search is a case-sensitive substring match, so keywords that appear inside names or literals
 * also count.
 */
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Sql
{
    public class SqlSugarTextUtil
    {
        private readonly string _sql;

        public SqlSugarTextUtil(string sql)
        {
            _sql = sql;
        }

        public string Sql => _sql;

        public string GetWhere()
        {
            return GetPart("Where");
        }

        public string GetOrderBy()
        {
            return GetPart("Order By");
        }

        public string GetHaving()
        {
            return GetPart("Having");
        }

        public string GetUnion()
        {
            return GetPart("Union");
        }

        /// <summary>
        /// Returns null when the keyword is absent. For "Select a From t Where x=1 Order By x",
        /// GetPart("Where") finds Order By as the nearest later keyword. It then passes the
        /// position after Where and the position of Order By to StringHelper.Mid.
        /// </summary>
        private string GetPart(string word)
        {
            var index = _sql.IndexOf(word);
            if (index == -1)
            {
                return null;
            }

            // startIndex is -1 when the keyword ends the text. That skips the search, and the
            // empty rest of the text is returned.
            var startIndex = ((_sql.Length > index + word.Length) ? (index + word.Length) : (-1));
            var num = int.MaxValue;
            if (startIndex > index)
            {
                var strArrays = new[] { "Select", "Update", "Delete", "Insert", "Where", "From", "Order By", "Having", "Group By", "Union" };
                for (var i = 0; i < strArrays.Length; i++)
                {
                    var str = strArrays[i];
                    var position = _sql.IndexOf(str, startIndex);
                    if (position != -1)
                    {
                        num = System.Math.Min(num, position);
                    }
                }
            }

            // When no later keyword is found, the whole rest of the text after the keyword is
            // returned.
            if (num == int.MaxValue || num <= index)
            {
                return _sql.Substring(index + word.Length);
            }
            else
            {
                return StringHelper.Mid(_sql, index + word.Length, num);
            }
        }
    }
}
