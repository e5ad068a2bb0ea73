using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.OPS.Db.Enums;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Надписи папок прибора в локационном дереве по виду прибора. Вид без надписи даёт
/// <c>null</c>: папка строится по таблице записи прибора (<see cref="LocationFolders"/>).
/// </summary>
internal static class LocationFolderTitles
{
    /// <summary>
    /// Надпись папки вида датчика.
    /// </summary>
    public static string? FolderTitle(this AsuSensorKind kind) => kind switch
    {
        AsuSensorKind.Температура => AsuProjectEditorLocalizationDictionary.ДатчикиТемпературы
            .GetLocalizedString(),
        AsuSensorKind.Давление => AsuProjectEditorLocalizationDictionary.ДатчикиДавления
            .GetLocalizedString(),
        AsuSensorKind.Расход => AsuProjectEditorLocalizationDictionary.ДатчикиРасхода
            .GetLocalizedString(),
        AsuSensorKind.Уровень => AsuProjectEditorLocalizationDictionary.ДатчикиУровня
            .GetLocalizedString(),
        AsuSensorKind.Перемещение => AsuProjectEditorLocalizationDictionary.ДатчикиПеремещения
            .GetLocalizedString(),
        AsuSensorKind.Положение => AsuProjectEditorLocalizationDictionary.ДатчикиПоложения
            .GetLocalizedString(),
        AsuSensorKind.Вес => AsuProjectEditorLocalizationDictionary.ДатчикиВеса
            .GetLocalizedString(),
        AsuSensorKind.Качество => AsuProjectEditorLocalizationDictionary.Анализаторы
            .GetLocalizedString(),
        _ => null,
    };

    /// <summary>
    /// Надпись папки вида коммутирующего устройства: у вида
    /// <see cref="AsuSwitchingKind.Единица"/> надписи нет.
    /// </summary>
    public static string? FolderTitle(this AsuSwitchingKind kind) =>
        kind is AsuSwitchingKind.Единица
            ? null
            : EnumManager.GetStringValue(kind);

    /// <summary>
    /// Надпись папки типа исполнительного устройства.
    /// </summary>
    public static string? FolderTitle(this OpsExecutiveDeviceTypeEnum type) =>
        type is OpsExecutiveDeviceTypeEnum.Насос
            ? null
            : EnumManager.GetStringValue(type);
}
