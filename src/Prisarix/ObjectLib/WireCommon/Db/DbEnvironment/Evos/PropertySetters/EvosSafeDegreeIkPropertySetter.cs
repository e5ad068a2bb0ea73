/*
 * Passes an IK protection degree string to the IK catalog property through the base class helper.
 */
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.Guard;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment.Evos.PropertySetters;

/// <inheritdoc />
public sealed class EvosSafeDegreeIkPropertySetter : EvosPropertySetter<string>
{
    /// <inheritdoc />
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

        // The string goes through unchanged, with no trimming, mapping or null check.
        return SetCustomEnumPropertyValue(CommonFamilies.КаталогСтепеньЗащитыIk.СтепеньЗащитыIk, evosProperties, propertyValue);
    }
}
