/*
 * Writes the string that EnumManager gives for an InstWallEnum value into the installation-method
 * catalog property through the base class helper.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db.EquipmentInstallation;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosInstallationTypePropertySetter : EvosPropertySetter<InstWallEnum>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, InstWallEnum propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
        // The enum's string is used directly, with no lookup in the property's RangeValidValues,
        // unlike the tray-type setter.
        return SetCustomEnumPropertyValue(CommonFamilies.КаталогЭлектроустановочноеИзделие.СпособУстановки, evosProperties, EnumManager.GetStringValue(propertyValue));
    }
}
