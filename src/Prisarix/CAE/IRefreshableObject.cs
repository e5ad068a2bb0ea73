namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс обновления объекта.
    /// </summary>
    public interface IRefreshableObject
    {
        /// <summary>
        /// Начинает редактирование.
        /// </summary>
        void BeginEdit();

        /// <summary>
        /// Закончить редактирования.
        /// </summary>
        void EndEdit();

        /// <summary>
        /// Обновить изображение объекта.
        /// </summary>
        void Refresh();
    }
}
