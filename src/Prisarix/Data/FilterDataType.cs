using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Класс, представляющий в программе тип данных фильтра.
    /// </summary>
    internal class FilterDataType
    {
        #region Fields

        private readonly List<DataFieldFilter> _filterProps = new List<DataFieldFilter>();

        #endregion

        #region API

        /// <summary>
        /// Добавляет свойство в список
        /// свойств
        /// </summary>
        /// <param name="fp">
        /// Добавляемое свойство
        /// </param>
        internal void Add(DataFieldFilter fp)
        {
            _filterProps.Add(fp);
        }

        /// <summary>
        /// Возвращает список свойств фиьтра.
        /// </summary>
        /// <returns>
        /// Список свойств фильтра.
        /// </returns>
        internal List<DataFieldFilter> GetFilterProperties()
        {
            // Returns the live list, so callers' changes affect this object.
            return _filterProps;
        }

        #endregion
    }
}
