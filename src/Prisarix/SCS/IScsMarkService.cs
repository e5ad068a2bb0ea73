namespace Prisarix.SCS
{
    using Prisarix.Acad;

    /// <summary>
    /// Сервис маркировки
    /// </summary>
    public interface IScsMarkService
    {
        /// <summary>
        /// Выполнить маркировку
        /// </summary>
        /// <param name="net">Модель</param>
        void MarkObjects(IAcadNet net);
    }
}
