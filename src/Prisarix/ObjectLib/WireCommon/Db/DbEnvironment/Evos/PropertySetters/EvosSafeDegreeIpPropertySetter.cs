/*
 * Writes the Degree string of a SafeDegree record into the IP catalog property through the base
 * class helper.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosSafeDegreeIpPropertySetter : EvosPropertySetter<SafeDegree>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, SafeDegree propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

        // A null SafeDegree gives null through ?., so the null reaches the helper instead of
        // throwing here.
        return SetCustomEnumPropertyValue(CommonFamilies.КаталогСтепеньЗащитыIp.СтепеньЗащитыIp, evosProperties, propertyValue?.Degree);
    }
}
