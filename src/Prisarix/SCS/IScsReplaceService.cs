using System.Collections.Generic;

namespace Prisarix.SCS
{
    /// <summary>
    /// Интерфейс сервиса работы с SCS.
    /// </summary>
    public interface IScsReplaceService
    {
        /// <summary>
        /// Метод для обновления SCS Кросса при переключении пользователем типа Промежуточно распределительного боку в свойствах. <see cref="ScsReplaceService.UpdateCross"/>.
        /// </summary>
        /// <param name="crosses">SCS Кросов для обновления</param>
        void UpdateCross(IEnumerable<object> crosses);
    }
}
