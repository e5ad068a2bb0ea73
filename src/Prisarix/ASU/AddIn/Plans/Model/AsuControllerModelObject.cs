using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для контроллера: позиционная привязка
/// от плана — общая для устройств часть <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuAddinLocalizationDictionary.Контроллер)]
public sealed class AsuControllerModelObject : AsuPlaceModelObject
{
    public AsuControllerModelObject(ModelEntry entry, DbOpsController controller)
        : base(entry, controller)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(controller);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Контроллер); }
    }
}
