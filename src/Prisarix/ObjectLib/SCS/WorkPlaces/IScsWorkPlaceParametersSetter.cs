using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    /// <summary>
    /// Сервис установки параметров коробки.
    /// </summary>
    public interface IScsWorkPlaceParametersSetter
    {
        /// <summary>
        /// Метод проставки параметров коробки.
        /// </summary>
        /// <param name="workPlace">Коробка.</param>
        /// <param name="workPlaceSettings">Настройки SCS коробки.</param>
        void SetParameters(ScsWorkPlace workPlace, ScsWorkPlaceSettings workPlaceSettings);
    }
}
