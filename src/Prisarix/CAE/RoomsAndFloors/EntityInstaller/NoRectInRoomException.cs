using System;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.EntityInstaller
{
    /// <summary>
    ///  Исключение. Выбрасывается, если в помещении нет области, позволительной для установки прибора.
    /// </summary>
    public sealed class NoRectInRoomException : Exception
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public NoRectInRoomException(IRoomContour room)
        {
            // The room name fills placeholder {0} of the localized text.
            string message = string.Format(LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.Помещение__0__НеРазбитоНаПрямоугольныеОбласти_РазбитьПомещениеМожноЧерезКоманду_РазбитьПомещение_КонтекстногоМеню), room.RoomName);
            // Message is overridden because the base constructor is called without the text.
            Message = message;
        }

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        public override string Message { get; }
    }
}
