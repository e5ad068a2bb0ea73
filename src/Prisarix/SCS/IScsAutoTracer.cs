namespace Prisarix.SCS
{
    using System.Collections.Generic;
    using Prisarix.Acad;

    /// <summary>
    /// Интерфейс автотрассировщика
    /// </summary>
    public interface IScsAutoTracer
    {
        /// <summary>
        /// Получить список всех не подключенных портов
        /// </summary>
        /// <param name="net">Модель</param>
        /// <returns></returns>
        List<IScsPort> GetPostWires(IAcadNet net);

        /// <summary>
        /// Трассировка
        /// </summary>
        /// <param name="net">Модель</param>
        void AutoTrace(IAcadNet net);
    }
}
