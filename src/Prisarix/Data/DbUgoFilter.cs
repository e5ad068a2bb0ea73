/*
 * Stores a named filter string together with a type code and a data type. FilterStr, Name and
 * TypeId are the column-mapped properties. FilterObject builds a new DataTypeFilter from
 * FilterType, Name and FilterStr on each read.
 */
using System;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.Data
{
    public class DbUgoFilter
    {
        #region Properties

        private string _name;

        [ColumnInfo(Name = "FilterStr")]
        public string FilterStr { get; set; } = string.Empty;

        #endregion

        #region Constructors

        public DbUgoFilter()
        {
            
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public DbUgoFilter(object filterName)
        {
            // The name is passed through localization once, at construction.
            Name = LocalizationManager.Localize(filterName);
        }

        #endregion

        #region Filter

        /// <summary>
        /// Имя фильтра
        /// </summary>
        [ColumnInfo(Name ="Name")]
        public string Name
        {
            // With no name set, the first read stores FilterStr as the name, so later changes to
            // FilterStr no longer affect it.
            get { return _name ?? (_name = FilterStr); }
            set { _name = value; }
        }

        /// <summary>
        /// Код типа фильтра
        /// </summary>
        [ColumnInfo(Name = "TypeId")]
        public int TypeId { get; set; }


        public object FilterObject
        {
            get
            {
                return new DataTypeFilter(FilterType, Name, FilterStr);
            }
        }

        public Type FilterType { get; set; }

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
