using System.Collections.Generic;

namespace Prisarix.Data
{
    /// <summary>
    /// Тип делегата, реализующий контекстное меню по данным
    /// </summary>
    public delegate void DataTypeContextMenuItemDelegate(List<IDataObject> objects);
}
