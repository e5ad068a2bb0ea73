using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для исполнительного устройства:
/// позиционная привязка от плана — общая для устройств часть
/// <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuAddinLocalizationDictionary.ИсполнительноеУстройство)]
public sealed class AsuActuatorModelObject : AsuPlaceModelObject
{
    /// <summary>
    /// The executive device itself is the linked record, giving the IFC description its database
    /// name.
    /// </summary>
    public AsuActuatorModelObject(ModelEntry entry, DbOpsExecutiveDevice actuator)
        : base(entry, actuator)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(actuator);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.ИсполнительноеУстройство); }
    }
}
