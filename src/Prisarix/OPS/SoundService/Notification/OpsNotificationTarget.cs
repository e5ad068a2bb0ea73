using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.SoundService.Notification;

/// <summary>
/// Объект, для которого должна быть составлена запись о режиме оповещения.
/// </summary>
/// <param name="SourceContour">Контур и его координаты в плане 2D-помещения.</param>
/// <param name="AcousticCharacteristics">Акустические параметры контура.</param>
/// <param name="ContourKind">Категория контура.</param>
/// <param name="LocationName">Имя контура для сортировки и отображения.</param>
/// <param name="HasUndefinedLocation">Признак неопределённого расположения контура.</param>
/// <param name="ObjectName">Имя объекта оповещения.</param>
/// <param name="WarningZoneName">Имя зоны оповещения.</param>
/// <param name="NotificationMethod">Способ оповещения объекта.</param>
public sealed record OpsNotificationTarget(
    IAcadContour SourceContour,
    IOpsSoundPressureLevelExtension AcousticCharacteristics,
    ContourKind ContourKind,
    string LocationName,
    bool HasUndefinedLocation,
    string ObjectName,
    string WarningZoneName,
    FireAlarmNotificationMethod NotificationMethod);
