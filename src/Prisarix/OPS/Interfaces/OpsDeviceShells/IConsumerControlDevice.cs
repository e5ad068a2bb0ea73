#nullable enable
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Reflection;
using Prisarix.OPS.Localization;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;
using ObjectLibOpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using Prisarix.Acad;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells;
/// <summary>
/// Устройства ОПС, у которых есть потребляемый ток (лампы,сирены)
/// и формулы расчета тока нагрузок на шину не заполнены.
/// </summary>
public interface IConsumerControlDevice : ICurrentControlDevice, IBatteryCompartment
{
    
    /// <summary>
    /// Coefficient read from the device; the name stands as it is.
    /// </summary>
    double K12 { get; }
    
    /// <summary>
    /// Coefficient read from the device, paired with K12; the name stands as it is.
    /// </summary>
    double K24 { get; }
    /// <summary>
    /// максимальный потребляемый ток пожара
    /// </summary>
    double MaxFireCurrentOfAnnunciator { get; }
    /// <summary>
    /// Максимальный потребляемый ток режим ДЕЖУРНЫЙ 
    /// </summary>
    double MaxDutyCurrentOfAnnunciator { get; }

    #region Свойства

    /// <summary>
    /// Выбор режима расчета тока
    /// </summary>
    [Property(ObjectLibOpsLocalizationDictionary.CurrentCalcMode, ObjectLibOpsLocalizationDictionary.Control)]
    CurrentCalcMode CurrentCalcMode { get; set; }

    /// <summary>
    /// Потребляемый ток устройства (обмотка электромагнита сирены, лампы, реле и т.д.)
    /// в Амперах
    /// <br> (по умолчанию равен - ILampFireMax)</br>
    /// </summary>
    double Idevice { get; }

    /// <summary>
    /// Shown in the property grid under the platform Control category, whereas CurrentCalcMode uses
    /// the OPS Control category.
    /// </summary>
    [Property(ObjectLibOpsLocalizationDictionary.IsFireProtectSystem, PlatformLocalizationDictionary.Control)]
    bool IsFireProtectSystem { get; set; }

    #endregion

}
