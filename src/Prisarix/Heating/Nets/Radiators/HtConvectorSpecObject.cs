/*
 * A specification table entry for a convector. It wraps a HeatingReDrawableDevice and exposes that
 * device as a Radiator and its database record as a DbRadiator.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Radiators;

[SpecTable(Text = HtDbLocalizationDictionary.Конвектор,
    Category = HtNetsLocalizationDictionary.ОтопительныеПриборы)]
public sealed class HtConvectorSpecObject : HtDeviceSpecObject
{
    /// <summary>
    /// With a null device, Radiator and Db are null, and Description falls back to
    /// GetDefaultDescription.
    /// </summary>
    public HtConvectorSpecObject() : base(null)
    {
    }

    public HtConvectorSpecObject(HeatingReDrawableDevice device) : base(device)
    {
    }

    [SpecField(Text = HtDbLocalizationDictionary.ОтопительныйПриборТип)]
    public Radiator? Radiator => _device as Radiator;

    [SpecField(Text = PlatformLocalizationDictionary.DataBase)]
    public DbRadiator Db => _device?.Db as DbRadiator;

    protected override string GetDefaultDescription() => HtDbLocalizationDictionary.ОтопительныйПриборТип.GetLocalizedString();
}
