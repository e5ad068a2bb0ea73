using System;
using System.Collections.Generic;
using System.Text;

namespace Prisarix.Data
{
    ///<summary>
    /// Класс DataFilter представляет
    ///фильтр в виде Value Object
    ///</summary>
    public abstract class DataFilter : IDataFilter
    {
        ///<summary>
        ///Возвращает сформированный фильтр
        ///</summary>
        ///<returns>
        ///Строка, представляющая текст фильтра
        ///</returns>
        public abstract string GetFilter();

        /// <summary>
        /// Возвращает сортировку выбоок
        /// </summary>
        public string GetSortOrder()
        {
            // The Append of an empty string does not change the length, so no comma is written
            // before the first item.
            var str=new StringBuilder();
            str.Append(string.Empty);
            foreach (var sortOrderItem in SortOrderList)
            {
                if (str.Length!=0)
                {
                    str.Append(",");
                }
                // Any order other than Asc is written as DESC. Example: Name Asc, Id Desc gives
                // "Name ASC,Id DESC".
                var order = sortOrderItem.Order == DataSortOrderEnum.Asc ? "ASC" : "DESC";
                str.AppendFormat("{0} {1}",sortOrderItem.Field, order);
            }
            return str.ToString();
        }

        public List<DataSortOrderItem> SortOrderList { get; } = new List<DataSortOrderItem>();
    }
}
