using Prisarix.Studio.Solution;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс с функционалом сохранения всех актуальных параметров элемента.
    /// </summary>
    public interface IItemSave
    {
        /// <summary>
        /// Сохранить изменения в базе данных.
        /// </summary>
        void Save();
    }
}
