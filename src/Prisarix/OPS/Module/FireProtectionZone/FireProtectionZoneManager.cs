using System.Linq;
using Prisarix.OPS.OpsContours;
using Prisarix.Acad;

namespace Prisarix.OPS.Module.FireProtectionZone;

/// <summary>
/// Keeps the zones stored in a contour's fire-protection extension. Each category is matched by
/// exact, case-sensitive string equality, and only the first zone of a category is touched.
/// </summary>
public sealed class FireProtectionZoneManager
{
    /// <summary>
    /// Добавить или обновить пожарную зону для контура с расширением <see cref="IOpsFireProtectionZoneExtension"/>.
    /// </summary>
    /// <param name="contour">Контур.</param>
    /// <param name="fireZoneCategory">Категория пожарной зоны.</param>
    /// <param name="fireZoneNumber">Номер пожарной зоны.</param>
    /// <param name="existingFireProtectionZoneProvider">Провайдер существующих зон пожарной защиты.</param>
    public static void UpsertFireZone(
        IAcadObject contour, 
        string fireZoneCategory, 
        string fireZoneNumber, 
        IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider)
    {
        Guard.ThrowIf.Argument.IsNull(existingFireProtectionZoneProvider);
        Guard.ThrowIf.Argument.IsNull(contour);
        Guard.ThrowIf.Argument.IsNull(fireZoneCategory);
        Guard.ThrowIf.Argument.IsNull(fireZoneNumber);
        
        // A contour without the extension is skipped silently rather than rejected.
        if (!contour.TryGetExtension<IOpsFireProtectionZoneExtension>(out var extension)) return;
        
        var context = new FireProtectionZoneContext(contour, extension, fireZoneCategory, fireZoneNumber);
        
        // A contour holds at most one zone per category here: an existing zone of that category is
        // renamed instead of a second one being added.
        if (TryUpdateFireProtectionZone(context, existingFireProtectionZoneProvider)) return;

        CreateFireProtectionZone(context, existingFireProtectionZoneProvider);
    }

    /// <summary>
    /// Обновить пожарную зону для контура.
    /// </summary>
    /// <param name="context">Контекст контура.</param>
    /// <param name="existingFireProtectionZoneProvider">Провайдер существующих зон защиты контура.</param>
    private static bool TryUpdateFireProtectionZone(
        FireProtectionZoneContext context,
        IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider)
    {
        // The first zone whose type equals the category wins. Any later duplicates are left
        // unchanged.
        var fireZone = context.Extension.FireZones.FirstOrDefault(z => z.ZoneType == context.FireZoneCategory);
        if (fireZone is null) return false;

        fireZone.ZoneName = context.FireZoneNumber;

        // The notification method lives on the extension, not on the zone, so it is refreshed
        // whenever the warning-and-evacuation zone changes its number.
        if (fireZone.ZoneType == FireProtectionZoneTypesProvider.WarningAndEvacuationSystem)
        {
            SetNotificationMethodOfWarningZone(context, existingFireProtectionZoneProvider);
        }

        // Changes to the zone object are persisted only by this call.
        context.Extension.SaveMe();

        return true;
    }

    /// <summary>
    /// Создать пожарную зону для контура.
    /// </summary>
    /// <param name="context">Контекст контура.</param>
    /// <param name="existingFireProtectionZoneProvider">Провайдер существующих зон защиты контура.</param>
    private static void CreateFireProtectionZone(
        FireProtectionZoneContext context,
        IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider)
    {
        var newFireZone = new FireProtectionZone
        {
            ZoneType = context.FireZoneCategory,
            ZoneName = context.FireZoneNumber
        };

        // The zone must be in the collection before the notification method is set and the
        // extension saved, so that all of it is persisted in one save.
        context.Extension.FireZones.Add(newFireZone);
        
        if (newFireZone.ZoneType == FireProtectionZoneTypesProvider.WarningAndEvacuationSystem)
        {
            SetNotificationMethodOfWarningZone(context, existingFireProtectionZoneProvider);
        }

        context.Extension.SaveMe();
    }

    /// <summary>
    /// Задать способ оповещения зоны оповещения.
    /// </summary>
    /// <param name="context">Контекст контура.</param>
    /// <param name="existingFireProtectionZoneProvider">Провайдер существующих зон защиты контура.</param>
    private static void SetNotificationMethodOfWarningZone(
        FireProtectionZoneContext context, 
        IExistingFireProtectionZoneProvider existingFireProtectionZoneProvider)
    {
        // The method is taken from an existing zone with the same number on another contour. If
        // none is found, it is reset to "not set" rather than keeping a stale value from the
        // previous number.
        if (existingFireProtectionZoneProvider.TryGetWarningAndEvacuationSystem(
                context.Contour,
                context.FireZoneNumber,
                out var notificationMethod))
        {
            // The cast assumes the provider's value maps onto FireAlarmNotificationMethod.
            context.Extension.FireAlarmNotificationMethod = (FireAlarmNotificationMethod)notificationMethod;
        }
        else
        {
            context.Extension.FireAlarmNotificationMethod = FireAlarmNotificationMethod.NotificationMethodNotSet;
        }
    }

    /// <summary>
    /// Удалить пожарную зону для контура.
    /// </summary>
    /// <param name="contour">Контур.</param>
    /// <param name="fireZoneCategory">Категория пожарной зоны.</param>
    public static void DeleteFireZone(IAcadObject contour, string fireZoneCategory)
    {
        Guard.ThrowIf.Argument.IsNull(contour);
        
        // A null category never throws here. It simply matches no zone, unless a zone has a null
        // type.
        if (!contour.TryGetExtension<IOpsFireProtectionZoneExtension>(out var extension)) return;
        
        var fireZone = extension.FireZones.FirstOrDefault(z => z.ZoneType == fireZoneCategory);
        if (fireZone is null) return;
        
        extension.FireZones.Remove(fireZone);

        // Removing the warning-and-evacuation zone changes the default sound level excess, so it
        // is recalculated before saving.
        if (fireZone.ZoneType == FireProtectionZoneTypesProvider.WarningAndEvacuationSystem)
        {
            extension.UpdateDefaultSoundLevelExcess();
        }

        extension.SaveMe();
    }

    /// <summary>
    /// Параметры для работы с контуром пожарной защиты
    /// </summary>
    /// <param name="Contour">Контур.</param>
    /// <param name="Extension">Расширение контура.</param>
    /// <param name="FireZoneCategory">Категория пожарной зоны.</param>
    /// <param name="FireZoneNumber">Номер пожарной зоны.</param>
    private readonly record struct FireProtectionZoneContext(
        IAcadObject Contour, 
        IOpsFireProtectionZoneExtension Extension,
        string FireZoneCategory,
        string FireZoneNumber);
}
