using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для модуля ввода и вывода:
/// позиционная привязка от плана — общая для устройств часть
/// <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuAddinLocalizationDictionary.МодульВводаВывода)]
public sealed class AsuIoModuleModelObject : AsuPlaceModelObject
{
    /// <summary>
    /// The module record becomes the linked record that gives the IFC description its name.
    /// </summary>
    public AsuIoModuleModelObject(ModelEntry entry, DbAsuIoModule module)
        : base(entry, module)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(module);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.МодульВводаВывода); }
    }
}
