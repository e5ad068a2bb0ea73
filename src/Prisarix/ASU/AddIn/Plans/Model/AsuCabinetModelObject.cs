using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Модельный объект выгрузки плана в IFC для шкафа: позиционная
/// привязка от плана — общая для устройств часть <see cref="AsuPlaceModelObject"/>.
/// </summary>
[IfcExportableObject(Text = AsuAddinLocalizationDictionary.Шкаф)]
public sealed class AsuCabinetModelObject : AsuPlaceModelObject
{
    /// <summary>
    /// The linked record is the cabinet's catalog object, not the cabinet row, so the IFC
    /// description shows the catalog name.
    /// </summary>
    public AsuCabinetModelObject(ModelEntry entry, DbAsuCabinet cabinet)
        : base(entry, EnclosureOf(cabinet))
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        Guard.ThrowIf.Argument.IsNull(cabinet);
    }

    public override string IfcObjectType
    {
        get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(AsuAddinLocalizationDictionary.Шкаф); }
    }

    /// <summary>
    /// Null-conditional only because it runs before the constructor guard; a null cabinet still
    /// throws there.
    /// </summary>
    private static IDbObject EnclosureOf(DbAsuCabinet cabinet)
    {
        return cabinet?.CatalogObject;
    }
}
