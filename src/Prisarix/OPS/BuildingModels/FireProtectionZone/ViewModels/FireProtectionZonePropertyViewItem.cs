/*
 * Holds the property grid values for one fire protection zone, combining the zone object with the
 * OPS fire zone extension of each of its contours. Renaming changes every extension entry of the
 * same zone type and then the zone itself. The notification method is read from the first
 * extension and written to all of them. Save persists each extension.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Extensions;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.BuildingModels.PropertyVisible;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Reflection;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.BuildingModels.FireProtectionZone.ViewModels;

/// <summary>
///     Представление объекта свойств зоны пожарной защиты.
/// </summary>
public sealed class FireProtectionZonePropertyViewItem
{
    [NotNull]
    private readonly Module.FireProtectionZone.FireProtectionZone _fireProtectionZone;
    [NotNull]
    private readonly IEnumerable<IOpsFireProtectionZoneExtension> _extensions;
    
    public FireProtectionZonePropertyViewItem(
        [NotNull] Module.FireProtectionZone.FireProtectionZone fireProtectionZone, 
        [NotNull] IReadOnlyList<IExtensionableObject> contours)
    {
        Guard.ThrowIf.Argument.IsNull(fireProtectionZone);
        Guard.ThrowIf.Argument.IsNull(contours);
        
        _fireProtectionZone = fireProtectionZone;
        // Contours without the extension are skipped. If none has it, the notification method
        // reads as VoiceAlarm and the name setter changes only the zone object.
        _extensions = contours.SelectNotNull(c => c.GetExtension<IOpsFireProtectionZoneExtension>());
    }

    [Property(
        Text = OpsCoreLocalizationDictionary.ТипЗПЗ,
        Category = CaeProjectLocalizationDictionary.ПротивопожарнаяЗащита,
        ReadOnly = true
    )]
    [PropertyOrder(100)]
    public string ZoneType => _fireProtectionZone.ZoneType;

    [Property(
        Text = OpsCoreLocalizationDictionary.НаименованиеЗПЗ,
        Category = CaeProjectLocalizationDictionary.ПротивопожарнаяЗащита
    )]
    [PropertyOrder(101)]
    public string ZoneName
    {
        get => _fireProtectionZone.ZoneName;
        set {
            // Entries are matched by zone type alone, not by the old name. For example, a contour
            // with entries of types A and B that is renamed through an A zone changes only its A
            // entry.
            foreach (var ext in _extensions)
            foreach (var zone in ext.FireZones)
            {
                if (zone.ZoneType == _fireProtectionZone.ZoneType)
                {
                    zone.ZoneName = value;
                }
            }

            _fireProtectionZone.ZoneName = value;
        }
    }
    
    /// <summary>
    /// Whether this property is shown is decided by the filter type in the attribute.
    /// </summary>
    [Property(
        Text = OpsCoreLocalizationDictionary.FireAlarmNotificationMethod,
        Category = CaeProjectLocalizationDictionary.ПротивопожарнаяЗащита
    )]
    [DynamicPropertyFilter(typeof(IsFireAlarmAndEvacuationFireProtectionZoneType))]
    [PropertyOrder(102)]
    public FireAlarmNotificationMethod FireAlarmNotificationMethod
    {
        // Only the first extension is read, so differing values across contours show the first
        // one. Setting the value writes it to all of them, so they agree afterwards.
        get => _extensions.FirstOrDefault()?.FireAlarmNotificationMethod ?? FireAlarmNotificationMethod.VoiceAlarm;
        set {
            foreach (var ext in _extensions)
            {
                ext.FireAlarmNotificationMethod = value;
            }
        }
    }

    /// <summary>
    /// Each extension is cast to ISaveObject, so one that does not implement it throws
    /// InvalidCastException and stops the loop before the rest are saved.
    /// </summary>
    public void Save()
    {
        foreach (var extension in _extensions)
        {
            ((ISaveObject)extension).Save();
        }
    }
}
