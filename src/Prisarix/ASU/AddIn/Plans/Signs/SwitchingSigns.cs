/*
 * Declares nine sign classes for switching devices, nested in one static class. Each is a sealed
 * DeviceSign whose UgoType attribute links it to one TypeId value and a label text, with Version
 * set to 15 and IsShowInPropPage set to false. Each constructor passes the net to DeviceSign and
 * then rejects a null net. Apart from that check, all behaviour is inherited from DeviceSign.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.Sign;
using Prisarix.ObjectLib.ASU.Db.Localization;

namespace Prisarix.ASU.AddIn.Plans.Signs;

/// <summary>
/// Serves only as a grouping scope with no members of its own, so each sign is reached as a nested
/// type such as SwitchingSigns.AsuContactorSign.
/// </summary>
public static class SwitchingSigns
{
    /// <summary>
    /// Промежуточное реле
    /// </summary>
    [UgoType((int)TypeId.AsuIntermediateRelay, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.ПромежуточноеРеле)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuIntermediateRelaySign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuIntermediateRelaySign(IAcadNet net) : base(net)
        {
            // Throws when net is null, reporting the argument name net. Because base(net) runs
            // before the constructor body, DeviceSign has already received the value by the time
            // this check runs.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Реле времени
    /// </summary>
    [UgoType((int)TypeId.AsuTimeRelay, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РеленеВремени)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuTimeRelaySign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuTimeRelaySign(IAcadNet net) : base(net)
        {
            // Same guard as the other signs. The attribute ties this class to TypeId.AsuTimeRelay
            // and takes its label from AsuDbLocalizationDictionary.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Контактор
    /// </summary>
    [UgoType((int)TypeId.AsuContactor, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.Контактор)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuContactorSign : DeviceSign
    {
        /// <summary>Контактор</summary>
        public AsuContactorSign(IAcadNet net) : base(net)
        {
            // Matches the other constructors: the base call first, then the null guard on net. The
            // attribute ties this class to TypeId.AsuContactor.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }


    /// <summary>
    /// Реле давления
    /// </summary>
    [UgoType((int)TypeId.AsuPressureSwitch, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РеледавлениеПороговое)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuPressureSwitchSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuPressureSwitchSign(IAcadNet net) : base(net)
        {
            // The guard is the same as in every sibling class. Only the TypeId in the attribute,
            // AsuPressureSwitch, and the label text set this class apart.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Дифференциальное реле давления
    /// </summary>
    [UgoType((int)TypeId.AsuDifferentialPressureSwitch, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РеледавленияДифференциальное)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuDifferentialPressureSwitchSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuDifferentialPressureSwitchSign(IAcadNet net) : base(net)
        {
            // The null guard is repeated here because each sign validates its own constructor
            // argument.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Реле уровня
    /// </summary>
    [UgoType((int)TypeId.AsuLevelSwitch, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РелеуровняПороговое)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuLevelSwitchSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuLevelSwitchSign(IAcadNet net) : base(net)
        {
            // After DeviceSign has been constructed, this guard rejects a null net for the level
            // switch sign.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Реле температуры
    /// </summary>
    [UgoType((int)TypeId.AsuTemperatureSwitch, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РелетемпературыПороговое)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuTemperatureSwitchSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuTemperatureSwitchSign(IAcadNet net) : base(net)
        {
            // Same pattern as the other signs: nothing is stored here, and the guard is the
            // constructor's only statement.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Реле потока
    /// </summary>
    [UgoType((int)TypeId.AsuFlowSwitch, IsShowInPropPage = false, Version = 15,
        Text = AsuDbLocalizationDictionary.РелепотокаПороговое)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuFlowSwitchSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuFlowSwitchSign(IAcadNet net) : base(net)
        {
            // For the flow switch sign, this guard rejects a null net after the base call has
            // already received it.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }

    /// <summary>
    /// Коммутационное устройство - Прочее
    /// </summary>
    [UgoType((int)TypeId.AsuOtherSwitching, IsShowInPropPage = false, Version = 15,
        Text = AsuAddinLocalizationDictionary.КоммутационноеУстройствоПрочее)]
    [ExcludeFromCodeCoverage]
    public sealed class AsuOtherSwitchingSign : DeviceSign
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public AsuOtherSwitchingSign(IAcadNet net) : base(net)
        {
            // Unlike the other eight signs, this one takes its label from
            // AsuAddinLocalizationDictionary instead of AsuDbLocalizationDictionary. The null
            // check is the same.
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }
    }
}
