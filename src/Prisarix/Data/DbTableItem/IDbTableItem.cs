using System.Collections;
using System.ComponentModel;

using Prisarix.Studio.Tree;

namespace Prisarix.Data.DbTableItem
{
    /// <summary>
    /// Интерфейс элемента базы данных, отображаемого в табличном виде
    /// </summary>
    public interface IDbTableItem : IDbObject, ICategoryProvider, INotifyPropertyChanged, IDbIdProvider, IDbConstructObject
    {
        /// <summary>
        /// Получить список
        /// </summary>
        IList List { get; }
    }
}
