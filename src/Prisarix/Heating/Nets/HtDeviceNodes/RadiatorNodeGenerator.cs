/*
 * Supplies radiator nodes and their names. GenerateHtDeviceNode returns a new, empty
 * HtRadiatorNodeItem, and GenerateName builds a localized label from a radiator's model, section
 * count and filling configuration.
 */
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.HtDeviceNodes;

internal sealed class RadiatorNodeGenerator : IHtDeviceNodeGenerator
{
    #region IHtDeviceNodeGenerator Members

    public HtDeviceNodeItemBase GenerateHtDeviceNode()
    {
        return new HtRadiatorNodeItem();
    }

    /// <summary>
    /// Any device that is not a Radiator gets an empty name. A model equal to the empty reference,
    /// or an empty filling config name, prints as "-". Section radiators also pass SectionCount, so
    /// a section radiator with no config gets the arguments short name, section count and "-".
    /// </summary>
    public string GenerateName(HeatingReDrawableDevice device)
    {
        var radiator = device as Radiator;
        if (radiator == null)
        {
            return string.Empty;
        }
        return radiator.IsSectionRadiator
                   ? string.Format(HtNetsLocalizationDictionary._0__N__1__ТипОбвязки__2_.GetLocalizedString(),
                                   radiator.Db == DbRadiator.EmptyObjRef ? "-" : radiator.Db.ShortName,
                                   radiator.SectionCount,
                                   string.IsNullOrEmpty(radiator.RadiatorFillingConfigName)
                                       ? "-"
                                       : radiator.RadiatorFillingConfigName)
                   : string.Format(HtNetsLocalizationDictionary._0__ТипОбвязки__1_.GetLocalizedString(),
                                   radiator.Db == DbRadiator.EmptyObjRef ? "-" : radiator.Db.ShortName,
                                   string.IsNullOrEmpty(radiator.RadiatorFillingConfigName)
                                       ? "-"
                                       : radiator.RadiatorFillingConfigName);
    }

    #endregion
}
