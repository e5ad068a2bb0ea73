using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для модуля контроля и управления:
/// позиционная привязка от плана — общая для устройств часть
/// <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuDbLocalizationDictionary.AsuModule)]
public sealed class AsuModuleModelObject : AsuPlaceModelObject
{
    /// <summary>
    /// The type text and attribute share one key so the export list and the IFC type name agree.
    /// </summary>
    public AsuModuleModelObject(ModelEntry entry, DbOpsControlAndOperationDevice module)
        : base(entry, module)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(module);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuDbLocalizationDictionary.AsuModule); }
    }
}
