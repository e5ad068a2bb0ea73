using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для прибора:
/// позиционная привязка от плана — общая для устройств часть
/// <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuAddinLocalizationDictionary.Прибор)]
public sealed class AsuDeviceModelObject : AsuPlaceModelObject
{
    /// <summary>
    /// The device may be null; the base then leaves the description empty and Type null.
    /// </summary>
    public AsuDeviceModelObject(ModelEntry entry, IDbObject device)
        : base(entry, device)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Прибор); }
    }
}
