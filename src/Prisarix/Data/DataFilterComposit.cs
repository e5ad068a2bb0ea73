/*
 * Builds nested filter trees. A composite keeps an ordered list of child filters, and the Add
 * overloads append a single field comparison. AddAnd and AddOr append a new AND or OR group that
 * already holds one comparison, and return that group so callers can keep adding to it. The two
 * concrete classes render their children by wrapping each child's text in parentheses and joining
 * the pieces with AND or OR.
 */
using System.Collections.Generic;

namespace Prisarix.Data
{
    ///<summary>
    /// Класс DataFilterComposit представляет
    ///композитный фильтр в виде Value Object
    ///</summary>
    public abstract class DataFilterComposit: DataFilter
    {
        public DataFilter Add(string field, object value, DataFilterType type)
        {
            var df = new DataFilterAtom(field, value, type);
            Filters.Add(df);
            return df;
        }

        /// <summary>
        /// Equals is the comparison used by every two-argument overload.
        /// </summary>
        public DataFilter Add(string field, object value)
        {
            return Add(field, value, DataFilterType.Equals);
        }

        /// <summary>
        /// Further Add calls on the returned group go into that group. This composite holds the
        /// group only as one child.
        /// </summary>
        public DataFilterCompositAnd AddAnd(string field, object value, DataFilterType type)
        {
            var df = new DataFilterCompositAnd();
            df.Add(field, value, type);
            Filters.Add(df);
            return df;
        }

        public DataFilterCompositAnd AddAnd(string field, object value)
        {
            return AddAnd(field, value, DataFilterType.Equals);
        }

        public DataFilterCompositOr AddOr(string field, object value, DataFilterType type)
        {
            var df = new DataFilterCompositOr();
            df.Add(field, value, type);
            Filters.Add(df);
            return df;
        }

        public DataFilterCompositOr AddOr(string field, object value)
        {
            return AddOr(field, value, DataFilterType.Equals);
        }


        #region Свойства
  
        ///<summary>
        ///Список объектов <see cref="DataFilter"/>.
        ///Список формируется разработчиком прикладного слоя
        ///формирующим SQL запрос
        ///</summary>
        public List<DataFilter> Filters { get; } = new List<DataFilter>();

        #endregion
    }

    public class DataFilterCompositAnd : DataFilterComposit
    {
        ///<summary>
        ///Возвращает сформированный фильтр
        ///</summary>
        public override string GetFilter()
        {
            var result = new System.Text.StringBuilder();
            foreach (var df in Filters)
            {
                // The separator depends on the text built so far, so children A and B give (A) AND
                // (B), and an empty list gives an empty string.
                if (result.Length != 0) result.Append(" AND ");
                result.Append("(");
                result.Append(df.GetFilter());
                result.Append(")");
            }
            return result.ToString();
        }
    }
    
    public class DataFilterCompositOr: DataFilterComposit
    {
        ///<summary>
        ///Возвращает сформированный фильтр
        ///</summary>
        public override string GetFilter()
        {
            if (Filters.Count == 0)
            {
                return string.Empty;
            }

            var result = new System.Text.StringBuilder();
            foreach (var df in Filters)
            {
                // Joins the same way as the AND form, giving (A) OR (B). A child that renders
                // empty still adds a pair of empty parentheses.
                if (result.Length != 0) result.Append(" OR ");
                result.Append("(");
                result.Append(df.GetFilter());
                result.Append(")");
            }
            return result.ToString();
        }
    }
}
