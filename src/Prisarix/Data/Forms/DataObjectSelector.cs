using Prisarix.Studio.Forms;

namespace Prisarix.Data.Forms
{
    /// <summary>
    /// Функция для выбора объекта данных на основе справочника
    /// </summary>
    /// <returns>Объект, указанный в справочнике</returns>
    public delegate IDataObject DataObjectSelector();
}
