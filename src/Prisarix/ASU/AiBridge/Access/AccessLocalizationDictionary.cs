using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AiBridge.Access;

/// <summary>Словарь сообщений окна подтверждения.</summary>
[LocalizationEnum("AccessLocalizationDictionary")]
public enum AccessLocalizationDictionary
{
    /// <summary>Заголовок окна подтверждения.</summary>
    [DefaultLocalizeValue("Подтвердите действие ИИ")]
    ПодтвердитеДействиеИИ,

    /// <summary>Основной вопрос окна подтверждения.</summary>
    [DefaultLocalizeValue("Внешняя программа хочет: {0}")]
    ВнешняяПрограммаХочет_0,

    /// <summary>Метка блока аргументов.</summary>
    [DefaultLocalizeValue("Аргументы")]
    Аргументы,

    /// <summary>Подпись кнопки разрешения.</summary>
    [DefaultLocalizeValue("Разрешить")]
    Разрешить,

    /// <summary>Подпись кнопки запрета.</summary>
    [DefaultLocalizeValue("Запретить")]
    Запретить,

    /// <summary>Подсказка об оставшемся времени ожидания.</summary>
    [DefaultLocalizeValue("Без ответа вызов отклонится через {0} с")]
    БезОтветаВызовОтклонитсяЧерез_0,
}
